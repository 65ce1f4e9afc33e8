/*
 * Holds one enemy's tuning values as public fields that Unity serializes and shows in the
 * Inspector. The class has no methods, so every rule for combining these numbers lives in the code
 * that reads them. A base set of stats comes first. Ten parallel lists under RANDOM & LIMIT follow
 * it, each repeating the same 39 stats in the same order with its own suffix. A MISC block of rule
 * coefficients and flags and three combat-system lists close the class. Unset fields stay zero or
 * false, and the lists start empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// System.Serializable below lets Unity save the public fields when an instance is held as a field
/// of a serialized component or asset, which is how these values get edited and stored.
/// </summary>
[CreateAssetMenu(fileName = "Enemy Stats", menuName = "Dorrofen/Enemy Stats", order = 1)]
[System.Serializable]
public class EnemyStats
{
    /// <summary>
    /// Starting health stands alone: unlike armour it has no _random, _randomLimit or other
    /// companion fields in the RANDOM &amp; LIMIT groups.
    /// </summary>
    public int initHealth;

    /// <summary>
    /// First of the 39 stats that have a full set of companions, from armour_random and
    /// armour_randomLimit down to armour_rule7_localOffset, all in the same position in each list.
    /// </summary>
    public int armour;

    /// <summary>
    /// Its companions are spelled attackPower_ (attackPower_random, attackPower_minLimit and so
    /// on), so a search for attackPow_ finds none of them.
    /// </summary>
    public int attackPow;

    public int shieldArmour;

    /// <summary>
    /// One of the four float stats, with blockFrequency, stayOnBlockMin and stayOnBlockMax; its
    /// _random, _randomLimit and _randomActual companions are float too, while its minLimit,
    /// maxLimit and localOffset companions are int.
    /// </summary>
    public float speed;

    /// <summary>
    /// Like initHealth and isTwoHand, has no companions in the RANDOM &amp; LIMIT groups.
    /// </summary>
    public float scale;

    /// <summary>
    /// Defaults to false on a new instance until set in the Inspector.
    /// </summary>
    public bool isTwoHand;

    /// <summary>
    /// The Header only draws a label in the Inspector; these ten floats belong to no stat and have
    /// no _random or limit companions.
    /// </summary>
    [Header("REACTION AND ANALYZE")]
    public float analyzeTime;

    public float timeForStatGrow;

    public float analyzeTimestep;

    public float maxPercentForCorrection;

    public float correctTimestep;

    public float correctStartDelay;

    public float analyzeStartDelay;

    /// <summary>
    /// Separate from rule7_timeForMoveActualToLimit in the RULE 7 block; the two are independent
    /// values and setting one leaves the other as it was.
    /// </summary>
    public float timeForMoveActualToLimit;

    /// <summary>
    /// Read together with timeForMoveActualToLimit by whatever code uses them; nothing here relates
    /// the two values.
    /// </summary>
    public float timeStepForMovingActual;

    /// <summary>
    /// Last of the ten analyze fields; a float like the rest of this block.
    /// </summary>
    public float sourceOffset;

    /// <summary>
    /// Int, and its companions in groups A, B and C (blockRatio_random, blockRatio_randomLimit,
    /// blockRatio_randomActual) are int as well.
    /// </summary>
    [Header("DEFENSE")]
    public int blockRatio;

    /// <summary>
    /// A float, whereas attackFrequency in the ATTACK block is an int, so the two frequencies
    /// cannot hold the same kinds of values.
    /// </summary>
    [Header("BLOCK")]
    public float blockFrequency;
    /// <summary>
    /// No check in this class keeps stayOnBlockMin at or below stayOnBlockMax; both keep whatever
    /// the asset or Inspector stores.
    /// </summary>
    public float stayOnBlockMin;
    public float stayOnBlockMax;

    /// <summary>
    /// Seven int fields follow, each with a full companion set in the RANDOM &amp; LIMIT groups.
    /// </summary>
    [Header("ATTACK")]
    public int attackRatio;
    /// <summary>
    /// Int, unlike blockFrequency; attackFrequency_random, attackFrequency_randomLimit and
    /// attackFrequency_randomActual are int too.
    /// </summary>
    public int attackFrequency;
    public int attacksIgnoreRestrictRatio;
    public int attacks1Ratio;
    public int attacks2Ratio;
    public int attacksReservedRatio;
    public int unbreakableAttacksRatio;
    /// <summary>
    /// Six int fields, all with companions in the RANDOM &amp; LIMIT groups.
    /// </summary>
    [Header("REACTION")]
    public int reactionRatio;

    /// <summary>
    /// Int like its siblings reactionBlockRatio, reactionAttackRatio, reactionAttack1 and
    /// reactionAttack2.
    /// </summary>
    public int reactionIgnoreRestrictRatio;

    public int reactionBlockRatio;
    public int reactionAttackRatio;
    public int reactionAttack1;
    public int reactionAttack2;

    /// <summary>
    /// Seven int fields; the five max...PerOneTime counts and the two ratios each carry companions
    /// in every RANDOM &amp; LIMIT list.
    /// </summary>
    [Header("LIMIT TO ATTACK AND REACTION")]
    public int useAIForceRatio;
    public int restrictRatio;
    public int maxSameAttacksPerOneTime;
    public int maxAttacks1PerOneTime;
    public int maxAttacks2PerOneTime;
    public int maxBlockAttacksPerOneTime;
    public int maxReactionAttacksPerOneTime;

    /// <summary>
    /// Eleven int fields in three families: the plain mh ones, the mhb ones, and the three
    /// maxMissedHits, maxMissedHitsB and maxMissedHitsA counts; all of them have companions in
    /// every RANDOM &amp; LIMIT list.
    /// </summary>
    [Header("MISSED HITS")]
    public int missedHitsRatio;
    public int maxMissedHits;
    public int mhBlockRatio;
    public int mhAttackRatio;
    public int mhReactionRatio;
    public int mhUseAIForce;
    public int maxMissedHitsB;
    public int mhbAttackRatio;
    public int mhbReactionRatio;
    public int mhbUseAIForce;
    public int maxMissedHitsA;

    /// <summary>
    /// Two stacked Header attributes draw two labels above armour_random. The section from here
    /// through group H repeats the same 39 stats in one order, from armour down to maxMissedHitsA,
    /// so a stat's entries line up across lists. Adding a stat means one new field in each of the
    /// ten lists: A, B, C, the _abs and _offset lists in D, E, the _minLimit and _maxLimit lists in
    /// F, G and H.
    /// </summary>
    [Header("RANDOM & LIMIT")]
    [Header("A: RANDOM")]
    public int armour_random;
    public int shieldArmour_random;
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
    /// Group B uses the same types as group A, stat for stat, including the four float entries.
    /// </summary>
    [Header("B: LIMIT")]
    public int armour_randomLimit;
    public int shieldArmour_randomLimit;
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
    /// Group C again mirrors group A's types, with the four float entries in the same positions.
    /// </summary>
    [Header("C: ACTUAL")]
    public int armour_randomActual;
    public int shieldArmour_randomActual;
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
    /// Group D holds 78 bools: the 39 _abs flags, then the 39 _offset flags, which sit under this
    /// same header because no new Header precedes them. All start false.
    /// </summary>
    [Header("D: ABS")]
    public bool armour_abs;
    public bool shieldArmour_abs;
    public bool attackPower_abs;
    public bool speed_abs;
    public bool blockRatio_abs;
    public bool blockFrequency_abs;
    public bool stayOnBlockMin_abs;
    public bool stayOnBlockMax_abs;
    public bool attackRatio_abs;
    public bool attackFrequency_abs;
    public bool attacksIgnoreRestrictRatio_abs;
    public bool attacks1Ratio_abs;
    public bool attacks2Ratio_abs;
    public bool attacksReservedRatio_abs;
    public bool unbreakableAttacksRatio_abs;
    public bool reactionRatio_abs;
    public bool reactionIgnoreRestrictRatio_abs;
    public bool reactionBlockRatio_abs;
    public bool reactionAttackRatio_abs;
    public bool reactionAttack1_abs;
    public bool reactionAttack2_abs;
    public bool useAIForceRatio_abs;
    public bool restrictRatio_abs;
    public bool maxSameAttacksPerOneTime_abs;
    public bool maxAttacks1PerOneTime_abs;
    public bool maxAttacks2PerOneTime_abs;
    public bool maxBlockAttacksPerOneTime_abs;
    public bool maxReactionAttacksPerOneTime_abs;
    public bool missedHitsRatio_abs;
    public bool maxMissedHits_abs;
    public bool mhBlockRatio_abs;
    public bool mhAttackRatio_abs;
    public bool mhReactionRatio_abs;
    public bool mhUseAIForce_abs;
    public bool maxMissedHitsB_abs;
    public bool mhbAttackRatio_abs;
    public bool mhbReactionRatio_abs;
    public bool mhbUseAIForce_abs;
    public bool maxMissedHitsA_abs;
    /// <summary>
    /// These _offset bools are distinct from the int _localOffset fields in group G and the
    /// _rule7_localOffset fields in group H.
    /// </summary>
    public bool armour_offset;
    public bool shieldArmour_offset;
    public bool attackPower_offset;
    public bool speed_offset;
    public bool blockRatio_offset;
    public bool blockFrequency_offset;
    public bool stayOnBlockMin_offset;
    public bool stayOnBlockMax_offset;
    public bool attackRatio_offset;
    public bool attackFrequency_offset;
    public bool attacksIgnoreRestrictRatio_offset;
    public bool attacks1Ratio_offset;
    public bool attacks2Ratio_offset;
    public bool attacksReservedRatio_offset;
    public bool unbreakableAttacksRatio_offset;
    public bool reactionRatio_offset;
    public bool reactionIgnoreRestrictRatio_offset;
    public bool reactionBlockRatio_offset;
    public bool reactionAttackRatio_offset;
    public bool reactionAttack1_offset;
    public bool reactionAttack2_offset;
    public bool useAIForceRatio_offset;
    public bool restrictRatio_offset;
    public bool maxSameAttacksPerOneTime_offset;
    public bool maxAttacks1PerOneTime_offset;
    public bool maxAttacks2PerOneTime_offset;
    public bool maxBlockAttacksPerOneTime_offset;
    public bool maxReactionAttacksPerOneTime_offset;
    public bool missedHitsRatio_offset;
    public bool maxMissedHits_offset;
    public bool mhBlockRatio_offset;
    public bool mhAttackRatio_offset;
    public bool mhReactionRatio_offset;
    public bool mhUseAIForce_offset;
    public bool maxMissedHitsB_offset;
    public bool mhbAttackRatio_offset;
    public bool mhbReactionRatio_offset;
    public bool mhbUseAIForce_offset;
    public bool maxMissedHitsA_offset;

    /// <summary>
    /// Every _rules_k is a float, even for int stats such as armour, so a coefficient can be
    /// fractional while the stat it pairs with is whole.
    /// </summary>
    [Header("E: RULES")]
    public float armour_rules_k;
    public float shieldArmour_rules_k;
    public float attackPower_rules_k;
    public float speed_rules_k;
    public float blockRatio_rules_k;
    public float blockFrequency_rules_k;
    public float stayOnBlockMin_rules_k;
    public float stayOnBlockMax_rules_k;
    public float attackRatio_rules_k;
    public float attackFrequency_rules_k;
    public float attacksIgnoreRestrictRatio_rules_k;
    public float attacks1Ratio_rules_k;
    public float attacks2Ratio_rules_k;
    public float attacksReservedRatio_rules_k;
    public float unbreakableAttacksRatio_rules_k;
    public float reactionRatio_rules_k;
    public float reactionIgnoreRestrictRatio_rules_k;
    public float reactionBlockRatio_rules_k;
    public float reactionAttackRatio_rules_k;
    public float reactionAttack1_rules_k;
    public float reactionAttack2_rules_k;
    public float useAIForceRatio_rules_k;
    public float restrictRatio_rules_k;
    public float maxSameAttacksPerOneTime_rules_k;
    public float maxAttacks1PerOneTime_rules_k;
    public float maxAttacks2PerOneTime_rules_k;
    public float maxBlockAttacksPerOneTime_rules_k;
    public float maxReactionAttacksPerOneTime_rules_k;
    public float missedHitsRatio_rules_k;
    public float maxMissedHits_rules_k;
    public float mhBlockRatio_rules_k;
    public float mhAttackRatio_rules_k;
    public float mhReactionRatio_rules_k;
    public float mhUseAIForce_rules_k;
    public float maxMissedHitsB_rules_k;
    public float mhbAttackRatio_rules_k;
    public float mhbReactionRatio_rules_k;
    public float mhbUseAIForce_rules_k;
    public float maxMissedHitsA_rules_k;

    /// <summary>
    /// Group F is all int, including speed, blockFrequency, stayOnBlockMin and stayOnBlockMax,
    /// whose own values are float, so only whole-number bounds can be stored for those four.
    /// </summary>
    [Header("F: LIMITS")]
    public int armour_minLimit;
    public int shieldArmour_minLimit;
    public int attackPower_minLimit;
    public int speed_minLimit;
    public int blockRatio_minLimit;
    public int blockFrequency_minLimit;
    public int stayOnBlockMin_minLimit;
    public int stayOnBlockMax_minLimit;
    public int attackRatio_minLimit;
    public int attackFrequency_minLimit;
    public int attacksIgnoreRestrictRatio_minLimit;
    public int attacks1Ratio_minLimit;
    public int attacks2Ratio_minLimit;
    public int attacksReservedRatio_minLimit;
    public int unbreakableAttacksRatio_minLimit;
    public int reactionRatio_minLimit;
    public int reactionIgnoreRestrictRatio_minLimit;
    public int reactionBlockRatio_minLimit;
    public int reactionAttackRatio_minLimit;
    public int reactionAttack1_minLimit;
    public int reactionAttack2_minLimit;
    public int useAIForceRatio_minLimit;
    public int restrictRatio_minLimit;
    public int maxSameAttacksPerOneTime_minLimit;
    public int maxAttacks1PerOneTime_minLimit;
    public int maxAttacks2PerOneTime_minLimit;
    public int maxBlockAttacksPerOneTime_minLimit;
    public int maxReactionAttacksPerOneTime_minLimit;
    public int missedHitsRatio_minLimit;
    public int maxMissedHits_minLimit;
    public int mhBlockRatio_minLimit;
    public int mhAttackRatio_minLimit;
    public int mhReactionRatio_minLimit;
    public int mhUseAIForce_minLimit;
    public int maxMissedHitsB_minLimit;
    public int mhbAttackRatio_minLimit;
    public int mhbReactionRatio_minLimit;
    public int mhbUseAIForce_minLimit;
    public int maxMissedHitsA_minLimit;
    /// <summary>
    /// The _maxLimit list follows the _minLimit list under the same header; nothing in this class
    /// keeps each max at or above its matching min.
    /// </summary>
    public int armour_maxLimit;
    public int shieldArmour_maxLimit;
    public int attackPower_maxLimit;
    public int speed_maxLimit;
    public int blockRatio_maxLimit;
    public int blockFrequency_maxLimit;
    public int stayOnBlockMin_maxLimit;
    public int stayOnBlockMax_maxLimit;
    public int attackRatio_maxLimit;
    public int attackFrequency_maxLimit;
    public int attacksIgnoreRestrictRatio_maxLimit;
    public int attacks1Ratio_maxLimit;
    public int attacks2Ratio_maxLimit;
    public int attacksReservedRatio_maxLimit;
    public int unbreakableAttacksRatio_maxLimit;
    public int reactionRatio_maxLimit;
    public int reactionIgnoreRestrictRatio_maxLimit;
    public int reactionBlockRatio_maxLimit;
    public int reactionAttackRatio_maxLimit;
    public int reactionAttack1_maxLimit;
    public int reactionAttack2_maxLimit;
    public int useAIForceRatio_maxLimit;
    public int restrictRatio_maxLimit;
    public int maxSameAttacksPerOneTime_maxLimit;
    public int maxAttacks1PerOneTime_maxLimit;
    public int maxAttacks2PerOneTime_maxLimit;
    public int maxBlockAttacksPerOneTime_maxLimit;
    public int maxReactionAttacksPerOneTime_maxLimit;
    public int missedHitsRatio_maxLimit;
    public int maxMissedHits_maxLimit;
    public int mhBlockRatio_maxLimit;
    public int mhAttackRatio_maxLimit;
    public int mhReactionRatio_maxLimit;
    public int mhUseAIForce_maxLimit;
    public int maxMissedHitsB_maxLimit;
    public int mhbAttackRatio_maxLimit;
    public int mhbReactionRatio_maxLimit;
    public int mhbUseAIForce_maxLimit;
    public int maxMissedHitsA_maxLimit;

    /// <summary>
    /// Group G is all int, including the four stats whose own values are float.
    /// </summary>
    [Header("G: LOCAL OFFSET")]
    public int armour_localOffset;
    public int shieldArmour_localOffset;
    public int attackPower_localOffset;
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
    /// Group H repeats the 39 stats again with the _rule7_localOffset suffix, all int; it shares
    /// the rule7 prefix with the four fields under RULE 7 below.
    /// </summary>
    [Header("H: RULE 7 OFFSET")]
    public int armour_rule7_localOffset;
    public int shieldArmour_rule7_localOffset;
    public int attackPower_rule7_localOffset;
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
	/// Fields from here to the end use tab indentation; that has no effect on serialization. The
	/// ruleBF2_ prefix groups six fields under one name.
	/// </summary>
	[Header("MISC")]
	public float ruleBF1_k;
	public float ruleBF2_overallTime;
	/// <summary>
	/// An int count inside the otherwise float and bool ruleBF2 group.
	/// </summary>
	public int ruleBF2_looses;
	/// <summary>
	/// A bool paired with the float ruleBF2_correctSourcePercent below; both are stored whether or
	/// not the flag is set.
	/// </summary>
	public bool ruleBF2_useCorrectSource;
	public float ruleBF2_correctSourcePercent;
	/// <summary>
	/// Unlike the per-stat _abs flags in group D, this flag belongs to the ruleBF2 fields alone.
	/// </summary>
	public bool ruleBF2_abs;
	public bool ruleBF2_useRule7;

	/// <summary>
	/// A single float coefficient with no flags beside it, unlike rule2_k.
	/// </summary>
	public float rule1_k;

	/// <summary>
	/// The eight bools below come in pairs, each comp flag followed by a partner with an extra S
	/// suffix; all start false.
	/// </summary>
	public float rule2_k;
	public bool rule2_compAFreq;
	public bool rule2_compAFreqS;
	public bool rule2_compA1R;
	public bool rule2_compA1RS;
	public bool rule2_compA2R;
	public bool rule2_compA2RS;
	/// <summary>
	/// The last pair, for BAFreq, follows the same plain-then-S pattern as the three pairs above
	/// it.
	/// </summary>
	public bool rule2_compBAFreq;
	public bool rule2_compBAFreqS;

	/// <summary>
	/// Four floats. rule7_timeForMoveActualToLimit here is separate from the
	/// timeForMoveActualToLimit field in the analyze block.
	/// </summary>
	[Header("RULE 7")]
	public float rule7_healthLimit;
	public float rule7_maxPercentCorrectForSource;
	public float rule7_timeForMoveActualToLimit;
	public float rule7_k;

	/// <summary>
	/// Each list is created by a field initializer, so a new instance holds an empty list rather
	/// than null.
	/// </summary>
	[Header("TO COMBAT SYSTEM")]
	public List<string> animSets = new List<string>();

	/// <summary>
	/// A separate list from animSets and freq; nothing in this class keeps their lengths equal, so
	/// matching entries by index relies on them being filled to the same size.
	/// </summary>
	public List<bool> have = new List<bool>();
	public List<int> freq = new List<int>();
}
