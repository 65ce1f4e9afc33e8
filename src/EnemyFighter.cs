/*
 * Drives the computer-controlled fighter from a working copy of its enemy data. InitStats fills
 * enemyStats field by field from the character's BaseEnemy, and ResetStats repeats that copy and
 * then calls Reinit, which throws away any edits. CountParams, ModeTag and GetSets override
 * Fighter: an enemy character takes armour, shield armour and attack from enemyStats and picks its
 * attacks only from the animation sets it has for its weapon mode, while a non-enemy character
 * keeps the base counting. StartFight and StopFight run the base logic first, then switch the
 * GamePlayAI on or off if that AI drives this fighter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The computer-controlled side. Its fighting values come from enemyStats, a working copy of the
/// loaded BaseEnemy that the AI reads and the tuning panel edits (and saves back with
/// FightTestTuning.SaveCurrentEnemy, which maps the same fields the other way).
/// </summary>
public class EnemyFighter : Fighter
{
    /// <summary>
    /// The AI that may drive this fighter. StartFight and StopFight read ai.fighter, so this must
    /// be assigned before either runs, or they throw a NullReferenceException. The AI's mode is
    /// changed only when its fighter is this object.
    /// </summary>
    public GamePlayAI ai;
    /// <summary>
    /// Created once with the object and never replaced. InitStats only overwrites its fields, so
    /// any field that InitStats does not copy keeps its EnemyStats default or the value left by an
    /// earlier enemy.
    /// </summary>
    public EnemyStats enemyStats = new EnemyStats();

    /// <summary>
    /// Copies the character's BaseEnemy into enemyStats. A few names differ between the two
    /// (attackPower/attackPow, shieldArmor/shieldArmour, isTwoHanded/isTwoHand, timeAnalyze/
    /// analyzeTime, animSet/animSets, setHave/have, setFrequency/freq).
    /// </summary>
    public override void InitStats()
    {
        // The enemy record comes from the character; it is read here and never written back.
        BaseEnemy enemy = character.enemy;
        // With no enemy record, enemyStats stays as it was: defaults on the first call, the
        // previous enemy's values after that. CountParams and GetSets then work from those values.
        if (enemy == null)
            return;

        // The base values come first. This block is not the 39-parameter list repeated below: it
        // also holds the health, timing, scale, hand mode and source offset values, and it names
        // attack power attackPow.
        enemyStats.initHealth = enemy.initHealth;
        enemyStats.armour = enemy.armour;
        enemyStats.attackFrequency = enemy.attackFrequency;
        // Here BaseEnemy.attackPower becomes enemyStats.attackPow. In every suffixed block below,
        // the name stays attackPower_* on both sides, so only this base field is renamed.
        enemyStats.attackPow = enemy.attackPower;
        // BaseEnemy spells it shieldArmor and EnemyStats spells it shieldArmour. That rename
        // repeats in every suffixed block below, while every other parameter keeps the same name
        // on both sides.
        enemyStats.shieldArmour = enemy.shieldArmor;
        enemyStats.speed = enemy.speed;
        enemyStats.scale = enemy.scale;
        // This flag feeds ModeTag: true gives mode 2, false gives mode 1. GetSets then offers only
        // animation sets of that modeTag as attacks.
        enemyStats.isTwoHand = enemy.isTwoHanded;
        // The only timing field that is renamed (timeAnalyze to analyzeTime). The other analyze
        // and correct timings copy under their own names.
        enemyStats.analyzeTime = enemy.timeAnalyze;
        enemyStats.analyzeTimestep = enemy.analyzeTimestep;
        enemyStats.maxPercentForCorrection = enemy.maxPercentForCorrection;
        enemyStats.timeForStatGrow = enemy.timeForStatGrow;
        enemyStats.correctTimestep = enemy.correctTimestep;
        enemyStats.correctStartDelay = enemy.correctStartDelay;
        enemyStats.analyzeStartDelay = enemy.analyzeStartDelay;
        enemyStats.timeForMoveActualToLimit = enemy.timeForMoveActualToLimit;
        enemyStats.timeStepForMovingActual = enemy.timeStepForMovingActual;
        enemyStats.sourceOffset = enemy.sourceOffset;
        // A null array becomes an empty list, so GetSets finds no owned attacks rather than
        // failing. new List<string>(array) copies the entries, so editing enemyStats.animSets in
        // the tuning panel leaves enemy.animSet unchanged until it is saved back.
        enemyStats.animSets = enemy.animSet != null ? new List<string>(enemy.animSet) : new List<string>();
        // Parallel to animSets: have[i] marks whether set i is owned. GetSets reads have[i] for
        // every i below animSets.Count, so this list must be at least as long as animSets.
        enemyStats.have = enemy.setHave != null ? new List<bool>(enemy.setHave) : new List<bool>();
        // Frequencies are copied like the other two lists, parallel to animSets by index. GetSets
        // does not read them; only the AI and tuning panel side may use them.
        enemyStats.freq = enemy.setFrequency != null ? new List<int>(enemy.setFrequency) : new List<int>();
        // The 39 base AI parameters start here, from blockRatio to maxMissedHitsA. Every suffixed
        // block below repeats these 39 names in the same order.
        enemyStats.blockRatio = enemy.blockRatio;
        enemyStats.blockFrequency = enemy.blockFrequency;
        enemyStats.stayOnBlockMin = enemy.stayOnBlockMin;
        enemyStats.stayOnBlockMax = enemy.stayOnBlockMax;
        enemyStats.attackRatio = enemy.attackRatio;
        enemyStats.attacksIgnoreRestrictRatio = enemy.attacksIgnoreRestrictRatio;
        enemyStats.attacksReservedRatio = enemy.attacksReservedRatio;
        enemyStats.attacks1Ratio = enemy.attacks1Ratio;
        enemyStats.attacks2Ratio = enemy.attacks2Ratio;
        enemyStats.unbreakableAttacksRatio = enemy.unbreakableAttacksRatio;
        enemyStats.reactionRatio = enemy.reactionRatio;
        enemyStats.reactionIgnoreRestrictRatio = enemy.reactionIgnoreRestrictRatio;
        enemyStats.reactionBlockRatio = enemy.reactionBlockRatio;
        enemyStats.reactionAttackRatio = enemy.reactionAttackRatio;
        enemyStats.reactionAttack1 = enemy.reactionAttack1;
        enemyStats.reactionAttack2 = enemy.reactionAttack2;
        // Copied as is, like its neighbours. No clamping or range check is done anywhere in
        // InitStats, so out-of-range values pass straight to the AI.
        enemyStats.useAIForceRatio = enemy.useAIForceRatio;
        enemyStats.restrictRatio = enemy.restrictRatio;
        enemyStats.maxSameAttacksPerOneTime = enemy.maxSameAttacksPerOneTime;
        enemyStats.maxAttacks1PerOneTime = enemy.maxAttacks1PerOneTime;
        enemyStats.maxAttacks2PerOneTime = enemy.maxAttacks2PerOneTime;
        enemyStats.maxBlockAttacksPerOneTime = enemy.maxBlockAttacksPerOneTime;
        enemyStats.maxReactionAttacksPerOneTime = enemy.maxReactionAttacksPerOneTime;
        // The missed-hit group: base (mh*), B (mhb*) and A (maxMissedHitsA) variants. They are
        // copied here and in each suffixed block under unchanged names.
        enemyStats.missedHitsRatio = enemy.missedHitsRatio;
        enemyStats.maxMissedHits = enemy.maxMissedHits;
        enemyStats.mhBlockRatio = enemy.mhBlockRatio;
        enemyStats.mhAttackRatio = enemy.mhAttackRatio;
        enemyStats.mhReactionRatio = enemy.mhReactionRatio;
        enemyStats.mhUseAIForce = enemy.mhUseAIForce;
        enemyStats.maxMissedHitsB = enemy.maxMissedHitsB;
        enemyStats.mhbAttackRatio = enemy.mhbAttackRatio;
        enemyStats.mhbReactionRatio = enemy.mhbReactionRatio;
        enemyStats.mhbUseAIForce = enemy.mhbUseAIForce;
        enemyStats.maxMissedHitsA = enemy.maxMissedHitsA;
        // The _random block is the first of ten suffixed blocks (_random, _randomLimit,
        // _randomActual, _abs, _offset, _rules_k, _minLimit, _maxLimit, _localOffset,
        // _rule7_localOffset). Each is 39 lines long and covers the parameters listed from
        // blockRatio onward, plus armour, shieldArmour, attackPower and speed. A new parameter
        // therefore needs one line in each block.
        enemyStats.armour_random = enemy.armour_random;
        enemyStats.shieldArmour_random = enemy.shieldArmor_random;
        enemyStats.attackPower_random = enemy.attackPower_random;
        enemyStats.speed_random = enemy.speed_random;
        enemyStats.blockRatio_random = enemy.blockRatio_random;
        enemyStats.blockFrequency_random = enemy.blockFrequency_random;
        enemyStats.stayOnBlockMin_random = enemy.stayOnBlockMin_random;
        enemyStats.stayOnBlockMax_random = enemy.stayOnBlockMax_random;
        enemyStats.attackRatio_random = enemy.attackRatio_random;
        enemyStats.attackFrequency_random = enemy.attackFrequency_random;
        enemyStats.attacksIgnoreRestrictRatio_random = enemy.attacksIgnoreRestrictRatio_random;
        enemyStats.attacksReservedRatio_random = enemy.attacksReservedRatio_random;
        enemyStats.attacks1Ratio_random = enemy.attacks1Ratio_random;
        enemyStats.attacks2Ratio_random = enemy.attacks2Ratio_random;
        enemyStats.unbreakableAttacksRatio_random = enemy.unbreakableAttacksRatio_random;
        enemyStats.reactionRatio_random = enemy.reactionRatio_random;
        enemyStats.reactionIgnoreRestrictRatio_random = enemy.reactionIgnoreRestrictRatio_random;
        enemyStats.reactionBlockRatio_random = enemy.reactionBlockRatio_random;
        enemyStats.reactionAttackRatio_random = enemy.reactionAttackRatio_random;
        enemyStats.reactionAttack1_random = enemy.reactionAttack1_random;
        enemyStats.reactionAttack2_random = enemy.reactionAttack2_random;
        enemyStats.useAIForceRatio_random = enemy.useAIForceRatio_random;
        enemyStats.restrictRatio_random = enemy.restrictRatio_random;
        enemyStats.maxSameAttacksPerOneTime_random = enemy.maxSameAttacksPerOneTime_random;
        enemyStats.maxAttacks1PerOneTime_random = enemy.maxAttacks1PerOneTime_random;
        enemyStats.maxAttacks2PerOneTime_random = enemy.maxAttacks2PerOneTime_random;
        enemyStats.maxBlockAttacksPerOneTime_random = enemy.maxBlockAttacksPerOneTime_random;
        enemyStats.maxReactionAttacksPerOneTime_random = enemy.maxReactionAttacksPerOneTime_random;
        enemyStats.missedHitsRatio_random = enemy.missedHitsRatio_random;
        enemyStats.maxMissedHits_random = enemy.maxMissedHits_random;
        enemyStats.mhBlockRatio_random = enemy.mhBlockRatio_random;
        enemyStats.mhAttackRatio_random = enemy.mhAttackRatio_random;
        enemyStats.mhReactionRatio_random = enemy.mhReactionRatio_random;
        enemyStats.mhUseAIForce_random = enemy.mhUseAIForce_random;
        enemyStats.maxMissedHitsB_random = enemy.maxMissedHitsB_random;
        enemyStats.mhbAttackRatio_random = enemy.mhbAttackRatio_random;
        enemyStats.mhbReactionRatio_random = enemy.mhbReactionRatio_random;
        enemyStats.mhbUseAIForce_random = enemy.mhbUseAIForce_random;
        enemyStats.maxMissedHitsA_random = enemy.maxMissedHitsA_random;
        // The per-parameter _randomLimit values, copied in the same order as the _random block
        // above.
        enemyStats.armour_randomLimit = enemy.armour_randomLimit;
        enemyStats.shieldArmour_randomLimit = enemy.shieldArmor_randomLimit;
        enemyStats.attackPower_randomLimit = enemy.attackPower_randomLimit;
        enemyStats.speed_randomLimit = enemy.speed_randomLimit;
        enemyStats.blockRatio_randomLimit = enemy.blockRatio_randomLimit;
        enemyStats.blockFrequency_randomLimit = enemy.blockFrequency_randomLimit;
        enemyStats.stayOnBlockMin_randomLimit = enemy.stayOnBlockMin_randomLimit;
        enemyStats.stayOnBlockMax_randomLimit = enemy.stayOnBlockMax_randomLimit;
        enemyStats.attackRatio_randomLimit = enemy.attackRatio_randomLimit;
        enemyStats.attackFrequency_randomLimit = enemy.attackFrequency_randomLimit;
        enemyStats.attacksIgnoreRestrictRatio_randomLimit = enemy.attacksIgnoreRestrictRatio_randomLimit;
        enemyStats.attacksReservedRatio_randomLimit = enemy.attacksReservedRatio_randomLimit;
        enemyStats.attacks1Ratio_randomLimit = enemy.attacks1Ratio_randomLimit;
        enemyStats.attacks2Ratio_randomLimit = enemy.attacks2Ratio_randomLimit;
        enemyStats.unbreakableAttacksRatio_randomLimit = enemy.unbreakableAttacksRatio_randomLimit;
        enemyStats.reactionRatio_randomLimit = enemy.reactionRatio_randomLimit;
        enemyStats.reactionIgnoreRestrictRatio_randomLimit = enemy.reactionIgnoreRestrictRatio_randomLimit;
        enemyStats.reactionBlockRatio_randomLimit = enemy.reactionBlockRatio_randomLimit;
        enemyStats.reactionAttackRatio_randomLimit = enemy.reactionAttackRatio_randomLimit;
        enemyStats.reactionAttack1_randomLimit = enemy.reactionAttack1_randomLimit;
        enemyStats.reactionAttack2_randomLimit = enemy.reactionAttack2_randomLimit;
        enemyStats.useAIForceRatio_randomLimit = enemy.useAIForceRatio_randomLimit;
        enemyStats.restrictRatio_randomLimit = enemy.restrictRatio_randomLimit;
        enemyStats.maxSameAttacksPerOneTime_randomLimit = enemy.maxSameAttacksPerOneTime_randomLimit;
        enemyStats.maxAttacks1PerOneTime_randomLimit = enemy.maxAttacks1PerOneTime_randomLimit;
        enemyStats.maxAttacks2PerOneTime_randomLimit = enemy.maxAttacks2PerOneTime_randomLimit;
        enemyStats.maxBlockAttacksPerOneTime_randomLimit = enemy.maxBlockAttacksPerOneTime_randomLimit;
        enemyStats.maxReactionAttacksPerOneTime_randomLimit = enemy.maxReactionAttacksPerOneTime_randomLimit;
        enemyStats.missedHitsRatio_randomLimit = enemy.missedHitsRatio_randomLimit;
        enemyStats.maxMissedHits_randomLimit = enemy.maxMissedHits_randomLimit;
        enemyStats.mhBlockRatio_randomLimit = enemy.mhBlockRatio_randomLimit;
        enemyStats.mhAttackRatio_randomLimit = enemy.mhAttackRatio_randomLimit;
        enemyStats.mhReactionRatio_randomLimit = enemy.mhReactionRatio_randomLimit;
        enemyStats.mhUseAIForce_randomLimit = enemy.mhUseAIForce_randomLimit;
        enemyStats.maxMissedHitsB_randomLimit = enemy.maxMissedHitsB_randomLimit;
        enemyStats.mhbAttackRatio_randomLimit = enemy.mhbAttackRatio_randomLimit;
        enemyStats.mhbReactionRatio_randomLimit = enemy.mhbReactionRatio_randomLimit;
        enemyStats.mhbUseAIForce_randomLimit = enemy.mhbUseAIForce_randomLimit;
        enemyStats.maxMissedHitsA_randomLimit = enemy.maxMissedHitsA_randomLimit;
        // The _randomActual values are copied from the loaded enemy too. A fight started after
        // InitStats begins with the stored values, not with zeroes.
        enemyStats.armour_randomActual = enemy.armour_randomActual;
        enemyStats.shieldArmour_randomActual = enemy.shieldArmor_randomActual;
        enemyStats.attackPower_randomActual = enemy.attackPower_randomActual;
        enemyStats.speed_randomActual = enemy.speed_randomActual;
        enemyStats.blockRatio_randomActual = enemy.blockRatio_randomActual;
        enemyStats.blockFrequency_randomActual = enemy.blockFrequency_randomActual;
        enemyStats.stayOnBlockMin_randomActual = enemy.stayOnBlockMin_randomActual;
        enemyStats.stayOnBlockMax_randomActual = enemy.stayOnBlockMax_randomActual;
        enemyStats.attackRatio_randomActual = enemy.attackRatio_randomActual;
        enemyStats.attackFrequency_randomActual = enemy.attackFrequency_randomActual;
        enemyStats.attacksIgnoreRestrictRatio_randomActual = enemy.attacksIgnoreRestrictRatio_randomActual;
        enemyStats.attacksReservedRatio_randomActual = enemy.attacksReservedRatio_randomActual;
        enemyStats.attacks1Ratio_randomActual = enemy.attacks1Ratio_randomActual;
        enemyStats.attacks2Ratio_randomActual = enemy.attacks2Ratio_randomActual;
        enemyStats.unbreakableAttacksRatio_randomActual = enemy.unbreakableAttacksRatio_randomActual;
        enemyStats.reactionRatio_randomActual = enemy.reactionRatio_randomActual;
        enemyStats.reactionIgnoreRestrictRatio_randomActual = enemy.reactionIgnoreRestrictRatio_randomActual;
        enemyStats.reactionBlockRatio_randomActual = enemy.reactionBlockRatio_randomActual;
        enemyStats.reactionAttackRatio_randomActual = enemy.reactionAttackRatio_randomActual;
        enemyStats.reactionAttack1_randomActual = enemy.reactionAttack1_randomActual;
        enemyStats.reactionAttack2_randomActual = enemy.reactionAttack2_randomActual;
        enemyStats.useAIForceRatio_randomActual = enemy.useAIForceRatio_randomActual;
        enemyStats.restrictRatio_randomActual = enemy.restrictRatio_randomActual;
        enemyStats.maxSameAttacksPerOneTime_randomActual = enemy.maxSameAttacksPerOneTime_randomActual;
        enemyStats.maxAttacks1PerOneTime_randomActual = enemy.maxAttacks1PerOneTime_randomActual;
        enemyStats.maxAttacks2PerOneTime_randomActual = enemy.maxAttacks2PerOneTime_randomActual;
        enemyStats.maxBlockAttacksPerOneTime_randomActual = enemy.maxBlockAttacksPerOneTime_randomActual;
        enemyStats.maxReactionAttacksPerOneTime_randomActual = enemy.maxReactionAttacksPerOneTime_randomActual;
        enemyStats.missedHitsRatio_randomActual = enemy.missedHitsRatio_randomActual;
        enemyStats.maxMissedHits_randomActual = enemy.maxMissedHits_randomActual;
        enemyStats.mhBlockRatio_randomActual = enemy.mhBlockRatio_randomActual;
        enemyStats.mhAttackRatio_randomActual = enemy.mhAttackRatio_randomActual;
        enemyStats.mhReactionRatio_randomActual = enemy.mhReactionRatio_randomActual;
        enemyStats.mhUseAIForce_randomActual = enemy.mhUseAIForce_randomActual;
        enemyStats.maxMissedHitsB_randomActual = enemy.maxMissedHitsB_randomActual;
        enemyStats.mhbAttackRatio_randomActual = enemy.mhbAttackRatio_randomActual;
        enemyStats.mhbReactionRatio_randomActual = enemy.mhbReactionRatio_randomActual;
        enemyStats.mhbUseAIForce_randomActual = enemy.mhbUseAIForce_randomActual;
        enemyStats.maxMissedHitsA_randomActual = enemy.maxMissedHitsA_randomActual;
        // The _abs block follows the same 39-name order. shieldArmor_abs still maps to
        // shieldArmour_abs.
        enemyStats.armour_abs = enemy.armour_abs;
        enemyStats.shieldArmour_abs = enemy.shieldArmor_abs;
        enemyStats.attackPower_abs = enemy.attackPower_abs;
        enemyStats.speed_abs = enemy.speed_abs;
        enemyStats.blockRatio_abs = enemy.blockRatio_abs;
        enemyStats.blockFrequency_abs = enemy.blockFrequency_abs;
        enemyStats.stayOnBlockMin_abs = enemy.stayOnBlockMin_abs;
        enemyStats.stayOnBlockMax_abs = enemy.stayOnBlockMax_abs;
        enemyStats.attackRatio_abs = enemy.attackRatio_abs;
        enemyStats.attackFrequency_abs = enemy.attackFrequency_abs;
        enemyStats.attacksIgnoreRestrictRatio_abs = enemy.attacksIgnoreRestrictRatio_abs;
        enemyStats.attacksReservedRatio_abs = enemy.attacksReservedRatio_abs;
        enemyStats.attacks1Ratio_abs = enemy.attacks1Ratio_abs;
        enemyStats.attacks2Ratio_abs = enemy.attacks2Ratio_abs;
        enemyStats.unbreakableAttacksRatio_abs = enemy.unbreakableAttacksRatio_abs;
        enemyStats.reactionRatio_abs = enemy.reactionRatio_abs;
        enemyStats.reactionIgnoreRestrictRatio_abs = enemy.reactionIgnoreRestrictRatio_abs;
        enemyStats.reactionBlockRatio_abs = enemy.reactionBlockRatio_abs;
        enemyStats.reactionAttackRatio_abs = enemy.reactionAttackRatio_abs;
        enemyStats.reactionAttack1_abs = enemy.reactionAttack1_abs;
        enemyStats.reactionAttack2_abs = enemy.reactionAttack2_abs;
        enemyStats.useAIForceRatio_abs = enemy.useAIForceRatio_abs;
        enemyStats.restrictRatio_abs = enemy.restrictRatio_abs;
        enemyStats.maxSameAttacksPerOneTime_abs = enemy.maxSameAttacksPerOneTime_abs;
        enemyStats.maxAttacks1PerOneTime_abs = enemy.maxAttacks1PerOneTime_abs;
        enemyStats.maxAttacks2PerOneTime_abs = enemy.maxAttacks2PerOneTime_abs;
        enemyStats.maxBlockAttacksPerOneTime_abs = enemy.maxBlockAttacksPerOneTime_abs;
        enemyStats.maxReactionAttacksPerOneTime_abs = enemy.maxReactionAttacksPerOneTime_abs;
        enemyStats.missedHitsRatio_abs = enemy.missedHitsRatio_abs;
        enemyStats.maxMissedHits_abs = enemy.maxMissedHits_abs;
        enemyStats.mhBlockRatio_abs = enemy.mhBlockRatio_abs;
        enemyStats.mhAttackRatio_abs = enemy.mhAttackRatio_abs;
        enemyStats.mhReactionRatio_abs = enemy.mhReactionRatio_abs;
        enemyStats.mhUseAIForce_abs = enemy.mhUseAIForce_abs;
        enemyStats.maxMissedHitsB_abs = enemy.maxMissedHitsB_abs;
        enemyStats.mhbAttackRatio_abs = enemy.mhbAttackRatio_abs;
        enemyStats.mhbReactionRatio_abs = enemy.mhbReactionRatio_abs;
        enemyStats.mhbUseAIForce_abs = enemy.mhbUseAIForce_abs;
        enemyStats.maxMissedHitsA_abs = enemy.maxMissedHitsA_abs;
        // The _offset block. Like every block here, it copies values one to one without deriving
        // anything, so enemyStats matches the enemy exactly after this method.
        enemyStats.armour_offset = enemy.armour_offset;
        enemyStats.shieldArmour_offset = enemy.shieldArmor_offset;
        enemyStats.attackPower_offset = enemy.attackPower_offset;
        enemyStats.speed_offset = enemy.speed_offset;
        enemyStats.blockRatio_offset = enemy.blockRatio_offset;
        enemyStats.blockFrequency_offset = enemy.blockFrequency_offset;
        enemyStats.stayOnBlockMin_offset = enemy.stayOnBlockMin_offset;
        enemyStats.stayOnBlockMax_offset = enemy.stayOnBlockMax_offset;
        enemyStats.attackRatio_offset = enemy.attackRatio_offset;
        enemyStats.attackFrequency_offset = enemy.attackFrequency_offset;
        enemyStats.attacksIgnoreRestrictRatio_offset = enemy.attacksIgnoreRestrictRatio_offset;
        enemyStats.attacksReservedRatio_offset = enemy.attacksReservedRatio_offset;
        enemyStats.attacks1Ratio_offset = enemy.attacks1Ratio_offset;
        enemyStats.attacks2Ratio_offset = enemy.attacks2Ratio_offset;
        enemyStats.unbreakableAttacksRatio_offset = enemy.unbreakableAttacksRatio_offset;
        enemyStats.reactionRatio_offset = enemy.reactionRatio_offset;
        enemyStats.reactionIgnoreRestrictRatio_offset = enemy.reactionIgnoreRestrictRatio_offset;
        enemyStats.reactionBlockRatio_offset = enemy.reactionBlockRatio_offset;
        enemyStats.reactionAttackRatio_offset = enemy.reactionAttackRatio_offset;
        enemyStats.reactionAttack1_offset = enemy.reactionAttack1_offset;
        enemyStats.reactionAttack2_offset = enemy.reactionAttack2_offset;
        enemyStats.useAIForceRatio_offset = enemy.useAIForceRatio_offset;
        enemyStats.restrictRatio_offset = enemy.restrictRatio_offset;
        enemyStats.maxSameAttacksPerOneTime_offset = enemy.maxSameAttacksPerOneTime_offset;
        enemyStats.maxAttacks1PerOneTime_offset = enemy.maxAttacks1PerOneTime_offset;
        enemyStats.maxAttacks2PerOneTime_offset = enemy.maxAttacks2PerOneTime_offset;
        enemyStats.maxBlockAttacksPerOneTime_offset = enemy.maxBlockAttacksPerOneTime_offset;
        enemyStats.maxReactionAttacksPerOneTime_offset = enemy.maxReactionAttacksPerOneTime_offset;
        enemyStats.missedHitsRatio_offset = enemy.missedHitsRatio_offset;
        enemyStats.maxMissedHits_offset = enemy.maxMissedHits_offset;
        enemyStats.mhBlockRatio_offset = enemy.mhBlockRatio_offset;
        enemyStats.mhAttackRatio_offset = enemy.mhAttackRatio_offset;
        enemyStats.mhReactionRatio_offset = enemy.mhReactionRatio_offset;
        enemyStats.mhUseAIForce_offset = enemy.mhUseAIForce_offset;
        enemyStats.maxMissedHitsB_offset = enemy.maxMissedHitsB_offset;
        enemyStats.mhbAttackRatio_offset = enemy.mhbAttackRatio_offset;
        enemyStats.mhbReactionRatio_offset = enemy.mhbReactionRatio_offset;
        enemyStats.mhbUseAIForce_offset = enemy.mhbUseAIForce_offset;
        enemyStats.maxMissedHitsA_offset = enemy.maxMissedHitsA_offset;
        // The per-parameter _rules_k coefficients. Separate from rule1_k, rule2_k, rule7_k and
        // ruleBF1_k, which are single values copied at the end.
        enemyStats.armour_rules_k = enemy.armour_rules_k;
        enemyStats.shieldArmour_rules_k = enemy.shieldArmor_rules_k;
        enemyStats.attackPower_rules_k = enemy.attackPower_rules_k;
        enemyStats.speed_rules_k = enemy.speed_rules_k;
        enemyStats.blockRatio_rules_k = enemy.blockRatio_rules_k;
        enemyStats.blockFrequency_rules_k = enemy.blockFrequency_rules_k;
        enemyStats.stayOnBlockMin_rules_k = enemy.stayOnBlockMin_rules_k;
        enemyStats.stayOnBlockMax_rules_k = enemy.stayOnBlockMax_rules_k;
        enemyStats.attackRatio_rules_k = enemy.attackRatio_rules_k;
        enemyStats.attackFrequency_rules_k = enemy.attackFrequency_rules_k;
        enemyStats.attacksIgnoreRestrictRatio_rules_k = enemy.attacksIgnoreRestrictRatio_rules_k;
        enemyStats.attacksReservedRatio_rules_k = enemy.attacksReservedRatio_rules_k;
        enemyStats.attacks1Ratio_rules_k = enemy.attacks1Ratio_rules_k;
        enemyStats.attacks2Ratio_rules_k = enemy.attacks2Ratio_rules_k;
        enemyStats.unbreakableAttacksRatio_rules_k = enemy.unbreakableAttacksRatio_rules_k;
        enemyStats.reactionRatio_rules_k = enemy.reactionRatio_rules_k;
        enemyStats.reactionIgnoreRestrictRatio_rules_k = enemy.reactionIgnoreRestrictRatio_rules_k;
        enemyStats.reactionBlockRatio_rules_k = enemy.reactionBlockRatio_rules_k;
        enemyStats.reactionAttackRatio_rules_k = enemy.reactionAttackRatio_rules_k;
        enemyStats.reactionAttack1_rules_k = enemy.reactionAttack1_rules_k;
        enemyStats.reactionAttack2_rules_k = enemy.reactionAttack2_rules_k;
        enemyStats.useAIForceRatio_rules_k = enemy.useAIForceRatio_rules_k;
        enemyStats.restrictRatio_rules_k = enemy.restrictRatio_rules_k;
        enemyStats.maxSameAttacksPerOneTime_rules_k = enemy.maxSameAttacksPerOneTime_rules_k;
        enemyStats.maxAttacks1PerOneTime_rules_k = enemy.maxAttacks1PerOneTime_rules_k;
        enemyStats.maxAttacks2PerOneTime_rules_k = enemy.maxAttacks2PerOneTime_rules_k;
        enemyStats.maxBlockAttacksPerOneTime_rules_k = enemy.maxBlockAttacksPerOneTime_rules_k;
        enemyStats.maxReactionAttacksPerOneTime_rules_k = enemy.maxReactionAttacksPerOneTime_rules_k;
        enemyStats.missedHitsRatio_rules_k = enemy.missedHitsRatio_rules_k;
        enemyStats.maxMissedHits_rules_k = enemy.maxMissedHits_rules_k;
        enemyStats.mhBlockRatio_rules_k = enemy.mhBlockRatio_rules_k;
        enemyStats.mhAttackRatio_rules_k = enemy.mhAttackRatio_rules_k;
        enemyStats.mhReactionRatio_rules_k = enemy.mhReactionRatio_rules_k;
        enemyStats.mhUseAIForce_rules_k = enemy.mhUseAIForce_rules_k;
        enemyStats.maxMissedHitsB_rules_k = enemy.maxMissedHitsB_rules_k;
        enemyStats.mhbAttackRatio_rules_k = enemy.mhbAttackRatio_rules_k;
        enemyStats.mhbReactionRatio_rules_k = enemy.mhbReactionRatio_rules_k;
        enemyStats.mhbUseAIForce_rules_k = enemy.mhbUseAIForce_rules_k;
        enemyStats.maxMissedHitsA_rules_k = enemy.maxMissedHitsA_rules_k;
        // The per-parameter _minLimit values. No check here that each is at most the matching
        // _maxLimit below, so the copy keeps whatever pair the enemy holds.
        enemyStats.armour_minLimit = enemy.armour_minLimit;
        enemyStats.shieldArmour_minLimit = enemy.shieldArmor_minLimit;
        enemyStats.attackPower_minLimit = enemy.attackPower_minLimit;
        enemyStats.speed_minLimit = enemy.speed_minLimit;
        enemyStats.blockRatio_minLimit = enemy.blockRatio_minLimit;
        enemyStats.blockFrequency_minLimit = enemy.blockFrequency_minLimit;
        enemyStats.stayOnBlockMin_minLimit = enemy.stayOnBlockMin_minLimit;
        enemyStats.stayOnBlockMax_minLimit = enemy.stayOnBlockMax_minLimit;
        enemyStats.attackRatio_minLimit = enemy.attackRatio_minLimit;
        enemyStats.attackFrequency_minLimit = enemy.attackFrequency_minLimit;
        enemyStats.attacksIgnoreRestrictRatio_minLimit = enemy.attacksIgnoreRestrictRatio_minLimit;
        enemyStats.attacksReservedRatio_minLimit = enemy.attacksReservedRatio_minLimit;
        enemyStats.attacks1Ratio_minLimit = enemy.attacks1Ratio_minLimit;
        enemyStats.attacks2Ratio_minLimit = enemy.attacks2Ratio_minLimit;
        enemyStats.unbreakableAttacksRatio_minLimit = enemy.unbreakableAttacksRatio_minLimit;
        enemyStats.reactionRatio_minLimit = enemy.reactionRatio_minLimit;
        enemyStats.reactionIgnoreRestrictRatio_minLimit = enemy.reactionIgnoreRestrictRatio_minLimit;
        enemyStats.reactionBlockRatio_minLimit = enemy.reactionBlockRatio_minLimit;
        enemyStats.reactionAttackRatio_minLimit = enemy.reactionAttackRatio_minLimit;
        enemyStats.reactionAttack1_minLimit = enemy.reactionAttack1_minLimit;
        enemyStats.reactionAttack2_minLimit = enemy.reactionAttack2_minLimit;
        enemyStats.useAIForceRatio_minLimit = enemy.useAIForceRatio_minLimit;
        enemyStats.restrictRatio_minLimit = enemy.restrictRatio_minLimit;
        enemyStats.maxSameAttacksPerOneTime_minLimit = enemy.maxSameAttacksPerOneTime_minLimit;
        enemyStats.maxAttacks1PerOneTime_minLimit = enemy.maxAttacks1PerOneTime_minLimit;
        enemyStats.maxAttacks2PerOneTime_minLimit = enemy.maxAttacks2PerOneTime_minLimit;
        enemyStats.maxBlockAttacksPerOneTime_minLimit = enemy.maxBlockAttacksPerOneTime_minLimit;
        enemyStats.maxReactionAttacksPerOneTime_minLimit = enemy.maxReactionAttacksPerOneTime_minLimit;
        enemyStats.missedHitsRatio_minLimit = enemy.missedHitsRatio_minLimit;
        enemyStats.maxMissedHits_minLimit = enemy.maxMissedHits_minLimit;
        enemyStats.mhBlockRatio_minLimit = enemy.mhBlockRatio_minLimit;
        enemyStats.mhAttackRatio_minLimit = enemy.mhAttackRatio_minLimit;
        enemyStats.mhReactionRatio_minLimit = enemy.mhReactionRatio_minLimit;
        enemyStats.mhUseAIForce_minLimit = enemy.mhUseAIForce_minLimit;
        enemyStats.maxMissedHitsB_minLimit = enemy.maxMissedHitsB_minLimit;
        enemyStats.mhbAttackRatio_minLimit = enemy.mhbAttackRatio_minLimit;
        enemyStats.mhbReactionRatio_minLimit = enemy.mhbReactionRatio_minLimit;
        enemyStats.mhbUseAIForce_minLimit = enemy.mhbUseAIForce_minLimit;
        enemyStats.maxMissedHitsA_minLimit = enemy.maxMissedHitsA_minLimit;
        // The per-parameter _maxLimit values, in the same order as the _minLimit block.
        enemyStats.armour_maxLimit = enemy.armour_maxLimit;
        enemyStats.shieldArmour_maxLimit = enemy.shieldArmor_maxLimit;
        enemyStats.attackPower_maxLimit = enemy.attackPower_maxLimit;
        enemyStats.speed_maxLimit = enemy.speed_maxLimit;
        enemyStats.blockRatio_maxLimit = enemy.blockRatio_maxLimit;
        enemyStats.blockFrequency_maxLimit = enemy.blockFrequency_maxLimit;
        enemyStats.stayOnBlockMin_maxLimit = enemy.stayOnBlockMin_maxLimit;
        enemyStats.stayOnBlockMax_maxLimit = enemy.stayOnBlockMax_maxLimit;
        enemyStats.attackRatio_maxLimit = enemy.attackRatio_maxLimit;
        enemyStats.attackFrequency_maxLimit = enemy.attackFrequency_maxLimit;
        enemyStats.attacksIgnoreRestrictRatio_maxLimit = enemy.attacksIgnoreRestrictRatio_maxLimit;
        enemyStats.attacksReservedRatio_maxLimit = enemy.attacksReservedRatio_maxLimit;
        enemyStats.attacks1Ratio_maxLimit = enemy.attacks1Ratio_maxLimit;
        enemyStats.attacks2Ratio_maxLimit = enemy.attacks2Ratio_maxLimit;
        enemyStats.unbreakableAttacksRatio_maxLimit = enemy.unbreakableAttacksRatio_maxLimit;
        enemyStats.reactionRatio_maxLimit = enemy.reactionRatio_maxLimit;
        enemyStats.reactionIgnoreRestrictRatio_maxLimit = enemy.reactionIgnoreRestrictRatio_maxLimit;
        enemyStats.reactionBlockRatio_maxLimit = enemy.reactionBlockRatio_maxLimit;
        enemyStats.reactionAttackRatio_maxLimit = enemy.reactionAttackRatio_maxLimit;
        enemyStats.reactionAttack1_maxLimit = enemy.reactionAttack1_maxLimit;
        enemyStats.reactionAttack2_maxLimit = enemy.reactionAttack2_maxLimit;
        enemyStats.useAIForceRatio_maxLimit = enemy.useAIForceRatio_maxLimit;
        enemyStats.restrictRatio_maxLimit = enemy.restrictRatio_maxLimit;
        enemyStats.maxSameAttacksPerOneTime_maxLimit = enemy.maxSameAttacksPerOneTime_maxLimit;
        enemyStats.maxAttacks1PerOneTime_maxLimit = enemy.maxAttacks1PerOneTime_maxLimit;
        enemyStats.maxAttacks2PerOneTime_maxLimit = enemy.maxAttacks2PerOneTime_maxLimit;
        enemyStats.maxBlockAttacksPerOneTime_maxLimit = enemy.maxBlockAttacksPerOneTime_maxLimit;
        enemyStats.maxReactionAttacksPerOneTime_maxLimit = enemy.maxReactionAttacksPerOneTime_maxLimit;
        enemyStats.missedHitsRatio_maxLimit = enemy.missedHitsRatio_maxLimit;
        enemyStats.maxMissedHits_maxLimit = enemy.maxMissedHits_maxLimit;
        enemyStats.mhBlockRatio_maxLimit = enemy.mhBlockRatio_maxLimit;
        enemyStats.mhAttackRatio_maxLimit = enemy.mhAttackRatio_maxLimit;
        enemyStats.mhReactionRatio_maxLimit = enemy.mhReactionRatio_maxLimit;
        enemyStats.mhUseAIForce_maxLimit = enemy.mhUseAIForce_maxLimit;
        enemyStats.maxMissedHitsB_maxLimit = enemy.maxMissedHitsB_maxLimit;
        enemyStats.mhbAttackRatio_maxLimit = enemy.mhbAttackRatio_maxLimit;
        enemyStats.mhbReactionRatio_maxLimit = enemy.mhbReactionRatio_maxLimit;
        enemyStats.mhbUseAIForce_maxLimit = enemy.mhbUseAIForce_maxLimit;
        enemyStats.maxMissedHitsA_maxLimit = enemy.maxMissedHitsA_maxLimit;
        // The per-parameter _localOffset values, copied unchanged.
        enemyStats.armour_localOffset = enemy.armour_localOffset;
        enemyStats.shieldArmour_localOffset = enemy.shieldArmor_localOffset;
        enemyStats.attackPower_localOffset = enemy.attackPower_localOffset;
        enemyStats.speed_localOffset = enemy.speed_localOffset;
        enemyStats.blockRatio_localOffset = enemy.blockRatio_localOffset;
        enemyStats.blockFrequency_localOffset = enemy.blockFrequency_localOffset;
        enemyStats.stayOnBlockMin_localOffset = enemy.stayOnBlockMin_localOffset;
        enemyStats.stayOnBlockMax_localOffset = enemy.stayOnBlockMax_localOffset;
        enemyStats.attackRatio_localOffset = enemy.attackRatio_localOffset;
        enemyStats.attackFrequency_localOffset = enemy.attackFrequency_localOffset;
        enemyStats.attacksIgnoreRestrictRatio_localOffset = enemy.attacksIgnoreRestrictRatio_localOffset;
        enemyStats.attacksReservedRatio_localOffset = enemy.attacksReservedRatio_localOffset;
        enemyStats.attacks1Ratio_localOffset = enemy.attacks1Ratio_localOffset;
        enemyStats.attacks2Ratio_localOffset = enemy.attacks2Ratio_localOffset;
        enemyStats.unbreakableAttacksRatio_localOffset = enemy.unbreakableAttacksRatio_localOffset;
        enemyStats.reactionRatio_localOffset = enemy.reactionRatio_localOffset;
        enemyStats.reactionIgnoreRestrictRatio_localOffset = enemy.reactionIgnoreRestrictRatio_localOffset;
        enemyStats.reactionBlockRatio_localOffset = enemy.reactionBlockRatio_localOffset;
        enemyStats.reactionAttackRatio_localOffset = enemy.reactionAttackRatio_localOffset;
        enemyStats.reactionAttack1_localOffset = enemy.reactionAttack1_localOffset;
        enemyStats.reactionAttack2_localOffset = enemy.reactionAttack2_localOffset;
        enemyStats.useAIForceRatio_localOffset = enemy.useAIForceRatio_localOffset;
        enemyStats.restrictRatio_localOffset = enemy.restrictRatio_localOffset;
        enemyStats.maxSameAttacksPerOneTime_localOffset = enemy.maxSameAttacksPerOneTime_localOffset;
        enemyStats.maxAttacks1PerOneTime_localOffset = enemy.maxAttacks1PerOneTime_localOffset;
        enemyStats.maxAttacks2PerOneTime_localOffset = enemy.maxAttacks2PerOneTime_localOffset;
        enemyStats.maxBlockAttacksPerOneTime_localOffset = enemy.maxBlockAttacksPerOneTime_localOffset;
        enemyStats.maxReactionAttacksPerOneTime_localOffset = enemy.maxReactionAttacksPerOneTime_localOffset;
        enemyStats.missedHitsRatio_localOffset = enemy.missedHitsRatio_localOffset;
        enemyStats.maxMissedHits_localOffset = enemy.maxMissedHits_localOffset;
        enemyStats.mhBlockRatio_localOffset = enemy.mhBlockRatio_localOffset;
        enemyStats.mhAttackRatio_localOffset = enemy.mhAttackRatio_localOffset;
        enemyStats.mhReactionRatio_localOffset = enemy.mhReactionRatio_localOffset;
        enemyStats.mhUseAIForce_localOffset = enemy.mhUseAIForce_localOffset;
        enemyStats.maxMissedHitsB_localOffset = enemy.maxMissedHitsB_localOffset;
        enemyStats.mhbAttackRatio_localOffset = enemy.mhbAttackRatio_localOffset;
        enemyStats.mhbReactionRatio_localOffset = enemy.mhbReactionRatio_localOffset;
        enemyStats.mhbUseAIForce_localOffset = enemy.mhbUseAIForce_localOffset;
        enemyStats.maxMissedHitsA_localOffset = enemy.maxMissedHitsA_localOffset;
        // The last suffixed block, _rule7_localOffset. The single rule7_* values that go with it
        // are copied at the end of the method.
        enemyStats.armour_rule7_localOffset = enemy.armour_rule7_localOffset;
        enemyStats.shieldArmour_rule7_localOffset = enemy.shieldArmor_rule7_localOffset;
        enemyStats.attackPower_rule7_localOffset = enemy.attackPower_rule7_localOffset;
        enemyStats.speed_rule7_localOffset = enemy.speed_rule7_localOffset;
        enemyStats.blockRatio_rule7_localOffset = enemy.blockRatio_rule7_localOffset;
        enemyStats.blockFrequency_rule7_localOffset = enemy.blockFrequency_rule7_localOffset;
        enemyStats.stayOnBlockMin_rule7_localOffset = enemy.stayOnBlockMin_rule7_localOffset;
        enemyStats.stayOnBlockMax_rule7_localOffset = enemy.stayOnBlockMax_rule7_localOffset;
        enemyStats.attackRatio_rule7_localOffset = enemy.attackRatio_rule7_localOffset;
        enemyStats.attackFrequency_rule7_localOffset = enemy.attackFrequency_rule7_localOffset;
        enemyStats.attacksIgnoreRestrictRatio_rule7_localOffset = enemy.attacksIgnoreRestrictRatio_rule7_localOffset;
        enemyStats.attacksReservedRatio_rule7_localOffset = enemy.attacksReservedRatio_rule7_localOffset;
        enemyStats.attacks1Ratio_rule7_localOffset = enemy.attacks1Ratio_rule7_localOffset;
        enemyStats.attacks2Ratio_rule7_localOffset = enemy.attacks2Ratio_rule7_localOffset;
        enemyStats.unbreakableAttacksRatio_rule7_localOffset = enemy.unbreakableAttacksRatio_rule7_localOffset;
        enemyStats.reactionRatio_rule7_localOffset = enemy.reactionRatio_rule7_localOffset;
        enemyStats.reactionIgnoreRestrictRatio_rule7_localOffset = enemy.reactionIgnoreRestrictRatio_rule7_localOffset;
        enemyStats.reactionBlockRatio_rule7_localOffset = enemy.reactionBlockRatio_rule7_localOffset;
        enemyStats.reactionAttackRatio_rule7_localOffset = enemy.reactionAttackRatio_rule7_localOffset;
        enemyStats.reactionAttack1_rule7_localOffset = enemy.reactionAttack1_rule7_localOffset;
        enemyStats.reactionAttack2_rule7_localOffset = enemy.reactionAttack2_rule7_localOffset;
        enemyStats.useAIForceRatio_rule7_localOffset = enemy.useAIForceRatio_rule7_localOffset;
        enemyStats.restrictRatio_rule7_localOffset = enemy.restrictRatio_rule7_localOffset;
        enemyStats.maxSameAttacksPerOneTime_rule7_localOffset = enemy.maxSameAttacksPerOneTime_rule7_localOffset;
        enemyStats.maxAttacks1PerOneTime_rule7_localOffset = enemy.maxAttacks1PerOneTime_rule7_localOffset;
        enemyStats.maxAttacks2PerOneTime_rule7_localOffset = enemy.maxAttacks2PerOneTime_rule7_localOffset;
        enemyStats.maxBlockAttacksPerOneTime_rule7_localOffset = enemy.maxBlockAttacksPerOneTime_rule7_localOffset;
        enemyStats.maxReactionAttacksPerOneTime_rule7_localOffset = enemy.maxReactionAttacksPerOneTime_rule7_localOffset;
        enemyStats.missedHitsRatio_rule7_localOffset = enemy.missedHitsRatio_rule7_localOffset;
        enemyStats.maxMissedHits_rule7_localOffset = enemy.maxMissedHits_rule7_localOffset;
        enemyStats.mhBlockRatio_rule7_localOffset = enemy.mhBlockRatio_rule7_localOffset;
        enemyStats.mhAttackRatio_rule7_localOffset = enemy.mhAttackRatio_rule7_localOffset;
        enemyStats.mhReactionRatio_rule7_localOffset = enemy.mhReactionRatio_rule7_localOffset;
        enemyStats.mhUseAIForce_rule7_localOffset = enemy.mhUseAIForce_rule7_localOffset;
        enemyStats.maxMissedHitsB_rule7_localOffset = enemy.maxMissedHitsB_rule7_localOffset;
        enemyStats.mhbAttackRatio_rule7_localOffset = enemy.mhbAttackRatio_rule7_localOffset;
        enemyStats.mhbReactionRatio_rule7_localOffset = enemy.mhbReactionRatio_rule7_localOffset;
        enemyStats.mhbUseAIForce_rule7_localOffset = enemy.mhbUseAIForce_rule7_localOffset;
        enemyStats.maxMissedHitsA_rule7_localOffset = enemy.maxMissedHitsA_rule7_localOffset;
        // Single values, not per parameter: the ruleBF1/ruleBF2 settings, then rule1, rule2 and
        // rule7. Each is copied once under the same name.
        enemyStats.ruleBF1_k = enemy.ruleBF1_k;
        enemyStats.ruleBF2_overallTime = enemy.ruleBF2_overallTime;
        enemyStats.ruleBF2_looses = enemy.ruleBF2_looses;
        enemyStats.ruleBF2_useCorrectSource = enemy.ruleBF2_useCorrectSource;
        enemyStats.ruleBF2_correctSourcePercent = enemy.ruleBF2_correctSourcePercent;
        enemyStats.ruleBF2_abs = enemy.ruleBF2_abs;
        enemyStats.ruleBF2_useRule7 = enemy.ruleBF2_useRule7;
        // rule2 comes with paired comp* fields, each with an S twin (for example rule2_compAFreq
        // and rule2_compAFreqS). Both members of each pair are copied.
        enemyStats.rule1_k = enemy.rule1_k;
        enemyStats.rule2_k = enemy.rule2_k;
        enemyStats.rule2_compAFreq = enemy.rule2_compAFreq;
        enemyStats.rule2_compAFreqS = enemy.rule2_compAFreqS;
        enemyStats.rule2_compA1R = enemy.rule2_compA1R;
        enemyStats.rule2_compA1RS = enemy.rule2_compA1RS;
        enemyStats.rule2_compA2R = enemy.rule2_compA2R;
        enemyStats.rule2_compA2RS = enemy.rule2_compA2RS;
        enemyStats.rule2_compBAFreq = enemy.rule2_compBAFreq;
        enemyStats.rule2_compBAFreqS = enemy.rule2_compBAFreqS;
        // The rule7 single values end the copy. Every enemyStats field not assigned in this method
        // keeps its earlier value.
        enemyStats.rule7_healthLimit = enemy.rule7_healthLimit;
        enemyStats.rule7_maxPercentCorrectForSource = enemy.rule7_maxPercentCorrectForSource;
        enemyStats.rule7_timeForMoveActualToLimit = enemy.rule7_timeForMoveActualToLimit;
        enemyStats.rule7_k = enemy.rule7_k;
    }

    /// <summary>
    /// Drops unsaved edits of enemyStats: reads them again from the loaded enemy and recounts the
    /// fighting values.
    /// </summary>
    public void ResetStats()
    {
        // Copy first, so that the Reinit call below counts from the restored enemy values and not
        // from the edited ones. Swapping the two calls would count from the edits.
        InitStats();
        // Recounts the fighting values from the freshly copied stats; for an enemy character this
        // reaches CountParams below.
        Reinit(false);
    }

    /// <summary>
    /// A player's character (the opponent of a duel against a player) counts from its worn items,
    /// as the player's own does.
    /// </summary>
    protected override void CountParams()
    {
        // A character that is not an enemy (a player's character used as the opponent) keeps
        // Fighter's own counting, and its enemyStats is ignored here.
        if (!character.isEnemy)
        {
            // The early return keeps the enemyStats assignments below from overwriting what the
            // base count computed.
            base.CountParams();
            return;
        }
        // An enemy takes its base armour values from enemyStats as they stand, so tuning-panel
        // edits apply once Reinit counts again. The _random and limit fields are not used in this
        // count.
        armour = enemyStats.armour;
        shieldArmour = enemyStats.shieldArmour;
        // The attack value comes from attackPow, the renamed copy of BaseEnemy.attackPower.
        attack = enemyStats.attackPow;
    }

    /// <summary>
    /// The weapon mode number matched against AnimationSet.modeTag: 2 for a two-handed enemy, 1
    /// otherwise. It is read from enemyStats on each use, so an edit of isTwoHand takes effect on
    /// the next GetSets call.
    /// </summary>
    protected override int ModeTag
    {
        get { return enemyStats.isTwoHand ? 2 : 1; }
    }

    /// <summary>
    /// Enemy attacks are the sets it has (animSets with have set) of its weapon mode that can
    /// start from the current stance.
    /// </summary>
    protected override List<AnimationSet> GetSets(AnimTypes type)
    {
        // Only the A1 and A2 attack types are narrowed to the enemy's own sets. Every other
        // animation type comes from the base Fighter lookup.
        if (type != AnimTypes.A1 && type != AnimTypes.A2)
            return base.GetSets(type);

        // A fresh list on each call. An empty result (no owned sets, or none that fit the mode,
        // stance and type) is returned as is.
        List<AnimationSet> attacks = new List<AnimationSet>();
        // Read once before the loop, so every set in one call is matched against the same mode.
        int modeTag = ModeTag;
        // Walks the enemy's own set list in order. A name listed twice is looked up twice and can
        // be added twice, which weights it in the result.
        for (int i = 0; i < enemyStats.animSets.Count; i++)
        {
            // Sets the enemy does not have are skipped before any lookup. Example: animSets ["X",
            // "Y"] with have [true, false] looks up only "X".
            if (!enemyStats.have[i])
                continue;

            // Takes the first global set whose name and modeTag match and that either starts from
            // a block or is asked for while the fighter is not blocking. While blocking, only sets
            // with isFromBlock qualify. The type is not part of this search, so if the first match
            // has another animType the name is dropped, even if a later entry of the same name has
            // the right type.
            AnimationSet set = GlobalDataKeeper.runtime.animSet.FirstOrDefault(a => a.setName == enemyStats.animSets[i] && a.modeTag == modeTag && (a.isFromBlock || !character.isBlock));
            // A name with no matching global set gives null and is skipped. Otherwise the set is
            // kept only if its animType, stored as an int, equals the requested type, so an A1
            // request returns only A1 sets.
            if (set != null && set.animType == (int)type)
                attacks.Add(set);
        }
        // The order follows enemyStats.animSets, not the global set list.
        return attacks;
    }

    /// <summary>
    /// The AI decides only while its fighter is in a fight.
    /// </summary>
    public override void StartFight()
    {
        // The base start runs first, so the fight is set up before the AI starts making decisions
        // for it.
        base.StartFight();
        // The AI is shared state. It is switched to InFight only if it is assigned to this
        // fighter, so starting some other fighter leaves it alone.
        if (ai.fighter == this)
            ai.SetMode(AIMode.InFight);
    }

    /// <summary>
    /// Mirror of StartFight: base logic first, then the AI is stopped.
    /// </summary>
    public override void StopFight()
    {
        base.StopFight();
        // Switched to Inactive only if the AI drives this fighter, so stopping a fighter it does
        // not control leaves its mode as it was.
        if (ai.fighter == this)
            ai.SetMode(AIMode.Inactive);
    }
}
