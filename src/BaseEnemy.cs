/*
 * Holds the whole configurable profile of one enemy as a Unity-serializable set of public fields.
 * It covers the name, nine equipment element slots with a few display flags, base combat stats,
 * parallel tuning groups for each stat, animation set arrays, sound names, analysis timings and
 * rule coefficients. The parameterless constructor resets stats and settings to fixed defaults.
 * The copy constructor runs that first and then overwrites each field it lists from a source
 * profile, passing equipment through CharacterElement.Copy and rebuilding the three arrays. Two
 * members derive values: isHeadOn consults and lazily fills a global helmet table keyed by helmet
 * name, and GetRating folds four stats into one integer.
 */
using UnityEngine;



/// <summary>
/// Marked serializable so Unity can store instances inside other serialized objects and show their
/// fields in the inspector. Every field is public and the class keeps no private state, so any
/// holder of a reference can change any value, and both constructors only set a starting point.
/// </summary>
[System.Serializable]
public class BaseEnemy
 {
    /// <summary>
    /// Has no initializer and is never assigned by the parameterless constructor, so a fresh
    /// profile has a null name until the copy constructor or a caller sets it.
    /// </summary>
    public string enemyName;

    /// <summary>
    /// The nine CharacterElement slots have no initializers and are not assigned by the
    /// parameterless constructor, so each is null on a fresh profile. helmet also drives isHeadOn,
    /// which returns false while it is null and otherwise looks up helmet.name in a global table.
    /// </summary>
    public CharacterElement helmet;
    /// <summary>
    /// The four ...Offset flags for equipment are copied by the copy constructor along with their
    /// elements.
    /// </summary>
    public bool helmetOffset;
    /// <summary>
    /// head is stored separately from helmet; isHeadOn reads only the helmet slot, so it never
    /// inspects this one.
    /// </summary>
    public CharacterElement head;
    /// <summary>
    /// sword and shield have no matching offset flag, unlike helmet, body, gloves and boots.
    /// isTwoHanded is a separate field, and nothing in this class ties it to whether shield is set.
    /// </summary>
    public CharacterElement sword;
    public CharacterElement shield;
    public CharacterElement body;
    /// <summary>
    /// Like helmetOffset, bodyOffset and the glovesOffset and bootsOffset flags below have neither
    /// an initializer nor a constructor assignment, so they start false.
    /// </summary>
    public bool bodyOffset;
    public CharacterElement gloves;
    public bool glovesOffset;
    public CharacterElement boots;
    public bool bootsOffset;
    /// <summary>
    /// chain and cloak pair with isChainOn and isCloakOn. The slot and its flag are independent
    /// fields, so a slot can be null while its flag reads true, which is exactly the state of a
    /// freshly constructed profile.
    /// </summary>
    public CharacterElement chain;
    public CharacterElement cloak;

    /// <summary>
    /// The declarations leave both flags false, but the parameterless constructor sets them true.
    /// Any instance built through either constructor therefore starts with them on, and the copy
    /// constructor then takes the source's values.
    /// </summary>
    public bool isChainOn;
    public bool isCloakOn;

    /// <summary>
    /// Defaults to false both by type and by an explicit constructor assignment; copied as-is from
    /// a source profile.
    /// </summary>
    public bool isTwoHanded;
    /// <summary>
    /// The four multiplayer fields carry the same defaults in their initializers and in the
    /// parameterless constructor: false, false, a weight of 1 and a difficulty of 50. The copy
    /// constructor transfers them last.
    /// </summary>
    public bool isMultiplayerBot;
    public bool isHardcoreMultiplayerBot;
    public float asBotInMultiplayerWeight = 1;
    public float multiplayerBotDifficulty = 50;



    /// <summary>
    /// Starting health, zero after the parameterless constructor. Unlike the tuned stats below it
    /// has no _abs, _random, limit or offset companions, and GetRating does not read it.
    /// </summary>
    public int initHealth;

    /// <summary>
    /// Each tuned stat is followed by a bool with the _abs suffix, initialised to true. The same
    /// stat names reappear in the parallel groups further down. The copy constructor copies each of
    /// them with its own line, so a new stat needs a field in every group and a copy line in every
    /// run to stay aligned.
    /// </summary>
    public int armour;
    public bool armour_abs = true;
    /// <summary>
    /// armour, shieldArmor and attackPower are the three ints that feed GetRating, where armour
    /// counts twice. All three start at zero in the parameterless constructor.
    /// </summary>
    public int attackPower;
    public bool attackPower_abs = true;
    public int shieldArmor;
    public bool shieldArmor_abs = true;
    /// <summary>
    /// speed is a float and a direct multiplier in GetRating, so its default of zero makes the
    /// rating zero whatever the other stats hold.
    /// </summary>
    public float speed;
    public bool speed_abs = true;


    /// <summary>
    /// Has no initializer and would read zero on its own, but the parameterless constructor sets it
    /// to 1. It has no _abs or other tuning companions and is copied directly.
    /// </summary>
    public float scale;

    /// <summary>
    /// blockRatio is an int that the constructor sets to 100. blockFrequency and the stayOnBlockMin
    /// and stayOnBlockMax pair are floats that it sets to 0, 0 and 4. Nothing here checks that
    /// stayOnBlockMin stays at or below stayOnBlockMax.
    /// </summary>
    public int blockRatio;
    public bool blockRatio_abs = true;
    public float blockFrequency;
    public bool blockFrequency_abs = true;
    public float stayOnBlockMin;
    public bool stayOnBlockMin_abs = true;
    public float stayOnBlockMax;
    public bool stayOnBlockMax_abs = true;

    /// <summary>
    /// The constructor sets attackRatio to 100 and every other attack ratio to zero.
    /// attackFrequency is an int here, unlike the float blockFrequency, and its _random,
    /// _randomLimit and _randomActual companions are ints as well.
    /// </summary>
    public int attackRatio;
    public bool attackRatio_abs = true;
    public int attackFrequency;
    public bool attackFrequency_abs = true;
    public int attacksIgnoreRestrictRatio;
    public bool attacksIgnoreRestrictRatio_abs = true;
    public int attacks1Ratio;
    public bool attacks1Ratio_abs = true;
    public int attacks2Ratio;
    public bool attacks2Ratio_abs = true;
    public int attacksReservedRatio;
    public bool attacksReservedRatio_abs = true;
    public int unbreakableAttacksRatio;
    public bool unbreakableAttacksRatio_abs = true;

    /// <summary>
    /// Every reaction setting starts at zero in the parameterless constructor, including
    /// useAIForceRatio, which is declared and assigned together with them.
    /// </summary>
    public int reactionRatio;
    public bool reactionRatio_abs = true;
    public int reactionIgnoreRestrictRatio;
    public bool reactionIgnoreRestrictRatio_abs = true;
    public int reactionBlockRatio;
    public bool reactionBlockRatio_abs = true;
    public int reactionAttackRatio;
    public bool reactionAttackRatio_abs = true;
    public int reactionAttack1;
    public bool reactionAttack1_abs = true;
    public int reactionAttack2;
    public bool reactionAttack2_abs = true;
    public int useAIForceRatio;
    public bool useAIForceRatio_abs = true;

    /// <summary>
    /// restrictRatio starts at 100 and each of the five per-one-time caps at 11. These values come
    /// from the constructor, not from initializers, so they read zero on an object that skipped it.
    /// </summary>
    public int restrictRatio;
    public bool restrictRatio_abs = true;
    public int maxSameAttacksPerOneTime;
    public bool maxSameAttacksPerOneTime_abs = true;
    public int maxAttacks1PerOneTime;
    public bool maxAttacks1PerOneTime_abs = true;
    public int maxAttacks2PerOneTime;
    public bool maxAttacks2PerOneTime_abs = true;
    public int maxBlockAttacksPerOneTime;
    public bool maxBlockAttacksPerOneTime_abs = true;
    public int maxReactionAttacksPerOneTime;
    public bool maxReactionAttacksPerOneTime_abs = true;

    /// <summary>
    /// Among the stat settings, only the missed-hit block has initializers. Here missedHitsRatio is
    /// 100, the three maxMissedHits variants are 31 and the mh and mhb ratios are 0. The
    /// constructor assigns the same values again, and because field initializers run before the
    /// constructor body, its values are the ones an instance ends up with.
    /// </summary>
    public int missedHitsRatio = 100;
    public bool missedHitsRatio_abs = true;
    public int maxMissedHits = 31;
    public bool maxMissedHits_abs = true;
    public int mhBlockRatio = 0;
    public bool mhBlockRatio_abs = true;
    public int mhAttackRatio = 0;
    public bool mhAttackRatio_abs = true;
    public int mhReactionRatio = 0;
    public bool mhReactionRatio_abs = true;
    public int mhUseAIForce = 0;
    public bool mhUseAIForce_abs = true;
    public int maxMissedHitsB = 31;
    public bool maxMissedHitsB_abs = true;
    public int mhbAttackRatio = 0;
    public bool mhbAttackRatio_abs = true;
    public int mhbReactionRatio = 0;
    public bool mhbReactionRatio_abs = true;
    public int mhbUseAIForce = 0;
    public bool mhbUseAIForce_abs = true;
    public int maxMissedHitsA = 31;
    public bool maxMissedHitsA_abs = true;

    /// <summary>
    /// The _random group mirrors the stat list with matching types: float for speed, blockFrequency
    /// and the two stayOnBlock stats, int for the rest. None has an initializer or constructor
    /// assignment, so each starts at zero. The copy constructor transfers them one by one.
    /// </summary>
    public int armour_random;
    public int shieldArmor_random;
    public int attackPower_random;
    public float speed_random;
    public int blockRatio_random;
    public float blockFrequency_random;
    public float stayOnBlockMin_random;
    public float stayOnBlockMax_random;
    public int attackRatio_random;
    public int attackFrequency_random;
    public int attacksIgnoreRestrictRatio_random;
    public int attacks1Ratio_random;
    public int attacks2Ratio_random;
    public int attacksReservedRatio_random;
    public int unbreakableAttacksRatio_random;
    public int reactionRatio_random;
    public int reactionIgnoreRestrictRatio_random;
    public int reactionBlockRatio_random;
    public int reactionAttackRatio_random;
    public int reactionAttack1_random;
    public int reactionAttack2_random;
    public int useAIForceRatio_random;
    public int restrictRatio_random;
    public int maxSameAttacksPerOneTime_random;
    public int maxAttacks1PerOneTime_random;
    public int maxAttacks2PerOneTime_random;
    public int maxBlockAttacksPerOneTime_random;
    public int maxReactionAttacksPerOneTime_random;
    public int missedHitsRatio_random;
    public int maxMissedHits_random;
    public int mhBlockRatio_random;
    public int mhAttackRatio_random;
    public int mhReactionRatio_random;
    public int mhUseAIForce_random;
    public int maxMissedHitsB_random;
    public int mhbAttackRatio_random;
    public int mhbReactionRatio_random;
    public int mhbUseAIForce_random;
    public int maxMissedHitsA_random;

    /// <summary>
    /// Same stat order and float or int split as the _random group. Each field also starts at zero
    /// and is copied one field at a time.
    /// </summary>
    public int armour_randomLimit;
    public int shieldArmor_randomLimit;
    public int attackPower_randomLimit;
    public float speed_randomLimit;
    public int blockRatio_randomLimit;
    public float blockFrequency_randomLimit;
    public float stayOnBlockMin_randomLimit;
    public float stayOnBlockMax_randomLimit;
    public int attackRatio_randomLimit;
    public int attackFrequency_randomLimit;
    public int attacksIgnoreRestrictRatio_randomLimit;
    public int attacks1Ratio_randomLimit;
    public int attacks2Ratio_randomLimit;
    public int attacksReservedRatio_randomLimit;
    public int unbreakableAttacksRatio_randomLimit;
    public int reactionRatio_randomLimit;
    public int reactionIgnoreRestrictRatio_randomLimit;
    public int reactionBlockRatio_randomLimit;
    public int reactionAttackRatio_randomLimit;
    public int reactionAttack1_randomLimit;
    public int reactionAttack2_randomLimit;
    public int useAIForceRatio_randomLimit;
    public int restrictRatio_randomLimit;
    public int maxSameAttacksPerOneTime_randomLimit;
    public int maxAttacks1PerOneTime_randomLimit;
    public int maxAttacks2PerOneTime_randomLimit;
    public int maxBlockAttacksPerOneTime_randomLimit;
    public int maxReactionAttacksPerOneTime_randomLimit;
    public int missedHitsRatio_randomLimit;
    public int maxMissedHits_randomLimit;
    public int mhBlockRatio_randomLimit;
    public int mhAttackRatio_randomLimit;
    public int mhReactionRatio_randomLimit;
    public int mhUseAIForce_randomLimit;
    public int maxMissedHitsB_randomLimit;
    public int mhbAttackRatio_randomLimit;
    public int mhbReactionRatio_randomLimit;
    public int mhbUseAIForce_randomLimit;
    public int maxMissedHitsA_randomLimit;

    /// <summary>
    /// A third group with the same float or int split. It also defaults to zero and is copied like
    /// the others, so a copied profile carries the source's current values here rather than
    /// starting at zero.
    /// </summary>
    public int armour_randomActual;
    public int shieldArmor_randomActual;
    public int attackPower_randomActual;
    public float speed_randomActual;
    public int blockRatio_randomActual;
    public float blockFrequency_randomActual;
    public float stayOnBlockMin_randomActual;
    public float stayOnBlockMax_randomActual;
    public int attackRatio_randomActual;
    public int attackFrequency_randomActual;
    public int attacksIgnoreRestrictRatio_randomActual;
    public int attacks1Ratio_randomActual;
    public int attacks2Ratio_randomActual;
    public int attacksReservedRatio_randomActual;
    public int unbreakableAttacksRatio_randomActual;
    public int reactionRatio_randomActual;
    public int reactionIgnoreRestrictRatio_randomActual;
    public int reactionBlockRatio_randomActual;
    public int reactionAttackRatio_randomActual;
    public int reactionAttack1_randomActual;
    public int reactionAttack2_randomActual;
    public int useAIForceRatio_randomActual;
    public int restrictRatio_randomActual;
    public int maxSameAttacksPerOneTime_randomActual;
    public int maxAttacks1PerOneTime_randomActual;
    public int maxAttacks2PerOneTime_randomActual;
    public int maxBlockAttacksPerOneTime_randomActual;
    public int maxReactionAttacksPerOneTime_randomActual;
    public int missedHitsRatio_randomActual;
    public int maxMissedHits_randomActual;
    public int mhBlockRatio_randomActual;
    public int mhAttackRatio_randomActual;
    public int mhReactionRatio_randomActual;
    public int mhUseAIForce_randomActual;
    public int maxMissedHitsB_randomActual;
    public int mhbAttackRatio_randomActual;
    public int mhbReactionRatio_randomActual;
    public int mhbUseAIForce_randomActual;
    public int maxMissedHitsA_randomActual;

    /// <summary>
    /// Unlike the three groups above, every _localOffset field is an int, including those for the
    /// float stats speed, blockFrequency and the stayOnBlock pair. The order here puts attackPower
    /// before shieldArmor, the reverse of the _random group. Every access is by name, so the order
    /// has no effect.
    /// </summary>
    public int armour_localOffset;
    public int attackPower_localOffset;
    public int shieldArmor_localOffset;
    public int speed_localOffset;
    public int blockRatio_localOffset;
    public int blockFrequency_localOffset;
    public int stayOnBlockMin_localOffset;
    public int stayOnBlockMax_localOffset;
    public int attackRatio_localOffset;
    public int attackFrequency_localOffset;
    public int attacksIgnoreRestrictRatio_localOffset;
    public int attacks1Ratio_localOffset;
    public int attacks2Ratio_localOffset;
    public int attacksReservedRatio_localOffset;
    public int unbreakableAttacksRatio_localOffset;
    public int reactionRatio_localOffset;
    public int reactionIgnoreRestrictRatio_localOffset;
    public int reactionBlockRatio_localOffset;
    public int reactionAttackRatio_localOffset;
    public int reactionAttack1_localOffset;
    public int reactionAttack2_localOffset;
    public int useAIForceRatio_localOffset;
    public int restrictRatio_localOffset;
    public int maxSameAttacksPerOneTime_localOffset;
    public int maxAttacks1PerOneTime_localOffset;
    public int maxAttacks2PerOneTime_localOffset;
    public int maxBlockAttacksPerOneTime_localOffset;
    public int maxReactionAttacksPerOneTime_localOffset;
    public int missedHitsRatio_localOffset;
    public int maxMissedHits_localOffset;
    public int mhBlockRatio_localOffset;
    public int mhAttackRatio_localOffset;
    public int mhReactionRatio_localOffset;
    public int mhUseAIForce_localOffset;
    public int maxMissedHitsB_localOffset;
    public int mhbAttackRatio_localOffset;
    public int mhbReactionRatio_localOffset;
    public int mhbUseAIForce_localOffset;
    public int maxMissedHitsA_localOffset;

    /// <summary>
    /// A second int offset per stat, named for rule 7. Like _localOffset it starts at zero, and the
    /// copy constructor transfers the source's values, so a copy holds whatever offsets the source
    /// held.
    /// </summary>
    public int armour_rule7_localOffset;
    public int attackPower_rule7_localOffset;
    public int shieldArmor_rule7_localOffset;
    public int speed_rule7_localOffset;
    public int blockRatio_rule7_localOffset;
    public int blockFrequency_rule7_localOffset;
    public int stayOnBlockMin_rule7_localOffset;
    public int stayOnBlockMax_rule7_localOffset;
    public int attackRatio_rule7_localOffset;
    public int attackFrequency_rule7_localOffset;
    public int attacksIgnoreRestrictRatio_rule7_localOffset;
    public int attacks1Ratio_rule7_localOffset;
    public int attacks2Ratio_rule7_localOffset;
    public int attacksReservedRatio_rule7_localOffset;
    public int unbreakableAttacksRatio_rule7_localOffset;
    public int reactionRatio_rule7_localOffset;
    public int reactionIgnoreRestrictRatio_rule7_localOffset;
    public int reactionBlockRatio_rule7_localOffset;
    public int reactionAttackRatio_rule7_localOffset;
    public int reactionAttack1_rule7_localOffset;
    public int reactionAttack2_rule7_localOffset;
    public int useAIForceRatio_rule7_localOffset;
    public int restrictRatio_rule7_localOffset;
    public int maxSameAttacksPerOneTime_rule7_localOffset;
    public int maxAttacks1PerOneTime_rule7_localOffset;
    public int maxAttacks2PerOneTime_rule7_localOffset;
    public int maxBlockAttacksPerOneTime_rule7_localOffset;
    public int maxReactionAttacksPerOneTime_rule7_localOffset;
    public int missedHitsRatio_rule7_localOffset;
    public int maxMissedHits_rule7_localOffset;
    public int mhBlockRatio_rule7_localOffset;
    public int mhAttackRatio_rule7_localOffset;
    public int mhReactionRatio_rule7_localOffset;
    public int mhUseAIForce_rule7_localOffset;
    public int maxMissedHitsB_rule7_localOffset;
    public int mhbAttackRatio_rule7_localOffset;
    public int mhbReactionRatio_rule7_localOffset;
    public int mhbUseAIForce_rule7_localOffset;
    public int maxMissedHitsA_rule7_localOffset;

    /// <summary>
    /// Bool switches for each stat, initialised to true and not touched by the parameterless
    /// constructor. The copy constructor replaces them with the source's flags.
    /// </summary>
    public bool armour_offset = true;
    public bool attackPower_offset = true;
    public bool shieldArmor_offset = true;
    public bool speed_offset = true;
    public bool blockRatio_offset = true;
    public bool blockFrequency_offset = true;
    public bool stayOnBlockMin_offset = true;
    public bool stayOnBlockMax_offset = true;
    public bool attackRatio_offset = true;
    public bool attackFrequency_offset = true;
    public bool attacksIgnoreRestrictRatio_offset = true;
    public bool attacks1Ratio_offset = true;
    public bool attacks2Ratio_offset = true;
    public bool attacksReservedRatio_offset = true;
    public bool unbreakableAttacksRatio_offset = true;
    public bool reactionRatio_offset = true;
    public bool reactionIgnoreRestrictRatio_offset = true;
    public bool reactionBlockRatio_offset = true;
    public bool reactionAttackRatio_offset = true;
    public bool reactionAttack1_offset = true;
    public bool reactionAttack2_offset = true;
    public bool useAIForceRatio_offset = true;
    public bool restrictRatio_offset = true;
    public bool maxSameAttacksPerOneTime_offset = true;
    public bool maxAttacks1PerOneTime_offset = true;
    public bool maxAttacks2PerOneTime_offset = true;
    public bool maxBlockAttacksPerOneTime_offset = true;
    public bool maxReactionAttacksPerOneTime_offset = true;
    public bool missedHitsRatio_offset = true;
    public bool maxMissedHits_offset = true;
    public bool mhBlockRatio_offset = true;
    public bool mhAttackRatio_offset = true;
    public bool mhReactionRatio_offset = true;
    public bool mhUseAIForce_offset = true;
    public bool maxMissedHitsB_offset = true;
    public bool mhbAttackRatio_offset = true;
    public bool mhbReactionRatio_offset = true;
    public bool mhbUseAIForce_offset = true;
    public bool maxMissedHitsA_offset = true;

    /// <summary>
    /// Float coefficients for each stat, initialised to 1f and not reassigned by the parameterless
    /// constructor. The copy constructor copies them unchanged.
    /// </summary>
    public float armour_rules_k = 1f;
    public float attackPower_rules_k = 1f;
    public float shieldArmor_rules_k = 1f;
    public float speed_rules_k = 1f;
    public float blockRatio_rules_k = 1f;
    public float blockFrequency_rules_k = 1f;
    public float stayOnBlockMin_rules_k = 1f;
    public float stayOnBlockMax_rules_k = 1f;
    public float attackRatio_rules_k = 1f;
    public float attackFrequency_rules_k = 1f;
    public float attacksIgnoreRestrictRatio_rules_k = 1f;
    public float attacks1Ratio_rules_k = 1f;
    public float attacks2Ratio_rules_k = 1f;
    public float attacksReservedRatio_rules_k = 1f;
    public float unbreakableAttacksRatio_rules_k = 1f;
    public float reactionRatio_rules_k = 1f;
    public float reactionIgnoreRestrictRatio_rules_k = 1f;
    public float reactionBlockRatio_rules_k = 1f;
    public float reactionAttackRatio_rules_k = 1f;
    public float reactionAttack1_rules_k = 1f;
    public float reactionAttack2_rules_k = 1f;
    public float useAIForceRatio_rules_k = 1f;
    public float restrictRatio_rules_k = 1f;
    public float maxSameAttacksPerOneTime_rules_k = 1f;
    public float maxAttacks1PerOneTime_rules_k = 1f;
    public float maxAttacks2PerOneTime_rules_k = 1f;
    public float maxBlockAttacksPerOneTime_rules_k = 1f;
    public float maxReactionAttacksPerOneTime_rules_k = 1f;
    public float missedHitsRatio_rules_k = 1f;
    public float maxMissedHits_rules_k = 1f;
    public float mhBlockRatio_rules_k = 1f;
    public float mhAttackRatio_rules_k = 1f;
    public float mhReactionRatio_rules_k = 1f;
    public float mhUseAIForce_rules_k = 1f;
    public float maxMissedHitsB_rules_k = 1f;
    public float mhbAttackRatio_rules_k = 1f;
    public float mhbReactionRatio_rules_k = 1f;
    public float mhbUseAIForce_rules_k = 1f;
    public float maxMissedHitsA_rules_k = 1f;

    /// <summary>
    /// Int lower bounds of -20, paired with the _maxLimit group at 20. Both stay ints even for the
    /// float stats. Nothing in this class clamps a value to them or checks that a minimum is below
    /// its maximum.
    /// </summary>
    public int armour_minLimit = -20;
    public int attackPower_minLimit = -20;
    public int shieldArmor_minLimit = -20;
    public int speed_minLimit = -20;
    public int blockRatio_minLimit = -20;
    public int blockFrequency_minLimit = -20;
    public int stayOnBlockMin_minLimit = -20;
    public int stayOnBlockMax_minLimit = -20;
    public int attackRatio_minLimit = -20;
    public int attackFrequency_minLimit = -20;
    public int attacksIgnoreRestrictRatio_minLimit = -20;
    public int attacks1Ratio_minLimit = -20;
    public int attacks2Ratio_minLimit = -20;
    public int attacksReservedRatio_minLimit = -20;
    public int unbreakableAttacksRatio_minLimit = -20;
    public int reactionRatio_minLimit = -20;
    public int reactionIgnoreRestrictRatio_minLimit = -20;
    public int reactionBlockRatio_minLimit = -20;
    public int reactionAttackRatio_minLimit = -20;
    public int reactionAttack1_minLimit = -20;
    public int reactionAttack2_minLimit = -20;
    public int useAIForceRatio_minLimit = -20;
    public int restrictRatio_minLimit = -20;
    public int maxSameAttacksPerOneTime_minLimit = -20;
    public int maxAttacks1PerOneTime_minLimit = -20;
    public int maxAttacks2PerOneTime_minLimit = -20;
    public int maxBlockAttacksPerOneTime_minLimit = -20;
    public int maxReactionAttacksPerOneTime_minLimit = -20;
    public int missedHitsRatio_minLimit = -20;
    public int maxMissedHits_minLimit = -20;
    public int mhBlockRatio_minLimit = -20;
    public int mhAttackRatio_minLimit = -20;
    public int mhReactionRatio_minLimit = -20;
    public int mhUseAIForce_minLimit = -20;
    public int maxMissedHitsB_minLimit = -20;
    public int mhbAttackRatio_minLimit = -20;
    public int mhbReactionRatio_minLimit = -20;
    public int mhbUseAIForce_minLimit = -20;
    public int maxMissedHitsA_minLimit = -20;

    /// <summary>
    /// Int upper bounds of 20, copied from the source by the copy constructor in the same order as
    /// the lower bounds.
    /// </summary>
    public int armour_maxLimit = 20;
    public int attackPower_maxLimit = 20;
    public int shieldArmor_maxLimit = 20;
    public int speed_maxLimit = 20;
    public int blockRatio_maxLimit = 20;
    public int blockFrequency_maxLimit = 20;
    public int stayOnBlockMin_maxLimit = 20;
    public int stayOnBlockMax_maxLimit = 20;
    public int attackRatio_maxLimit = 20;
    public int attackFrequency_maxLimit = 20;
    public int attacksIgnoreRestrictRatio_maxLimit = 20;
    public int attacks1Ratio_maxLimit = 20;
    public int attacks2Ratio_maxLimit = 20;
    public int attacksReservedRatio_maxLimit = 20;
    public int unbreakableAttacksRatio_maxLimit = 20;
    public int reactionRatio_maxLimit = 20;
    public int reactionIgnoreRestrictRatio_maxLimit = 20;
    public int reactionBlockRatio_maxLimit = 20;
    public int reactionAttackRatio_maxLimit = 20;
    public int reactionAttack1_maxLimit = 20;
    public int reactionAttack2_maxLimit = 20;
    public int useAIForceRatio_maxLimit = 20;
    public int restrictRatio_maxLimit = 20;
    public int maxSameAttacksPerOneTime_maxLimit = 20;
    public int maxAttacks1PerOneTime_maxLimit = 20;
    public int maxAttacks2PerOneTime_maxLimit = 20;
    public int maxBlockAttacksPerOneTime_maxLimit = 20;
    public int maxReactionAttacksPerOneTime_maxLimit = 20;
    public int missedHitsRatio_maxLimit = 20;
    public int maxMissedHits_maxLimit = 20;
    public int mhBlockRatio_maxLimit = 20;
    public int mhAttackRatio_maxLimit = 20;
    public int mhReactionRatio_maxLimit = 20;
    public int mhUseAIForce_maxLimit = 20;
    public int maxMissedHitsB_maxLimit = 20;
    public int mhbAttackRatio_maxLimit = 20;
    public int mhbReactionRatio_maxLimit = 20;
    public int mhbUseAIForce_maxLimit = 20;
    public int maxMissedHitsA_maxLimit = 20;


    /// <summary>
    /// Three arrays with no initializer and no constructor assignment, so they are null on a new
    /// profile. The copy constructor allocates a fresh array for each non-null source array and
    /// fills it index by index, so a copy can be edited without touching the source. Nothing checks
    /// that the three lengths match.
    /// </summary>
    public string[] animSet;
    public int[] setFrequency;
    public bool[] setHave;


    /// <summary>
    /// Sound names default to string.Empty rather than null, both here and in the constructor. The
    /// copy constructor assigns the source's references; strings are immutable, so sharing them has
    /// no side effect. A null source string is carried over as null.
    /// </summary>
    public string clothSFX = string.Empty;
    public string shieldSFX = string.Empty;
    public string swordAttackSFX = string.Empty;
    public string swordWhooshSFX = string.Empty;

    /// <summary>
    /// Initialised with a new AICorrectionInfo here, and the parameterless constructor assigns
    /// another new one in its place. The copy constructor then assigns the source's value directly
    /// rather than building a new one.
    /// </summary>
    public AICorrectionInfo corrInfo = new AICorrectionInfo();

    /// <summary>
    /// Analysis and correction timings, as floats, with the same values repeated in the
    /// constructor. timeAnalyze is 10, each of the three timesteps is 0.5, timeForStatGrow is 1,
    /// maxPercentForCorrection is 15, and the two start delays, timeForMoveActualToLimit and
    /// sourceOffset are 0.
    /// </summary>
    public float timeAnalyze = 10f;
    public float analyzeTimestep = 0.5f;
    public float timeForStatGrow = 1f;
    public float maxPercentForCorrection = 15f;
    public float correctTimestep = 0.5f;
    public float correctStartDelay = 0f;
    public float analyzeStartDelay = 0f;
    /// <summary>
    /// Read once by the parameterless constructor to seed rule7_timeForMoveActualToLimit. After
    /// that the two fields are independent, so changing this one later does not move the rule 7
    /// value.
    /// </summary>
    public float timeForMoveActualToLimit = 0f;
    public float timeStepForMovingActual = 0.5f;
    public float sourceOffset = 0f;


    /// <summary>
    /// The ruleBF1 and ruleBF2 settings: ruleBF1_k is 1, ruleBF2_overallTime is 500, ruleBF2_looses
    /// is an int 5, and ruleBF2 also has two flags set true, a zero percent and a rule 7 flag set
    /// false. The constructor assigns the same values as these initializers.
    /// </summary>
    public float ruleBF1_k = 1;
    public float ruleBF2_overallTime = 500f;
    public int ruleBF2_looses = 5;
    public bool ruleBF2_useCorrectSource = true;
    public float ruleBF2_correctSourcePercent = 0f;
    public bool ruleBF2_abs = true;
    public bool ruleBF2_useRule7 = false;

    /// <summary>
    /// rule1_k starts at 1 through both its initializer and the constructor.
    /// </summary>
    public float rule1_k = 1f;

    /// <summary>
    /// rule2_k plus eight bool switches in pairs, each plain name followed by an S-suffixed
    /// partner. Each starts true and is copied individually.
    /// </summary>
    public float rule2_k = 1f;
    public bool rule2_compAFreq = true;
    public bool rule2_compAFreqS = true;
    public bool rule2_compA1R = true;
    public bool rule2_compA1RS = true;
    public bool rule2_compA2R = true;
    public bool rule2_compA2RS = true;
    public bool rule2_compBAFreq = true;
    public bool rule2_compBAFreqS = true;


    /// <summary>
    /// rule7_k is initialised to 0 here, but the parameterless constructor sets it to 1, so any
    /// instance built through a constructor gets 1. rule7_healthLimit is 10 and
    /// rule7_maxPercentCorrectForSource is 15 in both places.
    /// </summary>
    public float rule7_healthLimit = 10;
    public float rule7_maxPercentCorrectForSource = 15;
    public float rule7_timeForMoveActualToLimit = 0;
    public float rule7_k = 0;


    /// <summary>
    /// Resets the profile to its baseline. It sets the core stats, ratios, caps, missed-hit values,
    /// timings and rule fields, and replaces corrInfo. Anything it does not mention keeps its
    /// declared initializer or type default: name, equipment, arrays, the random, offset and limit
    /// groups, and the _abs and _offset flags. Because initializers run first, any value assigned
    /// here is the one a new instance holds.
    /// </summary>
    public BaseEnemy()
     {
        

        isTwoHanded = false;
        isCloakOn = true;
        isChainOn = true;

        // Health and the four GetRating inputs all start at zero, so a profile that is never
        // configured rates 0.
        initHealth = 0;

        armour = 0;

        attackPower = 0;

        shieldArmor = 0;

        speed = 0f;

        scale = 1f;

        missedHitsRatio = 100;
        maxMissedHits = 31;
        mhBlockRatio = 0;
        mhAttackRatio = 0;
        mhReactionRatio = 0;
        mhUseAIForce = 0;
        maxMissedHitsB = 31;
        mhbAttackRatio = 0;
        mhbReactionRatio = 0;
        mhbUseAIForce = 0;
        maxMissedHitsA = 31;

        timeAnalyze = 10f;
        analyzeTimestep = 0.5f;
        timeForStatGrow = 1f;
        maxPercentForCorrection = 15f;
        correctTimestep = 0.5f;
        correctStartDelay = 0f;
        analyzeStartDelay = 0f;
        timeForMoveActualToLimit = 0f;
        timeStepForMovingActual = 0.5f;
        sourceOffset = 0f;

        rule7_healthLimit = 10;

        // These base ratios have no initializers, so without this constructor they would read 0.
        // Setting blockRatio, attackRatio and restrictRatio to 100 while the sub-ratios stay 0
        // gives every new profile the same baseline shape.
        blockRatio = 100;
        blockFrequency = 0f;
        stayOnBlockMin = 0f;
        stayOnBlockMax = 4f;

        attackRatio = 100;
        attackFrequency = 0;
        attacksIgnoreRestrictRatio = 0;
        attacks1Ratio = 0;
        attacks2Ratio = 0;
        attacksReservedRatio = 0;
        unbreakableAttacksRatio = 0;
        reactionRatio = 0;
        reactionIgnoreRestrictRatio = 0;
        reactionBlockRatio = 0;
        reactionAttackRatio = 0;
        reactionAttack1 = 0;
        reactionAttack2 = 0;
        useAIForceRatio = 0;

        restrictRatio = 100;
        maxSameAttacksPerOneTime = 11;
        maxAttacks1PerOneTime = 11;
        maxAttacks2PerOneTime = 11;
        maxBlockAttacksPerOneTime = 11;
        maxReactionAttacksPerOneTime = 11;

        clothSFX = string.Empty;
        shieldSFX = string.Empty;
        swordAttackSFX = string.Empty;
        swordWhooshSFX = string.Empty;



        ruleBF1_k = 1;
        ruleBF2_overallTime = 500f;
        ruleBF2_looses = 5;
        ruleBF2_useCorrectSource = true;
        ruleBF2_correctSourcePercent = 0f;
        ruleBF2_abs = true;
        ruleBF2_useRule7 = false;

        rule1_k = 1f;

        rule2_k = 1f;
        rule2_compAFreq = true;
        rule2_compAFreqS = true;
        rule2_compA1R = true;
        rule2_compA1RS = true;
        rule2_compA2R = true;
        rule2_compA2RS = true;
        rule2_compBAFreq = true;
        rule2_compBAFreqS = true;


        rule7_healthLimit = 10;
        rule7_maxPercentCorrectForSource = 15;
        // Copies the value timeForMoveActualToLimit holds at this point, 0f from the assignment
        // earlier in this body. It is a one-time copy, not a link, and it only reflects a changed
        // default while this line stays below that assignment.
        rule7_timeForMoveActualToLimit = timeForMoveActualToLimit;
        rule7_k = 1;

        isMultiplayerBot = false;
        isHardcoreMultiplayerBot = false;
        asBotInMultiplayerWeight = 1;
        multiplayerBotDifficulty = 50;

        corrInfo = new AICorrectionInfo();
    }

    /// <summary>
    /// Builds a copy of another profile. Chaining to this() first means a null source yields a
    /// profile with plain defaults, and any field the body does not assign keeps its default
    /// instead of an unset value. Equipment goes through CharacterElement.Copy, the three arrays
    /// are reallocated, and every other assigned field takes the source's value directly.
    /// </summary>
    public BaseEnemy(BaseEnemy enemy)
        : this()
     {
        // A null source is not an error: construction ends here with the defaults from this().
        if( enemy == null )
         {
            return;
        }

        enemyName = enemy.enemyName;

        // Each slot is passed to CharacterElement.Copy rather than assigned, so the copy holds
        // whatever that method returns for the source's element, including for a null slot.
        helmet = CharacterElement.Copy( enemy.helmet );
        head = CharacterElement.Copy( enemy.head );
        sword = CharacterElement.Copy( enemy.sword );
        shield = CharacterElement.Copy( enemy.shield );
        body = CharacterElement.Copy( enemy.body );
        gloves = CharacterElement.Copy( enemy.gloves );
        boots = CharacterElement.Copy( enemy.boots );
        chain = CharacterElement.Copy( enemy.chain );
        cloak = CharacterElement.Copy( enemy.cloak );

        helmetOffset = enemy.helmetOffset;
        bodyOffset = enemy.bodyOffset;
        glovesOffset = enemy.glovesOffset;
        bootsOffset = enemy.bootsOffset;

        clothSFX = enemy.clothSFX;
        shieldSFX = enemy.shieldSFX;
        swordAttackSFX = enemy.swordAttackSFX;
        swordWhooshSFX = enemy.swordWhooshSFX;

        isChainOn = enemy.isChainOn;
        isCloakOn = enemy.isCloakOn;

        isTwoHanded = enemy.isTwoHanded;

        initHealth = enemy.initHealth;

        armour = enemy.armour;
        attackPower = enemy.attackPower;
        shieldArmor = enemy.shieldArmor;
        speed = enemy.speed;
        scale = enemy.scale;

        blockRatio = enemy.blockRatio;
        blockFrequency = enemy.blockFrequency;
        stayOnBlockMin = enemy.stayOnBlockMin;
        stayOnBlockMax = enemy.stayOnBlockMax;
        attackRatio = enemy.attackRatio;
        attackFrequency = enemy.attackFrequency;
        attacksIgnoreRestrictRatio = enemy.attacksIgnoreRestrictRatio;
        attacks1Ratio = enemy.attacks1Ratio;
        attacks2Ratio = enemy.attacks2Ratio;
        attacksReservedRatio = enemy.attacksReservedRatio;
        unbreakableAttacksRatio = enemy.unbreakableAttacksRatio;
        reactionRatio = enemy.reactionRatio;
        reactionIgnoreRestrictRatio = enemy.reactionIgnoreRestrictRatio;
        reactionBlockRatio = enemy.reactionBlockRatio;
        reactionAttackRatio = enemy.reactionAttackRatio;
        reactionAttack1 = enemy.reactionAttack1;
        reactionAttack2 = enemy.reactionAttack2;
        useAIForceRatio = enemy.useAIForceRatio;

        restrictRatio = enemy.restrictRatio;
        maxSameAttacksPerOneTime = enemy.maxSameAttacksPerOneTime;
        maxAttacks1PerOneTime = enemy.maxAttacks1PerOneTime;
        maxAttacks2PerOneTime = enemy.maxAttacks2PerOneTime;
        maxBlockAttacksPerOneTime = enemy.maxBlockAttacksPerOneTime;
        maxReactionAttacksPerOneTime = enemy.maxReactionAttacksPerOneTime;

        missedHitsRatio = enemy.missedHitsRatio;
        maxMissedHits = enemy.maxMissedHits;
        mhBlockRatio = enemy.mhBlockRatio;
        mhAttackRatio = enemy.mhAttackRatio;
        mhReactionRatio = enemy.mhReactionRatio;
        mhUseAIForce = enemy.mhUseAIForce;
        maxMissedHitsB = enemy.maxMissedHitsB;
        mhbAttackRatio = enemy.mhbAttackRatio;
        mhbReactionRatio = enemy.mhbReactionRatio;
        mhbUseAIForce = enemy.mhbUseAIForce;
        maxMissedHitsA = enemy.maxMissedHitsA;


        // Each parallel group is copied in its own run of assignments. A stat added to the
        // declarations but missing from a run keeps zero or its initializer in copies, so extend
        // every run together.
        armour_random = enemy.armour_random;
        shieldArmor_random = enemy.shieldArmor_random;
        attackPower_random = enemy.attackPower_random;
        speed_random = enemy.speed_random;
        blockRatio_random = enemy.blockRatio_random;
        blockFrequency_random = enemy.blockFrequency_random;
        stayOnBlockMin_random = enemy.stayOnBlockMin_random;
        stayOnBlockMax_random = enemy.stayOnBlockMax_random;
        attackRatio_random = enemy.attackRatio_random;
        attackFrequency_random = enemy.attackFrequency_random;
        attacksIgnoreRestrictRatio_random = enemy.attacksIgnoreRestrictRatio_random;
        attacks1Ratio_random = enemy.attacks1Ratio_random;
        attacks2Ratio_random = enemy.attacks2Ratio_random;
        attacksReservedRatio_random = enemy.attacksReservedRatio_random;
        unbreakableAttacksRatio_random = enemy.unbreakableAttacksRatio_random;
        reactionRatio_random = enemy.reactionRatio_random;
        reactionIgnoreRestrictRatio_random = enemy.reactionIgnoreRestrictRatio_random;
        reactionBlockRatio_random = enemy.reactionBlockRatio_random;
        reactionAttackRatio_random = enemy.reactionAttackRatio_random;
        reactionAttack1_random = enemy.reactionAttack1_random;
        reactionAttack2_random = enemy.reactionAttack2_random;
        useAIForceRatio_random = enemy.useAIForceRatio_random;
        restrictRatio_random = enemy.restrictRatio_random;
        maxSameAttacksPerOneTime_random = enemy.maxSameAttacksPerOneTime_random;
        maxAttacks1PerOneTime_random = enemy.maxAttacks1PerOneTime_random;
        maxAttacks2PerOneTime_random = enemy.maxAttacks2PerOneTime_random;
        maxBlockAttacksPerOneTime_random = enemy.maxBlockAttacksPerOneTime_random;
        maxReactionAttacksPerOneTime_random = enemy.maxReactionAttacksPerOneTime_random;
        missedHitsRatio_random = enemy.missedHitsRatio_random;
        maxMissedHits_random = enemy.maxMissedHits_random;
        mhBlockRatio_random = enemy.mhBlockRatio_random;
        mhAttackRatio_random = enemy.mhAttackRatio_random;
        mhReactionRatio_random = enemy.mhReactionRatio_random;
        mhUseAIForce_random = enemy.mhUseAIForce_random;
        maxMissedHitsB_random = enemy.maxMissedHitsB_random;
        mhbAttackRatio_random = enemy.mhbAttackRatio_random;
        mhbReactionRatio_random = enemy.mhbReactionRatio_random;
        mhbUseAIForce_random = enemy.mhbUseAIForce_random;
        maxMissedHitsA_random = enemy.maxMissedHitsA_random;


        armour_randomLimit = enemy.armour_randomLimit;
        shieldArmor_randomLimit = enemy.shieldArmor_randomLimit;
        attackPower_randomLimit = enemy.attackPower_randomLimit;
        speed_randomLimit = enemy.speed_randomLimit;
        blockRatio_randomLimit = enemy.blockRatio_randomLimit;
        blockFrequency_randomLimit = enemy.blockFrequency_randomLimit;
        stayOnBlockMin_randomLimit = enemy.stayOnBlockMin_randomLimit;
        stayOnBlockMax_randomLimit = enemy.stayOnBlockMax_randomLimit;
        attackRatio_randomLimit = enemy.attackRatio_randomLimit;
        attackFrequency_randomLimit = enemy.attackFrequency_randomLimit;
        attacksIgnoreRestrictRatio_randomLimit = enemy.attacksIgnoreRestrictRatio_randomLimit;
        attacks1Ratio_randomLimit = enemy.attacks1Ratio_randomLimit;
        attacks2Ratio_randomLimit = enemy.attacks2Ratio_randomLimit;
        attacksReservedRatio_randomLimit = enemy.attacksReservedRatio_randomLimit;
        unbreakableAttacksRatio_randomLimit = enemy.unbreakableAttacksRatio_randomLimit;
        reactionRatio_randomLimit = enemy.reactionRatio_randomLimit;
        reactionIgnoreRestrictRatio_randomLimit = enemy.reactionIgnoreRestrictRatio_randomLimit;
        reactionBlockRatio_randomLimit = enemy.reactionBlockRatio_randomLimit;
        reactionAttackRatio_randomLimit = enemy.reactionAttackRatio_randomLimit;
        reactionAttack1_randomLimit = enemy.reactionAttack1_randomLimit;
        reactionAttack2_randomLimit = enemy.reactionAttack2_randomLimit;
        useAIForceRatio_randomLimit = enemy.useAIForceRatio_randomLimit;
        restrictRatio_randomLimit = enemy.restrictRatio_randomLimit;
        maxSameAttacksPerOneTime_randomLimit = enemy.maxSameAttacksPerOneTime_randomLimit;
        maxAttacks1PerOneTime_randomLimit = enemy.maxAttacks1PerOneTime_randomLimit;
        maxAttacks2PerOneTime_randomLimit = enemy.maxAttacks2PerOneTime_randomLimit;
        maxBlockAttacksPerOneTime_randomLimit = enemy.maxBlockAttacksPerOneTime_randomLimit;
        maxReactionAttacksPerOneTime_randomLimit = enemy.maxReactionAttacksPerOneTime_randomLimit;
        missedHitsRatio_randomLimit = enemy.missedHitsRatio_randomLimit;
        maxMissedHits_randomLimit = enemy.maxMissedHits_randomLimit;
        mhBlockRatio_randomLimit = enemy.mhBlockRatio_randomLimit;
        mhAttackRatio_randomLimit = enemy.mhAttackRatio_randomLimit;
        mhReactionRatio_randomLimit = enemy.mhReactionRatio_randomLimit;
        mhUseAIForce_randomLimit = enemy.mhUseAIForce_randomLimit;
        maxMissedHitsB_randomLimit = enemy.maxMissedHitsB_randomLimit;
        mhbAttackRatio_randomLimit = enemy.mhbAttackRatio_randomLimit;
        mhbReactionRatio_randomLimit = enemy.mhbReactionRatio_randomLimit;
        mhbUseAIForce_randomLimit = enemy.mhbUseAIForce_randomLimit;
        maxMissedHitsA_randomLimit = enemy.maxMissedHitsA_randomLimit;


        // Copying the _randomActual values means the copy starts from the source's current values
        // for this group, not from zero.
        armour_randomActual = enemy.armour_randomActual;
        shieldArmor_randomActual = enemy.shieldArmor_randomActual;
        attackPower_randomActual = enemy.attackPower_randomActual;
        speed_randomActual = enemy.speed_randomActual;
        blockRatio_randomActual = enemy.blockRatio_randomActual;
        blockFrequency_randomActual = enemy.blockFrequency_randomActual;
        stayOnBlockMin_randomActual = enemy.stayOnBlockMin_randomActual;
        stayOnBlockMax_randomActual = enemy.stayOnBlockMax_randomActual;
        attackRatio_randomActual = enemy.attackRatio_randomActual;
        attackFrequency_randomActual = enemy.attackFrequency_randomActual;
        attacksIgnoreRestrictRatio_randomActual = enemy.attacksIgnoreRestrictRatio_randomActual;
        attacks1Ratio_randomActual = enemy.attacks1Ratio_randomActual;
        attacks2Ratio_randomActual = enemy.attacks2Ratio_randomActual;
        attacksReservedRatio_randomActual = enemy.attacksReservedRatio_randomActual;
        unbreakableAttacksRatio_randomActual = enemy.unbreakableAttacksRatio_randomActual;
        reactionRatio_randomActual = enemy.reactionRatio_randomActual;
        reactionIgnoreRestrictRatio_randomActual = enemy.reactionIgnoreRestrictRatio_randomActual;
        reactionBlockRatio_randomActual = enemy.reactionBlockRatio_randomActual;
        reactionAttackRatio_randomActual = enemy.reactionAttackRatio_randomActual;
        reactionAttack1_randomActual = enemy.reactionAttack1_randomActual;
        reactionAttack2_randomActual = enemy.reactionAttack2_randomActual;
        useAIForceRatio_randomActual = enemy.useAIForceRatio_randomActual;
        restrictRatio_randomActual = enemy.restrictRatio_randomActual;
        maxSameAttacksPerOneTime_randomActual = enemy.maxSameAttacksPerOneTime_randomActual;
        maxAttacks1PerOneTime_randomActual = enemy.maxAttacks1PerOneTime_randomActual;
        maxAttacks2PerOneTime_randomActual = enemy.maxAttacks2PerOneTime_randomActual;
        maxBlockAttacksPerOneTime_randomActual = enemy.maxBlockAttacksPerOneTime_randomActual;
        maxReactionAttacksPerOneTime_randomActual = enemy.maxReactionAttacksPerOneTime_randomActual;
        missedHitsRatio_randomActual = enemy.missedHitsRatio_randomActual;
        maxMissedHits_randomActual = enemy.maxMissedHits_randomActual;
        mhBlockRatio_randomActual = enemy.mhBlockRatio_randomActual;
        mhAttackRatio_randomActual = enemy.mhAttackRatio_randomActual;
        mhReactionRatio_randomActual = enemy.mhReactionRatio_randomActual;
        mhUseAIForce_randomActual = enemy.mhUseAIForce_randomActual;
        maxMissedHitsB_randomActual = enemy.maxMissedHitsB_randomActual;
        mhbAttackRatio_randomActual = enemy.mhbAttackRatio_randomActual;
        mhbReactionRatio_randomActual = enemy.mhbReactionRatio_randomActual;
        mhbUseAIForce_randomActual = enemy.mhbUseAIForce_randomActual;
        maxMissedHitsA_randomActual = enemy.maxMissedHitsA_randomActual;


        // The _abs flags are copied after the random groups. Their initializers are true, so a
        // stat left out of this run would show true in copies whatever the source holds.
        armour_abs = enemy.armour_abs;
        shieldArmor_abs = enemy.shieldArmor_abs;
        attackPower_abs = enemy.attackPower_abs;
        speed_abs = enemy.speed_abs;
        blockRatio_abs = enemy.blockRatio_abs;
        blockFrequency_abs = enemy.blockFrequency_abs;
        stayOnBlockMin_abs = enemy.stayOnBlockMin_abs;
        stayOnBlockMax_abs = enemy.stayOnBlockMax_abs;
        attackRatio_abs = enemy.attackRatio_abs;
        attackFrequency_abs = enemy.attackFrequency_abs;
        attacksIgnoreRestrictRatio_abs = enemy.attacksIgnoreRestrictRatio_abs;
        attacks1Ratio_abs = enemy.attacks1Ratio_abs;
        attacks2Ratio_abs = enemy.attacks2Ratio_abs;
        attacksReservedRatio_abs = enemy.attacksReservedRatio_abs;
        unbreakableAttacksRatio_abs = enemy.unbreakableAttacksRatio_abs;
        reactionRatio_abs = enemy.reactionRatio_abs;
        reactionIgnoreRestrictRatio_abs = enemy.reactionIgnoreRestrictRatio_abs;
        reactionBlockRatio_abs = enemy.reactionBlockRatio_abs;
        reactionAttackRatio_abs = enemy.reactionAttackRatio_abs;
        reactionAttack1_abs = enemy.reactionAttack1_abs;
        reactionAttack2_abs = enemy.reactionAttack2_abs;
        useAIForceRatio_abs = enemy.useAIForceRatio_abs;
        restrictRatio_abs = enemy.restrictRatio_abs;
        maxSameAttacksPerOneTime_abs = enemy.maxSameAttacksPerOneTime_abs;
        maxAttacks1PerOneTime_abs = enemy.maxAttacks1PerOneTime_abs;
        maxAttacks2PerOneTime_abs = enemy.maxAttacks2PerOneTime_abs;
        maxBlockAttacksPerOneTime_abs = enemy.maxBlockAttacksPerOneTime_abs;
        maxReactionAttacksPerOneTime_abs = enemy.maxReactionAttacksPerOneTime_abs;
        missedHitsRatio_abs = enemy.missedHitsRatio_abs;
        maxMissedHits_abs = enemy.maxMissedHits_abs;
        mhBlockRatio_abs = enemy.mhBlockRatio_abs;
        mhAttackRatio_abs = enemy.mhAttackRatio_abs;
        mhReactionRatio_abs = enemy.mhReactionRatio_abs;
        mhUseAIForce_abs = enemy.mhUseAIForce_abs;
        maxMissedHitsB_abs = enemy.maxMissedHitsB_abs;
        mhbAttackRatio_abs = enemy.mhbAttackRatio_abs;
        mhbReactionRatio_abs = enemy.mhbReactionRatio_abs;
        mhbUseAIForce_abs = enemy.mhbUseAIForce_abs;
        maxMissedHitsA_abs = enemy.maxMissedHitsA_abs;


        // The same applies to the _offset flags: each one left out of this run would default to
        // true in the copy.
        armour_offset = enemy.armour_offset;
        shieldArmor_offset = enemy.shieldArmor_offset;
        attackPower_offset = enemy.attackPower_offset;
        speed_offset = enemy.speed_offset;
        blockRatio_offset = enemy.blockRatio_offset;
        blockFrequency_offset = enemy.blockFrequency_offset;
        stayOnBlockMin_offset = enemy.stayOnBlockMin_offset;
        stayOnBlockMax_offset = enemy.stayOnBlockMax_offset;
        attackRatio_offset = enemy.attackRatio_offset;
        attackFrequency_offset = enemy.attackFrequency_offset;
        attacksIgnoreRestrictRatio_offset = enemy.attacksIgnoreRestrictRatio_offset;
        attacks1Ratio_offset = enemy.attacks1Ratio_offset;
        attacks2Ratio_offset = enemy.attacks2Ratio_offset;
        attacksReservedRatio_offset = enemy.attacksReservedRatio_offset;
        unbreakableAttacksRatio_offset = enemy.unbreakableAttacksRatio_offset;
        reactionRatio_offset = enemy.reactionRatio_offset;
        reactionIgnoreRestrictRatio_offset = enemy.reactionIgnoreRestrictRatio_offset;
        reactionBlockRatio_offset = enemy.reactionBlockRatio_offset;
        reactionAttackRatio_offset = enemy.reactionAttackRatio_offset;
        reactionAttack1_offset = enemy.reactionAttack1_offset;
        reactionAttack2_offset = enemy.reactionAttack2_offset;
        useAIForceRatio_offset = enemy.useAIForceRatio_offset;
        restrictRatio_offset = enemy.restrictRatio_offset;
        maxSameAttacksPerOneTime_offset = enemy.maxSameAttacksPerOneTime_offset;
        maxAttacks1PerOneTime_offset = enemy.maxAttacks1PerOneTime_offset;
        maxAttacks2PerOneTime_offset = enemy.maxAttacks2PerOneTime_offset;
        maxBlockAttacksPerOneTime_offset = enemy.maxBlockAttacksPerOneTime_offset;
        maxReactionAttacksPerOneTime_offset = enemy.maxReactionAttacksPerOneTime_offset;
        missedHitsRatio_offset = enemy.missedHitsRatio_offset;
        maxMissedHits_offset = enemy.maxMissedHits_offset;
        mhBlockRatio_offset = enemy.mhBlockRatio_offset;
        mhAttackRatio_offset = enemy.mhAttackRatio_offset;
        mhReactionRatio_offset = enemy.mhReactionRatio_offset;
        mhUseAIForce_offset = enemy.mhUseAIForce_offset;
        maxMissedHitsB_offset = enemy.maxMissedHitsB_offset;
        mhbAttackRatio_offset = enemy.mhbAttackRatio_offset;
        mhbReactionRatio_offset = enemy.mhbReactionRatio_offset;
        mhbUseAIForce_offset = enemy.mhbUseAIForce_offset;
        maxMissedHitsA_offset = enemy.maxMissedHitsA_offset;


        // A coefficient left out here would fall back to its 1f initializer in copies.
        armour_rules_k = enemy.armour_rules_k;
        shieldArmor_rules_k = enemy.shieldArmor_rules_k;
        attackPower_rules_k = enemy.attackPower_rules_k;
        speed_rules_k = enemy.speed_rules_k;
        blockRatio_rules_k = enemy.blockRatio_rules_k;
        blockFrequency_rules_k = enemy.blockFrequency_rules_k;
        stayOnBlockMin_rules_k = enemy.stayOnBlockMin_rules_k;
        stayOnBlockMax_rules_k = enemy.stayOnBlockMax_rules_k;
        attackRatio_rules_k = enemy.attackRatio_rules_k;
        attackFrequency_rules_k = enemy.attackFrequency_rules_k;
        attacksIgnoreRestrictRatio_rules_k = enemy.attacksIgnoreRestrictRatio_rules_k;
        attacks1Ratio_rules_k = enemy.attacks1Ratio_rules_k;
        attacks2Ratio_rules_k = enemy.attacks2Ratio_rules_k;
        attacksReservedRatio_rules_k = enemy.attacksReservedRatio_rules_k;
        unbreakableAttacksRatio_rules_k = enemy.unbreakableAttacksRatio_rules_k;
        reactionRatio_rules_k = enemy.reactionRatio_rules_k;
        reactionIgnoreRestrictRatio_rules_k = enemy.reactionIgnoreRestrictRatio_rules_k;
        reactionBlockRatio_rules_k = enemy.reactionBlockRatio_rules_k;
        reactionAttackRatio_rules_k = enemy.reactionAttackRatio_rules_k;
        reactionAttack1_rules_k = enemy.reactionAttack1_rules_k;
        reactionAttack2_rules_k = enemy.reactionAttack2_rules_k;
        useAIForceRatio_rules_k = enemy.useAIForceRatio_rules_k;
        restrictRatio_rules_k = enemy.restrictRatio_rules_k;
        maxSameAttacksPerOneTime_rules_k = enemy.maxSameAttacksPerOneTime_rules_k;
        maxAttacks1PerOneTime_rules_k = enemy.maxAttacks1PerOneTime_rules_k;
        maxAttacks2PerOneTime_rules_k = enemy.maxAttacks2PerOneTime_rules_k;
        maxBlockAttacksPerOneTime_rules_k = enemy.maxBlockAttacksPerOneTime_rules_k;
        maxReactionAttacksPerOneTime_rules_k = enemy.maxReactionAttacksPerOneTime_rules_k;
        missedHitsRatio_rules_k = enemy.missedHitsRatio_rules_k;
        maxMissedHits_rules_k = enemy.maxMissedHits_rules_k;
        mhBlockRatio_rules_k = enemy.mhBlockRatio_rules_k;
        mhAttackRatio_rules_k = enemy.mhAttackRatio_rules_k;
        mhReactionRatio_rules_k = enemy.mhReactionRatio_rules_k;
        mhUseAIForce_rules_k = enemy.mhUseAIForce_rules_k;
        maxMissedHitsB_rules_k = enemy.maxMissedHitsB_rules_k;
        mhbAttackRatio_rules_k = enemy.mhbAttackRatio_rules_k;
        mhbReactionRatio_rules_k = enemy.mhbReactionRatio_rules_k;
        mhbUseAIForce_rules_k = enemy.mhbUseAIForce_rules_k;
        maxMissedHitsA_rules_k = enemy.maxMissedHitsA_rules_k;


        // A bound left out of this run or the next would fall back to -20 or 20 in copies.
        armour_minLimit = enemy.armour_minLimit;
        shieldArmor_minLimit = enemy.shieldArmor_minLimit;
        attackPower_minLimit = enemy.attackPower_minLimit;
        speed_minLimit = enemy.speed_minLimit;
        blockRatio_minLimit = enemy.blockRatio_minLimit;
        blockFrequency_minLimit = enemy.blockFrequency_minLimit;
        stayOnBlockMin_minLimit = enemy.stayOnBlockMin_minLimit;
        stayOnBlockMax_minLimit = enemy.stayOnBlockMax_minLimit;
        attackRatio_minLimit = enemy.attackRatio_minLimit;
        attackFrequency_minLimit = enemy.attackFrequency_minLimit;
        attacksIgnoreRestrictRatio_minLimit = enemy.attacksIgnoreRestrictRatio_minLimit;
        attacks1Ratio_minLimit = enemy.attacks1Ratio_minLimit;
        attacks2Ratio_minLimit = enemy.attacks2Ratio_minLimit;
        attacksReservedRatio_minLimit = enemy.attacksReservedRatio_minLimit;
        unbreakableAttacksRatio_minLimit = enemy.unbreakableAttacksRatio_minLimit;
        reactionRatio_minLimit = enemy.reactionRatio_minLimit;
        reactionIgnoreRestrictRatio_minLimit = enemy.reactionIgnoreRestrictRatio_minLimit;
        reactionBlockRatio_minLimit = enemy.reactionBlockRatio_minLimit;
        reactionAttackRatio_minLimit = enemy.reactionAttackRatio_minLimit;
        reactionAttack1_minLimit = enemy.reactionAttack1_minLimit;
        reactionAttack2_minLimit = enemy.reactionAttack2_minLimit;
        useAIForceRatio_minLimit = enemy.useAIForceRatio_minLimit;
        restrictRatio_minLimit = enemy.restrictRatio_minLimit;
        maxSameAttacksPerOneTime_minLimit = enemy.maxSameAttacksPerOneTime_minLimit;
        maxAttacks1PerOneTime_minLimit = enemy.maxAttacks1PerOneTime_minLimit;
        maxAttacks2PerOneTime_minLimit = enemy.maxAttacks2PerOneTime_minLimit;
        maxBlockAttacksPerOneTime_minLimit = enemy.maxBlockAttacksPerOneTime_minLimit;
        maxReactionAttacksPerOneTime_minLimit = enemy.maxReactionAttacksPerOneTime_minLimit;
        missedHitsRatio_minLimit = enemy.missedHitsRatio_minLimit;
        maxMissedHits_minLimit = enemy.maxMissedHits_minLimit;
        mhBlockRatio_minLimit = enemy.mhBlockRatio_minLimit;
        mhAttackRatio_minLimit = enemy.mhAttackRatio_minLimit;
        mhReactionRatio_minLimit = enemy.mhReactionRatio_minLimit;
        mhUseAIForce_minLimit = enemy.mhUseAIForce_minLimit;
        maxMissedHitsB_minLimit = enemy.maxMissedHitsB_minLimit;
        mhbAttackRatio_minLimit = enemy.mhbAttackRatio_minLimit;
        mhbReactionRatio_minLimit = enemy.mhbReactionRatio_minLimit;
        mhbUseAIForce_minLimit = enemy.mhbUseAIForce_minLimit;
        maxMissedHitsA_minLimit = enemy.maxMissedHitsA_minLimit;


        armour_maxLimit = enemy.armour_maxLimit;
        shieldArmor_maxLimit = enemy.shieldArmor_maxLimit;
        attackPower_maxLimit = enemy.attackPower_maxLimit;
        speed_maxLimit = enemy.speed_maxLimit;
        blockRatio_maxLimit = enemy.blockRatio_maxLimit;
        blockFrequency_maxLimit = enemy.blockFrequency_maxLimit;
        stayOnBlockMin_maxLimit = enemy.stayOnBlockMin_maxLimit;
        stayOnBlockMax_maxLimit = enemy.stayOnBlockMax_maxLimit;
        attackRatio_maxLimit = enemy.attackRatio_maxLimit;
        attackFrequency_maxLimit = enemy.attackFrequency_maxLimit;
        attacksIgnoreRestrictRatio_maxLimit = enemy.attacksIgnoreRestrictRatio_maxLimit;
        attacks1Ratio_maxLimit = enemy.attacks1Ratio_maxLimit;
        attacks2Ratio_maxLimit = enemy.attacks2Ratio_maxLimit;
        attacksReservedRatio_maxLimit = enemy.attacksReservedRatio_maxLimit;
        unbreakableAttacksRatio_maxLimit = enemy.unbreakableAttacksRatio_maxLimit;
        reactionRatio_maxLimit = enemy.reactionRatio_maxLimit;
        reactionIgnoreRestrictRatio_maxLimit = enemy.reactionIgnoreRestrictRatio_maxLimit;
        reactionBlockRatio_maxLimit = enemy.reactionBlockRatio_maxLimit;
        reactionAttackRatio_maxLimit = enemy.reactionAttackRatio_maxLimit;
        reactionAttack1_maxLimit = enemy.reactionAttack1_maxLimit;
        reactionAttack2_maxLimit = enemy.reactionAttack2_maxLimit;
        useAIForceRatio_maxLimit = enemy.useAIForceRatio_maxLimit;
        restrictRatio_maxLimit = enemy.restrictRatio_maxLimit;
        maxSameAttacksPerOneTime_maxLimit = enemy.maxSameAttacksPerOneTime_maxLimit;
        maxAttacks1PerOneTime_maxLimit = enemy.maxAttacks1PerOneTime_maxLimit;
        maxAttacks2PerOneTime_maxLimit = enemy.maxAttacks2PerOneTime_maxLimit;
        maxBlockAttacksPerOneTime_maxLimit = enemy.maxBlockAttacksPerOneTime_maxLimit;
        maxReactionAttacksPerOneTime_maxLimit = enemy.maxReactionAttacksPerOneTime_maxLimit;
        missedHitsRatio_maxLimit = enemy.missedHitsRatio_maxLimit;
        maxMissedHits_maxLimit = enemy.maxMissedHits_maxLimit;
        mhBlockRatio_maxLimit = enemy.mhBlockRatio_maxLimit;
        mhAttackRatio_maxLimit = enemy.mhAttackRatio_maxLimit;
        mhReactionRatio_maxLimit = enemy.mhReactionRatio_maxLimit;
        mhUseAIForce_maxLimit = enemy.mhUseAIForce_maxLimit;
        maxMissedHitsB_maxLimit = enemy.maxMissedHitsB_maxLimit;
        mhbAttackRatio_maxLimit = enemy.mhbAttackRatio_maxLimit;
        mhbReactionRatio_maxLimit = enemy.mhbReactionRatio_maxLimit;
        mhbUseAIForce_maxLimit = enemy.mhbUseAIForce_maxLimit;
        maxMissedHitsA_maxLimit = enemy.maxMissedHitsA_maxLimit;


        // Both offset groups are copied last among the stat groups. A field left out would read 0
        // in the copy.
        armour_localOffset = enemy.armour_localOffset;
        shieldArmor_localOffset = enemy.shieldArmor_localOffset;
        attackPower_localOffset = enemy.attackPower_localOffset;
        speed_localOffset = enemy.speed_localOffset;
        blockRatio_localOffset = enemy.blockRatio_localOffset;
        blockFrequency_localOffset = enemy.blockFrequency_localOffset;
        stayOnBlockMin_localOffset = enemy.stayOnBlockMin_localOffset;
        stayOnBlockMax_localOffset = enemy.stayOnBlockMax_localOffset;
        attackRatio_localOffset = enemy.attackRatio_localOffset;
        attackFrequency_localOffset = enemy.attackFrequency_localOffset;
        attacksIgnoreRestrictRatio_localOffset = enemy.attacksIgnoreRestrictRatio_localOffset;
        attacks1Ratio_localOffset = enemy.attacks1Ratio_localOffset;
        attacks2Ratio_localOffset = enemy.attacks2Ratio_localOffset;
        attacksReservedRatio_localOffset = enemy.attacksReservedRatio_localOffset;
        unbreakableAttacksRatio_localOffset = enemy.unbreakableAttacksRatio_localOffset;
        reactionRatio_localOffset = enemy.reactionRatio_localOffset;
        reactionIgnoreRestrictRatio_localOffset = enemy.reactionIgnoreRestrictRatio_localOffset;
        reactionBlockRatio_localOffset = enemy.reactionBlockRatio_localOffset;
        reactionAttackRatio_localOffset = enemy.reactionAttackRatio_localOffset;
        reactionAttack1_localOffset = enemy.reactionAttack1_localOffset;
        reactionAttack2_localOffset = enemy.reactionAttack2_localOffset;
        useAIForceRatio_localOffset = enemy.useAIForceRatio_localOffset;
        restrictRatio_localOffset = enemy.restrictRatio_localOffset;
        maxSameAttacksPerOneTime_localOffset = enemy.maxSameAttacksPerOneTime_localOffset;
        maxAttacks1PerOneTime_localOffset = enemy.maxAttacks1PerOneTime_localOffset;
        maxAttacks2PerOneTime_localOffset = enemy.maxAttacks2PerOneTime_localOffset;
        maxBlockAttacksPerOneTime_localOffset = enemy.maxBlockAttacksPerOneTime_localOffset;
        maxReactionAttacksPerOneTime_localOffset = enemy.maxReactionAttacksPerOneTime_localOffset;
        missedHitsRatio_localOffset = enemy.missedHitsRatio_localOffset;
        maxMissedHits_localOffset = enemy.maxMissedHits_localOffset;
        mhBlockRatio_localOffset = enemy.mhBlockRatio_localOffset;
        mhAttackRatio_localOffset = enemy.mhAttackRatio_localOffset;
        mhReactionRatio_localOffset = enemy.mhReactionRatio_localOffset;
        mhUseAIForce_localOffset = enemy.mhUseAIForce_localOffset;
        maxMissedHitsB_localOffset = enemy.maxMissedHitsB_localOffset;
        mhbAttackRatio_localOffset = enemy.mhbAttackRatio_localOffset;
        mhbReactionRatio_localOffset = enemy.mhbReactionRatio_localOffset;
        mhbUseAIForce_localOffset = enemy.mhbUseAIForce_localOffset;
        maxMissedHitsA_localOffset = enemy.maxMissedHitsA_localOffset;


        armour_rule7_localOffset = enemy.armour_rule7_localOffset;
        shieldArmor_rule7_localOffset = enemy.shieldArmor_rule7_localOffset;
        attackPower_rule7_localOffset = enemy.attackPower_rule7_localOffset;
        speed_rule7_localOffset = enemy.speed_rule7_localOffset;
        blockRatio_rule7_localOffset = enemy.blockRatio_rule7_localOffset;
        blockFrequency_rule7_localOffset = enemy.blockFrequency_rule7_localOffset;
        stayOnBlockMin_rule7_localOffset = enemy.stayOnBlockMin_rule7_localOffset;
        stayOnBlockMax_rule7_localOffset = enemy.stayOnBlockMax_rule7_localOffset;
        attackRatio_rule7_localOffset = enemy.attackRatio_rule7_localOffset;
        attackFrequency_rule7_localOffset = enemy.attackFrequency_rule7_localOffset;
        attacksIgnoreRestrictRatio_rule7_localOffset = enemy.attacksIgnoreRestrictRatio_rule7_localOffset;
        attacks1Ratio_rule7_localOffset = enemy.attacks1Ratio_rule7_localOffset;
        attacks2Ratio_rule7_localOffset = enemy.attacks2Ratio_rule7_localOffset;
        attacksReservedRatio_rule7_localOffset = enemy.attacksReservedRatio_rule7_localOffset;
        unbreakableAttacksRatio_rule7_localOffset = enemy.unbreakableAttacksRatio_rule7_localOffset;
        reactionRatio_rule7_localOffset = enemy.reactionRatio_rule7_localOffset;
        reactionIgnoreRestrictRatio_rule7_localOffset = enemy.reactionIgnoreRestrictRatio_rule7_localOffset;
        reactionBlockRatio_rule7_localOffset = enemy.reactionBlockRatio_rule7_localOffset;
        reactionAttackRatio_rule7_localOffset = enemy.reactionAttackRatio_rule7_localOffset;
        reactionAttack1_rule7_localOffset = enemy.reactionAttack1_rule7_localOffset;
        reactionAttack2_rule7_localOffset = enemy.reactionAttack2_rule7_localOffset;
        useAIForceRatio_rule7_localOffset = enemy.useAIForceRatio_rule7_localOffset;
        restrictRatio_rule7_localOffset = enemy.restrictRatio_rule7_localOffset;
        maxSameAttacksPerOneTime_rule7_localOffset = enemy.maxSameAttacksPerOneTime_rule7_localOffset;
        maxAttacks1PerOneTime_rule7_localOffset = enemy.maxAttacks1PerOneTime_rule7_localOffset;
        maxAttacks2PerOneTime_rule7_localOffset = enemy.maxAttacks2PerOneTime_rule7_localOffset;
        maxBlockAttacksPerOneTime_rule7_localOffset = enemy.maxBlockAttacksPerOneTime_rule7_localOffset;
        maxReactionAttacksPerOneTime_rule7_localOffset = enemy.maxReactionAttacksPerOneTime_rule7_localOffset;
        missedHitsRatio_rule7_localOffset = enemy.missedHitsRatio_rule7_localOffset;
        maxMissedHits_rule7_localOffset = enemy.maxMissedHits_rule7_localOffset;
        mhBlockRatio_rule7_localOffset = enemy.mhBlockRatio_rule7_localOffset;
        mhAttackRatio_rule7_localOffset = enemy.mhAttackRatio_rule7_localOffset;
        mhReactionRatio_rule7_localOffset = enemy.mhReactionRatio_rule7_localOffset;
        mhUseAIForce_rule7_localOffset = enemy.mhUseAIForce_rule7_localOffset;
        maxMissedHitsB_rule7_localOffset = enemy.maxMissedHitsB_rule7_localOffset;
        mhbAttackRatio_rule7_localOffset = enemy.mhbAttackRatio_rule7_localOffset;
        mhbReactionRatio_rule7_localOffset = enemy.mhbReactionRatio_rule7_localOffset;
        mhbUseAIForce_rule7_localOffset = enemy.mhbUseAIForce_rule7_localOffset;
        maxMissedHitsA_rule7_localOffset = enemy.maxMissedHitsA_rule7_localOffset;


        // Each array is rebuilt with the source's length and filled index by index. When the
        // source array is null, the copy's field stays null, because this() never assigns it.
        if( enemy.setFrequency != null )
         {
            // A zero-length source produces a new zero-length array rather than null, so a copy
            // keeps null and empty apart just as the source does.
            setFrequency = new int[enemy.setFrequency.Length];
            for( int i = 0; i < enemy.setFrequency.Length; i++ )
             {
                setFrequency[i] = enemy.setFrequency[i];
            }
        }
        if( enemy.animSet != null )
         {
            animSet = new string[enemy.animSet.Length];
            for( int i = 0; i < enemy.animSet.Length; i++ )
             {
                // animSet holds strings, so copying each reference gives an independent array
                // whose entries are the same immutable strings.
                animSet[i] = enemy.animSet[i];
            }
        }
        if( enemy.setHave != null )
         {
            setHave = new bool[enemy.setHave.Length];
            for( int i = 0; i < enemy.setHave.Length; i++ )
             {
                setHave[i] = enemy.setHave[i];
            }
        }

        // Replaces the fresh corrInfo made by this() with the source's value, which can be null if
        // the source's field was set to null.
        corrInfo = enemy.corrInfo;

        // The timing fields are copied directly, with no check against the defaults.
        timeAnalyze = enemy.timeAnalyze;
        analyzeTimestep = enemy.analyzeTimestep;
        timeForStatGrow = enemy.timeForStatGrow;
        maxPercentForCorrection = enemy.maxPercentForCorrection;
        correctTimestep = enemy.correctTimestep;
        correctStartDelay = enemy.correctStartDelay;
        analyzeStartDelay = enemy.analyzeStartDelay;
        timeForMoveActualToLimit = enemy.timeForMoveActualToLimit;
        timeStepForMovingActual = enemy.timeStepForMovingActual;
        sourceOffset = enemy.sourceOffset;

        // ruleBF and rule settings are copied one field at a time in the order they are declared.
        ruleBF1_k = enemy.ruleBF1_k;
        ruleBF2_overallTime = enemy.ruleBF2_overallTime;
        ruleBF2_looses = enemy.ruleBF2_looses;
        ruleBF2_useCorrectSource = enemy.ruleBF2_useCorrectSource;
        ruleBF2_correctSourcePercent = enemy.ruleBF2_correctSourcePercent;
        ruleBF2_abs = enemy.ruleBF2_abs;
        ruleBF2_useRule7 = enemy.ruleBF2_useRule7;

        rule1_k = enemy.rule1_k;

        rule2_k = enemy.rule2_k;
        rule2_compAFreq = enemy.rule2_compAFreq;
        rule2_compAFreqS = enemy.rule2_compAFreqS;
        rule2_compA1R = enemy.rule2_compA1R;
        rule2_compA1RS = enemy.rule2_compA1RS;
        rule2_compA2R = enemy.rule2_compA2R;
        rule2_compA2RS = enemy.rule2_compA2RS;
        rule2_compBAFreq = enemy.rule2_compBAFreq;
        rule2_compBAFreqS = enemy.rule2_compBAFreqS;

        rule7_healthLimit = enemy.rule7_healthLimit;
        rule7_maxPercentCorrectForSource = enemy.rule7_maxPercentCorrectForSource;
        // Takes the source's stored value directly, so a copy keeps it even when it no longer
        // equals timeForMoveActualToLimit. The parameterless constructor, by contrast, derives one
        // from the other.
        rule7_timeForMoveActualToLimit = enemy.rule7_timeForMoveActualToLimit;
        rule7_k = enemy.rule7_k;

        rule7_healthLimit = enemy.rule7_healthLimit;

        // The multiplayer fields come last and overwrite the false, false, 1 and 50 defaults set
        // by this().
        isMultiplayerBot = enemy.isMultiplayerBot;
        isHardcoreMultiplayerBot = enemy.isHardcoreMultiplayerBot;
        asBotInMultiplayerWeight = enemy.asBotInMultiplayerWeight;
        multiplayerBotDifficulty = enemy.multiplayerBotDifficulty;
    }

    /// <summary>
    /// Reports a switch for each helmet name, stored in GlobalDataKeeper.runtime.helmetHeads and
    /// shared by every profile. Profiles wearing helmets with the same name get the same answer,
    /// and changing that entry affects all of them. Reading the property can write: the first read
    /// for an unknown name inserts an entry.
    /// </summary>
    public bool isHeadOn
     {
        get
         {
            // No helmet means false, without touching the shared table.
            if( helmet == null )
                return false;

            // Registers an unseen helmet name as true before reading, so an unknown name counts as
            // showing the head and the lookup below always finds its key. For example, the first
            // read for a helmet named H adds H with true and returns true. If other code later
            // sets H to false, every profile wearing an H helmet then returns false.
            if( !GlobalDataKeeper.runtime.helmetHeads.ContainsKey( helmet.name ) )
             {
                GlobalDataKeeper.runtime.helmetHeads.Add( helmet.name, true );
            }

            return GlobalDataKeeper.runtime.helmetHeads[helmet.name];
        }
    }

    /// <summary>
    /// Combines defence and offence into one integer. armour counts twice and shieldArmor and
    /// attackPower once; the sum is divided by four, multiplied by speed and divided by
    /// GameplayController.runtime.maxSpeed. For example, armour 10, shieldArmor 6 and attackPower
    /// 14 give 40 / 4 = 10, and with speed 3 and maxSpeed 6 the rating is 10 * 3 / 6 = 5.
    /// </summary>
    public int GetRating()
     {
        // The sum armour * 2 + shieldArmor + attackPower is computed in int, and the 4f divisor
        // turns the rest into float arithmetic, so the quarter is not truncated. Mathf.RoundToInt
        // rounds to the nearest integer, and halves go to the even neighbour: 2.5 gives 2 and 3.5
        // gives 4. maxSpeed is read on each call, so the same profile can rate differently if that
        // value changes.
        return Mathf.RoundToInt( ( armour * 2 + shieldArmor + attackPower ) / 4f * speed / GameplayController.runtime.maxSpeed );
    }
}
