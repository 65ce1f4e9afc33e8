/*
 * Writes the tuned state of the enemy fighter now in the fight back into the profile held in the
 * enemy field. It then makes that profile the stored copy wherever the list and the selection read
 * it. SaveCurrentEnemy reads each value from
 * GameplayController.runtime.fighters.enemyFighter.enemyStats and rebuilds corrInfo from that
 * fighter's ai. It then finds the profile's slot in GlobalDataKeeper.runtime.enemies by enemyName,
 * overwrites that slot and the selection's reference, and persists through SQLSaver. It relies on
 * state kept elsewhere in the partial class (enemy, curEnemyNum, select) and on a fight already
 * running, since every read goes through the live enemy fighter.
 */
using UnityEngine;

public partial class FightTestTuning : MonoBehaviour
{
    /// <summary>
    /// Copies the current fight's enemy settings back into the stored profile. It then puts that
    /// profile into the shared enemy list and the selection screen. Every value comes from the live
    /// fighter's enemyStats, so changes made during the fight are what get saved.
    /// The list is then written to the config base.
    /// </summary>
    public void SaveCurrentEnemy()
    {
        // Every step below writes into enemy, so it must exist before anything is read. When it is
        // null the method returns at once and nothing changes: no stats are read, curEnemyNum
        // keeps its previous value, and the list and the selection are untouched. The database is
        // not opened either. The live fighter has no check of its own here. If any link of
        // GameplayController.runtime.fighters.enemyFighter.enemyStats is null, the first read
        // below throws before any member of enemy has been written.
        if (enemy == null)
            return;

        // initHealth and the timing values that follow, down to sourceOffset, have no per-stat
        // suffix variants. Each is taken once from the live stats and overwrites whatever the
        // profile held. A value edited on the fighter during the fight therefore replaces the one
        // the profile had before the save.
        enemy.initHealth = GameplayController.runtime.fighters.enemyFighter.enemyStats.initHealth;
        // Every right-hand side walks GameplayController.runtime.fighters.enemyFighter.enemyStats
        // afresh. Nothing in this method reassigns any link of that chain, so all lines read one
        // stats object unless other code replaces it during the call. armour, attackPower,
        // shieldArmor and speed are four of the 39 per-stat names that recur in every suffixed
        // block further down. Their unsuffixed values are copied here; the other 35 come in the
        // long run that starts at blockRatio.
        enemy.armour = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour;
        enemy.attackFrequency = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency;
        // Some values change name on the way. attackPow on the stats is stored as attackPower on
        // the profile, although the suffixed variants further down use attackPower on both sides.
        // When tracing a value from fighter to profile, search for both spellings.
        enemy.attackPower = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPow;
        // The stats spell shieldArmour and the profile spells shieldArmor, here and on the shield
        // line of every suffixed block below. A search for one spelling alone finds only one side
        // of each copy.
        enemy.shieldArmor = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour;
        enemy.speed = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed;
        enemy.scale = GameplayController.runtime.fighters.enemyFighter.enemyStats.scale;
        // isTwoHand becomes isTwoHanded, and on the next line analyzeTime becomes timeAnalyze, the
        // one timing value whose word order differs. The timing lines after it keep the same names
        // on both sides.
        enemy.isTwoHanded = GameplayController.runtime.fighters.enemyFighter.enemyStats.isTwoHand;
        enemy.timeAnalyze = GameplayController.runtime.fighters.enemyFighter.enemyStats.analyzeTime;
        // No line in this method reads a member of enemy, and each line writes one profile member.
        // The copies are therefore independent of each other and could be reordered. Order matters
        // only from the corrInfo step on, where the list lookup, the list write and the save
        // depend on one another.
        enemy.analyzeTimestep = GameplayController.runtime.fighters.enemyFighter.enemyStats.analyzeTimestep; 
        enemy.maxPercentForCorrection = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxPercentForCorrection; 
        // timeForStatGrow, correctTimestep and the two start delays are copied with no range check
        // in this method. Whatever the fighter holds, even zero or a negative number, is what gets
        // stored and later written to the database.
        enemy.timeForStatGrow = GameplayController.runtime.fighters.enemyFighter.enemyStats.timeForStatGrow; 
        enemy.correctTimestep = GameplayController.runtime.fighters.enemyFighter.enemyStats.correctTimestep; 
        enemy.correctStartDelay = GameplayController.runtime.fighters.enemyFighter.enemyStats.correctStartDelay; 
        enemy.analyzeStartDelay = GameplayController.runtime.fighters.enemyFighter.enemyStats.analyzeStartDelay; 
        // timeForMoveActualToLimit has a separate rule7_ counterpart copied near the end. Both are
        // saved, so changing one on the fighter leaves the other in the profile as it was.
        enemy.timeForMoveActualToLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.timeForMoveActualToLimit; 
        enemy.timeStepForMovingActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.timeStepForMovingActual; 
        // sourceOffset is a single value, distinct from the per-stat _offset, _localOffset and
        // _rule7_localOffset blocks below. All four kinds are saved independently.
        enemy.sourceOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.sourceOffset; 
        // animSet, setHave and setFrequency are the only values converted on the way: the
        // fighter's animSets, have and freq are turned into arrays with ToArray. For a List or a
        // LINQ sequence, ToArray builds a new array. The profile then keeps the contents as they
        // are now, and later edits to the fighter's collections do not reach it, though the
        // elements themselves are not cloned. An empty collection gives an empty array. A null
        // collection makes this line throw, with the members above already written.
        enemy.animSet = GameplayController.runtime.fighters.enemyFighter.enemyStats.animSets.ToArray();
        // setHave and setFrequency are built the same way but separately from animSet. This method
        // does not compare the three lengths, so the profile gets whatever lengths the fighter's
        // collections have at this moment.
        enemy.setHave = GameplayController.runtime.fighters.enemyFighter.enemyStats.have.ToArray();
        enemy.setFrequency = GameplayController.runtime.fighters.enemyFighter.enemyStats.freq.ToArray();
        // From blockRatio to maxMissedHitsA runs the unsuffixed value of the remaining 35 per-stat
        // names. They come in the same order that every suffixed block uses after its first four
        // entries. Comparing this run with any block line by line shows at once if a name is
        // missing from one of them.
        enemy.blockRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio;
        enemy.blockFrequency = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency;
        // stayOnBlockMin and stayOnBlockMax are copied one after the other with no comparison. A
        // fighter whose minimum exceeds its maximum is saved with that pair unchanged.
        enemy.stayOnBlockMin = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin;
        enemy.stayOnBlockMax = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax;
        enemy.attackRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio;
        enemy.attackFrequency = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency;
        // attacksIgnoreRestrictRatio, reactionIgnoreRestrictRatio and restrictRatio are three
        // separate members. This method copies each from its own field on the stats and derives
        // none of them from another.
        enemy.attacksIgnoreRestrictRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio;
        enemy.attacksReservedRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio;
        enemy.attacks1Ratio = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio;
        enemy.attacks2Ratio = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio;
        enemy.unbreakableAttacksRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio;
        // The reaction values run from reactionRatio to reactionAttack2. Every suffixed block
        // repeats these six at positions 16 to 21 of its 39 lines.
        enemy.reactionRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio;
        enemy.reactionIgnoreRestrictRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio;
        enemy.reactionBlockRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio;
        enemy.reactionAttackRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio;
        enemy.reactionAttack1 = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1;
        enemy.reactionAttack2 = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2;
        // useAIForceRatio has relatives in the missed-hits groups, mhUseAIForce and mhbUseAIForce.
        // All three are separate members and each is copied on its own line, here and in every
        // suffixed block.
        enemy.useAIForceRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio;
        enemy.restrictRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio;
        // The five maximum counts, maxSameAttacksPerOneTime through maxReactionAttacksPerOneTime,
        // sit at positions 24 to 28 in every block. In any suffixed block, the fifth line after
        // the restrictRatio line is therefore the maxReactionAttacksPerOneTime line.
        enemy.maxSameAttacksPerOneTime = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime;
        enemy.maxAttacks1PerOneTime = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime;
        enemy.maxAttacks2PerOneTime = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime;
        enemy.maxBlockAttacksPerOneTime = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime;
        enemy.maxReactionAttacksPerOneTime = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime;
        // The missed-hits settings form three groups that this method treats alike.
        // missedHitsRatio and maxMissedHits come with the four mh values, maxMissedHitsB with the
        // three mhb values, and maxMissedHitsA stands alone. That puts maxMissedHitsA last, at
        // position 39, in the base run and in every suffixed block.
        enemy.missedHitsRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio;
        enemy.maxMissedHits = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits;
        enemy.mhBlockRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio;
        enemy.mhAttackRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio;
        enemy.mhReactionRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio;
        enemy.mhUseAIForce = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce;
        enemy.maxMissedHitsB = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB;
        enemy.mhbAttackRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio;
        enemy.mhbReactionRatio = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio;
        enemy.mhbUseAIForce = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce;
        enemy.maxMissedHitsA = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA;
        // This starts the first of ten suffixed blocks: _random, _randomLimit, _randomActual,
        // _abs, _offset, _rules_k, _minLimit, _maxLimit, _localOffset and _rule7_localOffset. Each
        // has 39 lines in one fixed order from armour to maxMissedHitsA. A stat added to both
        // types needs a line in every block where it has a member. Any block that lacks the line
        // keeps the profile's older value, which is then saved as though it were current.
        enemy.armour_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_random;
        enemy.shieldArmor_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_random;
        enemy.attackPower_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_random;
        enemy.speed_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_random;
        enemy.blockRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_random;
        enemy.blockFrequency_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_random;
        enemy.stayOnBlockMin_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_random;
        enemy.stayOnBlockMax_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_random;
        enemy.attackRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_random;
        enemy.attackFrequency_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_random;
        enemy.attacksIgnoreRestrictRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_random;
        enemy.attacksReservedRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_random;
        enemy.attacks1Ratio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_random;
        enemy.attacks2Ratio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_random;
        enemy.unbreakableAttacksRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_random;
        enemy.reactionRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_random;
        enemy.reactionIgnoreRestrictRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_random;
        enemy.reactionBlockRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_random;
        enemy.reactionAttackRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_random;
        enemy.reactionAttack1_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_random;
        enemy.reactionAttack2_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_random;
        enemy.useAIForceRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_random;
        enemy.restrictRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_random;
        enemy.maxSameAttacksPerOneTime_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_random;
        enemy.maxAttacks1PerOneTime_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_random;
        enemy.maxAttacks2PerOneTime_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_random;
        enemy.maxBlockAttacksPerOneTime_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_random;
        enemy.maxReactionAttacksPerOneTime_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_random;
        enemy.missedHitsRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_random;
        enemy.maxMissedHits_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_random;
        enemy.mhBlockRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_random;
        enemy.mhAttackRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_random;
        enemy.mhReactionRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_random;
        enemy.mhUseAIForce_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_random;
        enemy.maxMissedHitsB_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_random;
        enemy.mhbAttackRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_random;
        enemy.mhbReactionRatio_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_random;
        enemy.mhbUseAIForce_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_random;
        enemy.maxMissedHitsA_random = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_random;
        // _randomLimit block, the same 39 names in the same order. These values are copied apart
        // from the _random ones. No _random or _randomActual value is clamped against its limit
        // here, so each pair is stored as the fighter holds it.
        enemy.armour_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_randomLimit;
        enemy.shieldArmor_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_randomLimit;
        enemy.attackPower_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_randomLimit;
        enemy.speed_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_randomLimit;
        enemy.blockRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_randomLimit;
        enemy.blockFrequency_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_randomLimit;
        enemy.stayOnBlockMin_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_randomLimit;
        enemy.stayOnBlockMax_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_randomLimit;
        enemy.attackRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_randomLimit;
        enemy.attackFrequency_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_randomLimit;
        enemy.attacksIgnoreRestrictRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_randomLimit;
        enemy.attacksReservedRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_randomLimit;
        enemy.attacks1Ratio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_randomLimit;
        enemy.attacks2Ratio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_randomLimit;
        enemy.unbreakableAttacksRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_randomLimit;
        enemy.reactionRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_randomLimit;
        enemy.reactionIgnoreRestrictRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_randomLimit;
        enemy.reactionBlockRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_randomLimit;
        enemy.reactionAttackRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_randomLimit;
        enemy.reactionAttack1_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_randomLimit;
        enemy.reactionAttack2_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_randomLimit;
        enemy.useAIForceRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_randomLimit;
        enemy.restrictRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_randomLimit;
        enemy.maxSameAttacksPerOneTime_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_randomLimit;
        enemy.maxAttacks1PerOneTime_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_randomLimit;
        enemy.maxAttacks2PerOneTime_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_randomLimit;
        enemy.maxBlockAttacksPerOneTime_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_randomLimit;
        enemy.maxReactionAttacksPerOneTime_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_randomLimit;
        enemy.missedHitsRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_randomLimit;
        enemy.maxMissedHits_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_randomLimit;
        enemy.mhBlockRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_randomLimit;
        enemy.mhAttackRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_randomLimit;
        enemy.mhReactionRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_randomLimit;
        enemy.mhUseAIForce_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_randomLimit;
        enemy.maxMissedHitsB_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_randomLimit;
        enemy.mhbAttackRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_randomLimit;
        enemy.mhbReactionRatio_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_randomLimit;
        enemy.mhbUseAIForce_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_randomLimit;
        enemy.maxMissedHitsA_randomLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_randomLimit;
        // _randomActual block. The values come from the fighter at the moment of saving and are
        // not recomputed here. Two saves during one fight can therefore store different sets if
        // the fighter's values changed in between.
        enemy.armour_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_randomActual;
        enemy.shieldArmor_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_randomActual;
        enemy.attackPower_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_randomActual;
        enemy.speed_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_randomActual;
        enemy.blockRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_randomActual;
        enemy.blockFrequency_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_randomActual;
        enemy.stayOnBlockMin_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_randomActual;
        enemy.stayOnBlockMax_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_randomActual;
        enemy.attackRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_randomActual;
        enemy.attackFrequency_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_randomActual;
        enemy.attacksIgnoreRestrictRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_randomActual;
        enemy.attacksReservedRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_randomActual;
        enemy.attacks1Ratio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_randomActual;
        enemy.attacks2Ratio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_randomActual;
        enemy.unbreakableAttacksRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_randomActual;
        enemy.reactionRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_randomActual;
        enemy.reactionIgnoreRestrictRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_randomActual;
        enemy.reactionBlockRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_randomActual;
        enemy.reactionAttackRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_randomActual;
        enemy.reactionAttack1_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_randomActual;
        enemy.reactionAttack2_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_randomActual;
        enemy.useAIForceRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_randomActual;
        enemy.restrictRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_randomActual;
        enemy.maxSameAttacksPerOneTime_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_randomActual;
        enemy.maxAttacks1PerOneTime_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_randomActual;
        enemy.maxAttacks2PerOneTime_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_randomActual;
        enemy.maxBlockAttacksPerOneTime_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_randomActual;
        enemy.maxReactionAttacksPerOneTime_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_randomActual;
        enemy.missedHitsRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_randomActual;
        enemy.maxMissedHits_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_randomActual;
        enemy.mhBlockRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_randomActual;
        enemy.mhAttackRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_randomActual;
        enemy.mhReactionRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_randomActual;
        enemy.mhUseAIForce_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_randomActual;
        enemy.maxMissedHitsB_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_randomActual;
        enemy.mhbAttackRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_randomActual;
        enemy.mhbReactionRatio_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_randomActual;
        enemy.mhbUseAIForce_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_randomActual;
        enemy.maxMissedHitsA_randomActual = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_randomActual;
        // _abs block, again 39 lines. ruleBF2_abs near the end is a separate single member and is
        // not part of this block.
        enemy.armour_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_abs;
        enemy.shieldArmor_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_abs;
        enemy.attackPower_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_abs;
        enemy.speed_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_abs;
        enemy.blockRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_abs;
        enemy.blockFrequency_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_abs;
        enemy.stayOnBlockMin_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_abs;
        enemy.stayOnBlockMax_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_abs;
        enemy.attackRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_abs;
        enemy.attackFrequency_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_abs;
        enemy.attacksIgnoreRestrictRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_abs;
        enemy.attacksReservedRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_abs;
        enemy.attacks1Ratio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_abs;
        enemy.attacks2Ratio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_abs;
        enemy.unbreakableAttacksRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_abs;
        enemy.reactionRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_abs;
        enemy.reactionIgnoreRestrictRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_abs;
        enemy.reactionBlockRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_abs;
        enemy.reactionAttackRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_abs;
        enemy.reactionAttack1_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_abs;
        enemy.reactionAttack2_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_abs;
        enemy.useAIForceRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_abs;
        enemy.restrictRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_abs;
        enemy.maxSameAttacksPerOneTime_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_abs;
        enemy.maxAttacks1PerOneTime_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_abs;
        enemy.maxAttacks2PerOneTime_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_abs;
        enemy.maxBlockAttacksPerOneTime_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_abs;
        enemy.maxReactionAttacksPerOneTime_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_abs;
        enemy.missedHitsRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_abs;
        enemy.maxMissedHits_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_abs;
        enemy.mhBlockRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_abs;
        enemy.mhAttackRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_abs;
        enemy.mhReactionRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_abs;
        enemy.mhUseAIForce_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_abs;
        enemy.maxMissedHitsB_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_abs;
        enemy.mhbAttackRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_abs;
        enemy.mhbReactionRatio_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_abs;
        enemy.mhbUseAIForce_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_abs;
        enemy.maxMissedHitsA_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_abs;
        // _offset block. It is separate from the _localOffset and _rule7_localOffset blocks below
        // and from the single sourceOffset near the top. Each kind has its own profile members, so
        // a change to one kind on the fighter leaves the others as they were.
        enemy.armour_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_offset;
        enemy.shieldArmor_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_offset;
        enemy.attackPower_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_offset;
        enemy.speed_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_offset;
        enemy.blockRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_offset;
        enemy.blockFrequency_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_offset;
        enemy.stayOnBlockMin_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_offset;
        enemy.stayOnBlockMax_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_offset;
        enemy.attackRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_offset;
        enemy.attackFrequency_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_offset;
        enemy.attacksIgnoreRestrictRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_offset;
        enemy.attacksReservedRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_offset;
        enemy.attacks1Ratio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_offset;
        enemy.attacks2Ratio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_offset;
        enemy.unbreakableAttacksRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_offset;
        enemy.reactionRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_offset;
        enemy.reactionIgnoreRestrictRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_offset;
        enemy.reactionBlockRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_offset;
        enemy.reactionAttackRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_offset;
        enemy.reactionAttack1_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_offset;
        enemy.reactionAttack2_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_offset;
        enemy.useAIForceRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_offset;
        enemy.restrictRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_offset;
        enemy.maxSameAttacksPerOneTime_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_offset;
        enemy.maxAttacks1PerOneTime_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_offset;
        enemy.maxAttacks2PerOneTime_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_offset;
        enemy.maxBlockAttacksPerOneTime_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_offset;
        enemy.maxReactionAttacksPerOneTime_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_offset;
        enemy.missedHitsRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_offset;
        enemy.maxMissedHits_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_offset;
        enemy.mhBlockRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_offset;
        enemy.mhAttackRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_offset;
        enemy.mhReactionRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_offset;
        enemy.mhUseAIForce_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_offset;
        enemy.maxMissedHitsB_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_offset;
        enemy.mhbAttackRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_offset;
        enemy.mhbReactionRatio_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_offset;
        enemy.mhbUseAIForce_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_offset;
        enemy.maxMissedHitsA_offset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_offset;
        // _rules_k block, one per-stat value for each of the 39 names. The rule-level rule1_k,
        // rule2_k, rule7_k and ruleBF1_k are separate members copied after the last block. Both
        // the per-stat and the rule-level values reach the profile.
        enemy.armour_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_rules_k;
        enemy.shieldArmor_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_rules_k;
        enemy.attackPower_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_rules_k;
        enemy.speed_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_rules_k;
        enemy.blockRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_rules_k;
        enemy.blockFrequency_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_rules_k;
        enemy.stayOnBlockMin_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_rules_k;
        enemy.stayOnBlockMax_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_rules_k;
        enemy.attackRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_rules_k;
        enemy.attackFrequency_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_rules_k;
        enemy.attacksIgnoreRestrictRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_rules_k;
        enemy.attacksReservedRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_rules_k;
        enemy.attacks1Ratio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_rules_k;
        enemy.attacks2Ratio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_rules_k;
        enemy.unbreakableAttacksRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_rules_k;
        enemy.reactionRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_rules_k;
        enemy.reactionIgnoreRestrictRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_rules_k;
        enemy.reactionBlockRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_rules_k;
        enemy.reactionAttackRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_rules_k;
        enemy.reactionAttack1_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_rules_k;
        enemy.reactionAttack2_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_rules_k;
        enemy.useAIForceRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_rules_k;
        enemy.restrictRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_rules_k;
        enemy.maxSameAttacksPerOneTime_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_rules_k;
        enemy.maxAttacks1PerOneTime_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_rules_k;
        enemy.maxAttacks2PerOneTime_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_rules_k;
        enemy.maxBlockAttacksPerOneTime_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_rules_k;
        enemy.maxReactionAttacksPerOneTime_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_rules_k;
        enemy.missedHitsRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_rules_k;
        enemy.maxMissedHits_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_rules_k;
        enemy.mhBlockRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_rules_k;
        enemy.mhAttackRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_rules_k;
        enemy.mhReactionRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_rules_k;
        enemy.mhUseAIForce_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_rules_k;
        enemy.maxMissedHitsB_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_rules_k;
        enemy.mhbAttackRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_rules_k;
        enemy.mhbReactionRatio_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_rules_k;
        enemy.mhbUseAIForce_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_rules_k;
        enemy.maxMissedHitsA_rules_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_rules_k;
        // _minLimit block. The minimums are copied here and the maximums in the next block, one
        // member at a time. A _minLimit is never compared with its _maxLimit, so a pair whose
        // minimum exceeds its maximum on the fighter is stored that way.
        enemy.armour_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_minLimit;
        enemy.shieldArmor_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_minLimit;
        enemy.attackPower_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_minLimit;
        enemy.speed_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_minLimit;
        enemy.blockRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_minLimit;
        enemy.blockFrequency_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_minLimit;
        enemy.stayOnBlockMin_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_minLimit;
        enemy.stayOnBlockMax_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_minLimit;
        enemy.attackRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_minLimit;
        enemy.attackFrequency_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_minLimit;
        enemy.attacksIgnoreRestrictRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_minLimit;
        enemy.attacksReservedRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_minLimit;
        enemy.attacks1Ratio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_minLimit;
        enemy.attacks2Ratio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_minLimit;
        enemy.unbreakableAttacksRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_minLimit;
        enemy.reactionRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_minLimit;
        enemy.reactionIgnoreRestrictRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_minLimit;
        enemy.reactionBlockRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_minLimit;
        enemy.reactionAttackRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_minLimit;
        enemy.reactionAttack1_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_minLimit;
        enemy.reactionAttack2_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_minLimit;
        enemy.useAIForceRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_minLimit;
        enemy.restrictRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_minLimit;
        enemy.maxSameAttacksPerOneTime_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_minLimit;
        enemy.maxAttacks1PerOneTime_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_minLimit;
        enemy.maxAttacks2PerOneTime_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_minLimit;
        enemy.maxBlockAttacksPerOneTime_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_minLimit;
        enemy.maxReactionAttacksPerOneTime_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_minLimit;
        enemy.missedHitsRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_minLimit;
        enemy.maxMissedHits_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_minLimit;
        enemy.mhBlockRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_minLimit;
        enemy.mhAttackRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_minLimit;
        enemy.mhReactionRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_minLimit;
        enemy.mhUseAIForce_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_minLimit;
        enemy.maxMissedHitsB_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_minLimit;
        enemy.mhbAttackRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_minLimit;
        enemy.mhbReactionRatio_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_minLimit;
        enemy.mhbUseAIForce_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_minLimit;
        enemy.maxMissedHitsA_minLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_minLimit;
        // _maxLimit block, in the same order as _minLimit. Line k of this block and line k of the
        // previous one belong to the same stat. For example, the first line of each is armour and
        // the 24th is maxSameAttacksPerOneTime.
        enemy.armour_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_maxLimit;
        enemy.shieldArmor_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_maxLimit;
        enemy.attackPower_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_maxLimit;
        enemy.speed_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_maxLimit;
        enemy.blockRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_maxLimit;
        enemy.blockFrequency_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_maxLimit;
        enemy.stayOnBlockMin_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_maxLimit;
        enemy.stayOnBlockMax_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_maxLimit;
        enemy.attackRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_maxLimit;
        enemy.attackFrequency_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_maxLimit;
        enemy.attacksIgnoreRestrictRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_maxLimit;
        enemy.attacksReservedRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_maxLimit;
        enemy.attacks1Ratio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_maxLimit;
        enemy.attacks2Ratio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_maxLimit;
        enemy.unbreakableAttacksRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_maxLimit;
        enemy.reactionRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_maxLimit;
        enemy.reactionIgnoreRestrictRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_maxLimit;
        enemy.reactionBlockRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_maxLimit;
        enemy.reactionAttackRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_maxLimit;
        enemy.reactionAttack1_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_maxLimit;
        enemy.reactionAttack2_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_maxLimit;
        enemy.useAIForceRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_maxLimit;
        enemy.restrictRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_maxLimit;
        enemy.maxSameAttacksPerOneTime_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_maxLimit;
        enemy.maxAttacks1PerOneTime_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_maxLimit;
        enemy.maxAttacks2PerOneTime_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_maxLimit;
        enemy.maxBlockAttacksPerOneTime_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_maxLimit;
        enemy.maxReactionAttacksPerOneTime_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_maxLimit;
        enemy.missedHitsRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_maxLimit;
        enemy.maxMissedHits_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_maxLimit;
        enemy.mhBlockRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_maxLimit;
        enemy.mhAttackRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_maxLimit;
        enemy.mhReactionRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_maxLimit;
        enemy.mhUseAIForce_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_maxLimit;
        enemy.maxMissedHitsB_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_maxLimit;
        enemy.mhbAttackRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_maxLimit;
        enemy.mhbReactionRatio_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_maxLimit;
        enemy.mhbUseAIForce_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_maxLimit;
        enemy.maxMissedHitsA_maxLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_maxLimit;
        // _localOffset block. The next block uses the same names with rule7_ before localOffset.
        // The two write different profile members, so neither overwrites the other.
        enemy.armour_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_localOffset;
        enemy.shieldArmor_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_localOffset;
        enemy.attackPower_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_localOffset;
        enemy.speed_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_localOffset;
        enemy.blockRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_localOffset;
        enemy.blockFrequency_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_localOffset;
        enemy.stayOnBlockMin_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_localOffset;
        enemy.stayOnBlockMax_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_localOffset;
        enemy.attackRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_localOffset;
        enemy.attackFrequency_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_localOffset;
        enemy.attacksIgnoreRestrictRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_localOffset;
        enemy.attacksReservedRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_localOffset;
        enemy.attacks1Ratio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_localOffset;
        enemy.attacks2Ratio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_localOffset;
        enemy.unbreakableAttacksRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_localOffset;
        enemy.reactionRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_localOffset;
        enemy.reactionIgnoreRestrictRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_localOffset;
        enemy.reactionBlockRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_localOffset;
        enemy.reactionAttackRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_localOffset;
        enemy.reactionAttack1_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_localOffset;
        enemy.reactionAttack2_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_localOffset;
        enemy.useAIForceRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_localOffset;
        enemy.restrictRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_localOffset;
        enemy.maxSameAttacksPerOneTime_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_localOffset;
        enemy.maxAttacks1PerOneTime_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_localOffset;
        enemy.maxAttacks2PerOneTime_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_localOffset;
        enemy.maxBlockAttacksPerOneTime_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_localOffset;
        enemy.maxReactionAttacksPerOneTime_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_localOffset;
        enemy.missedHitsRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_localOffset;
        enemy.maxMissedHits_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_localOffset;
        enemy.mhBlockRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_localOffset;
        enemy.mhAttackRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_localOffset;
        enemy.mhReactionRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_localOffset;
        enemy.mhUseAIForce_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_localOffset;
        enemy.maxMissedHitsB_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_localOffset;
        enemy.mhbAttackRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_localOffset;
        enemy.mhbReactionRatio_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_localOffset;
        enemy.mhbUseAIForce_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_localOffset;
        enemy.maxMissedHitsA_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_localOffset;
        // _rule7_localOffset block, the last of the ten. Like the others it ends at
        // maxMissedHitsA. The members after it are single settings with no per-stat copies.
        enemy.armour_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.armour_rule7_localOffset;
        enemy.shieldArmor_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.shieldArmour_rule7_localOffset;
        enemy.attackPower_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackPower_rule7_localOffset;
        enemy.speed_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.speed_rule7_localOffset;
        enemy.blockRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockRatio_rule7_localOffset;
        enemy.blockFrequency_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.blockFrequency_rule7_localOffset;
        enemy.stayOnBlockMin_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMin_rule7_localOffset;
        enemy.stayOnBlockMax_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.stayOnBlockMax_rule7_localOffset;
        enemy.attackRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackRatio_rule7_localOffset;
        enemy.attackFrequency_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attackFrequency_rule7_localOffset;
        enemy.attacksIgnoreRestrictRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksIgnoreRestrictRatio_rule7_localOffset;
        enemy.attacksReservedRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacksReservedRatio_rule7_localOffset;
        enemy.attacks1Ratio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks1Ratio_rule7_localOffset;
        enemy.attacks2Ratio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.attacks2Ratio_rule7_localOffset;
        enemy.unbreakableAttacksRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.unbreakableAttacksRatio_rule7_localOffset;
        enemy.reactionRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionRatio_rule7_localOffset;
        enemy.reactionIgnoreRestrictRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionIgnoreRestrictRatio_rule7_localOffset;
        enemy.reactionBlockRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionBlockRatio_rule7_localOffset;
        enemy.reactionAttackRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttackRatio_rule7_localOffset;
        enemy.reactionAttack1_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack1_rule7_localOffset;
        enemy.reactionAttack2_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.reactionAttack2_rule7_localOffset;
        enemy.useAIForceRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.useAIForceRatio_rule7_localOffset;
        enemy.restrictRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.restrictRatio_rule7_localOffset;
        enemy.maxSameAttacksPerOneTime_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxSameAttacksPerOneTime_rule7_localOffset;
        enemy.maxAttacks1PerOneTime_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks1PerOneTime_rule7_localOffset;
        enemy.maxAttacks2PerOneTime_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxAttacks2PerOneTime_rule7_localOffset;
        enemy.maxBlockAttacksPerOneTime_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxBlockAttacksPerOneTime_rule7_localOffset;
        enemy.maxReactionAttacksPerOneTime_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxReactionAttacksPerOneTime_rule7_localOffset;
        enemy.missedHitsRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.missedHitsRatio_rule7_localOffset;
        enemy.maxMissedHits_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHits_rule7_localOffset;
        enemy.mhBlockRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhBlockRatio_rule7_localOffset;
        enemy.mhAttackRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhAttackRatio_rule7_localOffset;
        enemy.mhReactionRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhReactionRatio_rule7_localOffset;
        enemy.mhUseAIForce_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhUseAIForce_rule7_localOffset;
        enemy.maxMissedHitsB_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsB_rule7_localOffset;
        enemy.mhbAttackRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbAttackRatio_rule7_localOffset;
        enemy.mhbReactionRatio_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbReactionRatio_rule7_localOffset;
        enemy.mhbUseAIForce_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.mhbUseAIForce_rule7_localOffset;
        enemy.maxMissedHitsA_rule7_localOffset = GameplayController.runtime.fighters.enemyFighter.enemyStats.maxMissedHitsA_rule7_localOffset;
        // ruleBF1_k and the six ruleBF2 members are single values. All are copied unconditionally,
        // whatever ruleBF2_useCorrectSource or ruleBF2_useRule7 hold. The profile therefore gets
        // every one of them, and ruleBF2_correctSourcePercent is not limited to any range here.
        enemy.ruleBF1_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.ruleBF1_k;
        enemy.ruleBF2_overallTime = GameplayController.runtime.fighters.enemyFighter.enemyStats.ruleBF2_overallTime;
        enemy.ruleBF2_looses = GameplayController.runtime.fighters.enemyFighter.enemyStats.ruleBF2_looses;
        enemy.ruleBF2_useCorrectSource = GameplayController.runtime.fighters.enemyFighter.enemyStats.ruleBF2_useCorrectSource;
        enemy.ruleBF2_correctSourcePercent = GameplayController.runtime.fighters.enemyFighter.enemyStats.ruleBF2_correctSourcePercent;
        enemy.ruleBF2_abs = GameplayController.runtime.fighters.enemyFighter.enemyStats.ruleBF2_abs;
        enemy.ruleBF2_useRule7 = GameplayController.runtime.fighters.enemyFighter.enemyStats.ruleBF2_useRule7;
        // rule1_k, then rule2_k with its comp members. Each comp name comes as a pair, with and
        // without a trailing S, for example rule2_compAFreq and rule2_compAFreqS. Both members of
        // all four pairs are copied.
        enemy.rule1_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule1_k;
        enemy.rule2_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_k;
        enemy.rule2_compAFreq = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_compAFreq;
        enemy.rule2_compAFreqS = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_compAFreqS;
        enemy.rule2_compA1R = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_compA1R;
        enemy.rule2_compA1RS = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_compA1RS;
        enemy.rule2_compA2R = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_compA2R;
        enemy.rule2_compA2RS = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_compA2RS;
        enemy.rule2_compBAFreq = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_compBAFreq;
        enemy.rule2_compBAFreqS = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule2_compBAFreqS;
        // The rule7 settings close the field-by-field copy. rule7_maxPercentCorrectForSource is
        // distinct from maxPercentForCorrection near the top, and both are kept in the profile.
        enemy.rule7_healthLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule7_healthLimit;
        enemy.rule7_maxPercentCorrectForSource = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule7_maxPercentCorrectForSource;
        enemy.rule7_timeForMoveActualToLimit = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule7_timeForMoveActualToLimit;
        enemy.rule7_k = GameplayController.runtime.fighters.enemyFighter.enemyStats.rule7_k;

        // corrInfo is the one member not taken from enemyStats. Each call constructs a new
        // AICorrectionInfo from the fighter's ai and replaces the object the profile held. Code
        // still holding the previous corrInfo does not see this save's state. What the constructor
        // takes from ai is decided inside AICorrectionInfo.
        enemy.corrInfo = new AICorrectionInfo(GameplayController.runtime.fighters.enemyFighter.ai);

        // The slot is found by name, not by reference: FindIndex returns the index of the first
        // entry whose enemyName equals the profile's. With entries named A, B, C and the profile
        // named C, curEnemyNum becomes 2. With two entries named B at indices 1 and 3, it becomes
        // 1, and only that entry is replaced. With no match it becomes -1. curEnemyNum is a field,
        // so the index stays after the call.
        curEnemyNum = GlobalDataKeeper.runtime.enemies.FindIndex(a => a.enemyName == enemy.enemyName);
        // A curEnemyNum of -1 makes this indexer throw ArgumentOutOfRangeException. By then every
        // copy above has been made, but the list, the selection and the database are not updated.
        // Otherwise the profile, a reference type, now fills the slot. The list entry and the
        // enemy field then refer to one object. If the slot already held that object, the write
        // changes nothing. If it held another object with the same name, that object leaves the
        // list.
        GlobalDataKeeper.runtime.enemies[curEnemyNum] = enemy;
        // After the line above, reading back from the list yields the same object as enemy. The
        // selection therefore ends up referring to the profile just updated, not to a copy.
        // select.enemy must already exist; this line only replaces its enemy member.
        select.enemy.enemy = GlobalDataKeeper.runtime.enemies[curEnemyNum];
        // The list is then written to the config base, so the enemy is kept after a restart.
        SQLSaver.OpenDB(SQLSaver.DBPath_config);
        // SaveEnemies is called while the database opened at DBPath_config on the line above is
        // open. It takes no argument, so what it writes is decided by GlobalDataKeeper.runtime. By
        // now its enemies list holds the updated profile in the slot found above.
        GlobalDataKeeper.runtime.SaveEnemies();
        // CloseDB comes straight after SaveEnemies, so the config database is open only for this
        // one save. A later call to this method opens it again before saving.
        SQLSaver.CloseDB();
    }
}
