/*
 * Turns the two fighters' attack, armour and shield armour into four square-root damage
 * coefficients, then uses them in CountDamage to work out one hit. The coefficients depend on
 * which state is chosen and are scaled by global factors from GameplayController and then clamped.
 * CountDamage recomputes the coefficients on every call, so the fighters' current stats are always
 * used. The static methods rate equipment by item multiplier and speed from GlobalDataKeeper data,
 * and can pick the visible item of a type whose rating is closest to a target.
 */
using System.Linq;
using UnityEngine;

public class GamePlayMath
{
    /// <summary>
    /// Fetched from GameplayController on first use, not in a constructor.
    /// </summary>
    GamePlayFighters fighters;

    public float k_profileAttackToIdle;
    public float k_profileAttackToBlock;

    public float k_enemyAttackToIdle;
    public float k_enemyAttackToBlock;



    /// <summary>
    /// Each coefficient is sqrt(attack / defence). Against blocking, the defence is (shieldArmour +
    /// armour) / k_Block. Example: attack 100 and armour 25 give an idle coefficient of 2; with
    /// shieldArmour 25 and k_Block 2 the defence is 25, so the block coefficient is also 2.
    /// </summary>
    public void CountFightersParams()
    {
        if (fighters == null) { fighters = GameplayController.runtime.fighters; }
        if (!GameplayController.runtime.IsPvPAndNotBotSession)
        {
            // Outside PvP the profile side uses profileFighter and enemyFighter. In PvP the same
            // fields take fighter1 as the profile side and fighter2 as the enemy side.
            k_profileAttackToIdle = Mathf.Sqrt(fighters.profileFighter.attack / fighters.enemyFighter.armour);
            k_enemyAttackToIdle = Mathf.Sqrt(fighters.enemyFighter.attack / fighters.profileFighter.armour);
            k_profileAttackToBlock = Mathf.Sqrt(fighters.profileFighter.attack / ((fighters.enemyFighter.shieldArmour + fighters.enemyFighter.armour) / GameplayController.runtime.k_Block));
            if (GameplayController.runtime.IsSurvivalMode)
            {
                // In survival mode the enemy's coefficient against a blocking profile is 0. Enemy
                // hits that go through the Block branch therefore deal 0, and the Attack and
                // AttackBlock branches lose their block component.
                k_enemyAttackToBlock = 0;
            }
            else
            {
                k_enemyAttackToBlock = Mathf.Sqrt(fighters.enemyFighter.attack / ((fighters.profileFighter.shieldArmour + fighters.profileFighter.armour) / GameplayController.runtime.k_Block));
            }
        }
        else
        {
            k_profileAttackToIdle = Mathf.Sqrt(fighters.fighter1.attack / fighters.fighter2.armour);
            k_enemyAttackToIdle = Mathf.Sqrt(fighters.fighter2.attack / fighters.fighter1.armour);
            k_profileAttackToBlock = Mathf.Sqrt(fighters.fighter1.attack / ((fighters.fighter2.shieldArmour + fighters.fighter2.armour) / GameplayController.runtime.k_Block));
            k_enemyAttackToBlock = Mathf.Sqrt(fighters.fighter2.attack / ((fighters.fighter1.shieldArmour + fighters.fighter1.armour) / GameplayController.runtime.k_Block));
        }
    }

    //-----------------------------------------------------------------------------------------------------------------
    //Расчет урона, который наносится в конкретном случае
    //-----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Расчет урона, который наносится в конкретном случае
    /// </summary>
    public float CountDamage(CharState charState, AnimationSet set, CharState oppState, bool isEnemyAttacking)
    {
        // Coefficients are refreshed before the side is picked. isEnemyAttacking chooses the
        // enemy-side or profile-side pair.
        CountFightersParams();
        float k_attackToIdle = isEnemyAttacking ? k_enemyAttackToIdle : k_profileAttackToIdle;
        float k_attackToBlock = isEnemyAttacking ? k_enemyAttackToBlock : k_profileAttackToBlock;
        float dmg = 0;
        if (set == null)
            return 0;
        // charState selects the base formula. An Attack state counts as Idle, and an AttackBlock
        // state as Block, when the enemy attacks and fighter2 is AI-forced.
        if (charState == CharState.Idle ||
            (isEnemyAttacking && fighters.fighter2.isAIForced && charState == CharState.Attack)
            )
        {
            // Example: a coefficient of 2 and set.multiplyer 4 give 2 * sqrt(4) = 4 before
            // oppState scaling, the global factors and the clamp to maxDamageIdle.
            dmg = k_attackToIdle * Mathf.Sqrt(set.multiplyer);
            if (oppState == CharState.AttackBlock || oppState == CharState.Block)
            {
                dmg *= GameplayController.runtime.k_BlockAttack;
            }
            dmg *= GameplayController.runtime.koef_Common * GameplayController.runtime.koef_curLevel;
            dmg = Mathf.Clamp(dmg, 0, GameplayController.runtime.maxDamageIdle);
        }
        else if (
            charState == CharState.Block ||
            (isEnemyAttacking && fighters.fighter2.isAIForced && charState == CharState.AttackBlock)
            )
        {
            // This branch clamps to maxDamageBlock both before and after the oppState and global
            // scaling.
            dmg = Mathf.Clamp(k_attackToBlock
                                    * Mathf.Sqrt(set.multiplyer)
                                    , 0, GameplayController.runtime.maxDamageBlock);
            if (oppState == CharState.AttackBlock || oppState == CharState.Block)
            {
                dmg *= GameplayController.runtime.k_BlockAttack;
            }
            dmg *= GameplayController.runtime.koef_Common * GameplayController.runtime.koef_curLevel;
            dmg = Mathf.Clamp(dmg, 0, GameplayController.runtime.maxDamageBlock);
        }
        else if (charState == CharState.Attack)
        {
            if (oppState == CharState.Attack || oppState == CharState.Idle)
            {
                // Example: idle coefficient 2, block coefficient 1 and multiplyer 4 give 4 and 2.
                // Their average is 3, and averaging 3 with the block value gives 2.5, so the block
                // value counts for three quarters.
                float dmgIdle = k_attackToIdle * Mathf.Sqrt(set.multiplyer);
                float dmgBlock = k_attackToBlock * Mathf.Sqrt(set.multiplyer);
                float averageDmgAttack = (dmgIdle + dmgBlock) / 2;
                dmg = (averageDmgAttack + dmgBlock) / 2;
            }
            else
            {
                // When oppState is neither Attack nor Idle, both parts are scaled by k_BlockAttack
                // before they are averaged.
                float dmgIdle = k_attackToIdle * Mathf.Sqrt(set.multiplyer) * GameplayController.runtime.k_BlockAttack;
                float dmgBlock = k_attackToBlock * Mathf.Sqrt(set.multiplyer) * GameplayController.runtime.k_BlockAttack;
                float averageDmgAttackBlock = (dmgIdle + dmgBlock) / 2;
                dmg = (averageDmgAttackBlock + dmgBlock) / 2;
            }
            dmg *= GameplayController.runtime.koef_Common * GameplayController.runtime.koef_curLevel;
            dmg = Mathf.Clamp(dmg, 0, GameplayController.runtime.maxDamageIdle);
        }
        else if (charState == CharState.AttackBlock)
        {
            if (oppState == CharState.Attack || oppState == CharState.Idle)
            {
                float dmgIdle = k_attackToIdle * Mathf.Sqrt(set.multiplyer);
                float dmgBlock = k_attackToBlock * Mathf.Sqrt(set.multiplyer);
                // Here the plain average is used. With the numbers traced above this gives 3,
                // against 2.5 in the Attack branch, and the result is clamped to maxDamageBlock
                // instead of maxDamageIdle.
                dmg = (dmgIdle + dmgBlock) / 2;
            }
            else
            {
                float dmgIdle = k_attackToIdle * Mathf.Sqrt(set.multiplyer) * GameplayController.runtime.k_BlockAttack;
                float dmgBlock = k_attackToBlock * Mathf.Sqrt(set.multiplyer) * GameplayController.runtime.k_BlockAttack;
                dmg = (dmgIdle + dmgBlock) / 2;
            }
            dmg *= GameplayController.runtime.koef_Common * GameplayController.runtime.koef_curLevel;
            dmg = Mathf.Clamp(dmg, 0, GameplayController.runtime.maxDamageBlock);
        }
        // Any charState not handled above returns 0.
        return dmg;
    }

    //-----------------------------------------------------------------------------------------------------------------
    //Высчитывает страницу профиля/врага на основе купленного оружия и сета
    //-----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Высчитывает страницу профиля/врага на основе купленного оружия и сета
    /// </summary>
    public static float GetCurrentSelectedPlayerEquipmentRating()
    {
        // Adds up the ratings of the selected profile's worn Cloth, Shield and Sword items. Other
        // item types add nothing.
        BaseItem[] weared = GlobalDataKeeper.runtime.selectedProfile.itemsWeared;
        float rating = 0;
        foreach (BaseItem item in weared)
        {
            if (item.ItemType == ItemType.Cloth || item.ItemType == ItemType.Shield || item.ItemType == ItemType.Sword)
            {
                rating += GetItemRating(item);
            }
        }
        return rating;
    }

    /// <summary>
    /// Gets item rating (in quality and power)
    /// </summary>
    public static float GetItemRating(BaseItem item)
    {
        // Non-cloth items rate as itemMultiplyer + itemSpeed * 10. Example: multiplier 5 and speed
        // 0.3 give 8.
        float r = 0;
        if (item.ItemType == ItemType.Cloth)
        {
            // A cloth item is rated through the items listed in its pack. Each Helmet or Cloth
            // match overwrites r, so the result is the rating of the last such match, and 0 if
            // there is none.
            foreach (string itemInPackId in item.itemsInPack)
            {
                BaseItem loadingItem = GlobalDataKeeper.runtime.items.FirstOrDefault(i => i.id == itemInPackId);
                if (
                    loadingItem.ItemType == ItemType.Helmet ||
                    loadingItem.ItemType == ItemType.Cloth
                    )
                {
                    r = loadingItem.itemMultiplyer + loadingItem.itemSpeed * 10;
                }
            }
        }
        else
        {
            r = item.itemMultiplyer + item.itemSpeed * 10;
        }
        return r;
    }

    /// <summary>
    /// Gets item of type with closest rating
    /// </summary>
    public static BaseItem GetItemWithClosestRating(ItemType type, float rating)
    {
        BaseItem it = null;
        float distance = float.MaxValue;
        foreach (BaseItem item in GlobalDataKeeper.runtime.items)
        {
            if (item.ItemType == type && !item.isHidden)
            {
                // The distance is the absolute difference from the target rating. Because the
                // comparison is strict, the first item found wins a tie. Example: with a target of
                // 10, items rated 8 and 13 are 2 and 3 away, so the 8 is chosen.
                float r = Mathf.Abs(GetItemRating(item) - rating);
                if (r < distance)
                {
                    it = item;
                    distance = r;
                }
            }
        }
        // Null when no visible item of the type exists.
        return it;
    }
}
