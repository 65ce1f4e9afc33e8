using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Opens the levels and tournaments whose unlock rule the selected profile now meets.
/// </summary>
public class UnlockProgressHelper : MonoBehaviour
{
    /// <summary>
    /// Passes the groups whose levels are all passed, then walks the whole progress tree. A locked
    /// element whose rule names any requirement, and meets every group of them, is unlocked, marked
    /// new (up through its tournaments) and stamped with the unlock time. A rule that names nothing
    /// opens nothing here.
    /// </summary>
    public void CheckLockedStuff()
    {
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        PassGroups(profile.levelsProgress);
        List<BaseProgressElement> open = new List<BaseProgressElement>(profile.levelsProgress);
        while (open.Count > 0)
        {
            BaseProgressElement element = open[0];
            open.RemoveAt(0);
            if (element is ProgressTournament)
            {
                open.AddRange(((ProgressTournament)element).children);
            }
            if (element.unlocked)
            {
                continue;
            }

            LevelUnlockRule rule = GlobalDataKeeper.runtime.levelsDict[element.id].unlockRule;
            if (IsRuleMet(rule, profile))
            {
                element.unlocked = true;
                element.SetNew(true);
                element.stats.unlockTime = DateTime.UtcNow.ToString();
            }
        }
    }

    /// <summary>
    /// A group (tournament) whose levels are all passed is passed itself (PassLevel), inner groups
    /// first, so that the rules asking for it open below.
    /// </summary>
    static void PassGroups(IEnumerable<BaseProgressElement> elements)
    {
        foreach (ProgressTournament group in elements.OfType<ProgressTournament>())
        {
            PassGroups(group.children);
            if (!group.passed && group.children.Count > 0 && group.children.All(a => a.passed))
            {
                group.PassLevel();
            }
        }
    }

    /// <summary>
    /// Each group of requirements counts only when its condition is set: And wants all of the
    /// group, Or any one of it. Every group that counts has to hold.
    /// </summary>
    static bool IsRuleMet(LevelUnlockRule rule, BaseProfile profile)
    {
        if (rule.medalsCurrencyCondition == RuleCondition.NONE && rule.itemsCondition == RuleCondition.NONE
            && rule.tournamentsCondition == RuleCondition.NONE && rule.levelsCondition == RuleCondition.NONE
            && rule.fullVersionCondition == RuleCondition.NONE)
        {
            return false;
        }

        if (rule.medalsCurrencyCondition != RuleCondition.NONE)
        {
            List<bool> money = new List<bool>();
            if (rule.medalsNeed > 0)
            {
                money.Add(profile.medalsCount >= rule.medalsNeed);
            }
            if (rule.goldNeed > 0)
            {
                money.Add(profile.goldCount >= rule.goldNeed);
            }
            if (rule.silverNeed > 0)
            {
                money.Add(profile.silverCount >= rule.silverNeed);
            }
            if (!Holds(rule.medalsCurrencyCondition, money))
            {
                return false;
            }
        }

        if (rule.itemsCondition != RuleCondition.NONE)
        {
            List<bool> items = new List<bool>();
            for (int i = 0; i < rule.itemsIDs.Count; i++)
            {
                BaseItem item = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == rule.itemsIDs[i]);
                // itemWeared[i] asks for the item to be worn; otherwise owning it is enough.
                items.Add(rule.itemWeared[i]
                    ? profile.itemsWearedNames.Contains(item.itemName)
                    : profile.itemsBoughtNames.Contains(item.itemName));
            }
            if (!Holds(rule.itemsCondition, items))
            {
                return false;
            }
        }

        if (rule.tournamentsCondition != RuleCondition.NONE
            && !Holds(rule.tournamentsCondition, ProgressReached(rule.tournamentsIDs, rule.tournamentPassed, profile)))
        {
            return false;
        }

        if (rule.levelsCondition != RuleCondition.NONE
            && !Holds(rule.levelsCondition, ProgressReached(rule.levelsIDs, rule.levelPassed, profile)))
        {
            return false;
        }

        if (rule.fullVersionCondition != RuleCondition.NONE && !profile.fullVersionBought)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// For each id: passed when its flag asks for a pass, otherwise unlocked.
    /// </summary>
    static List<bool> ProgressReached(List<string> ids, List<bool> mustPass, BaseProfile profile)
    {
        List<bool> reached = new List<bool>();
        for (int i = 0; i < ids.Count; i++)
        {
            BaseProgressElement element = profile.GetProgressElement(ids[i]);
            reached.Add(mustPass[i] ? element.passed : element.unlocked);
        }
        return reached;
    }

    static bool Holds(RuleCondition condition, List<bool> requirements)
    {
        if (condition == RuleCondition.Or)
        {
            return requirements.Contains(true);
        }
        return !requirements.Contains(false);
    }
}
