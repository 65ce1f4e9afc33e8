/*
 * Base for daily tasks: each subclass reports whether it is complete, its progress as a float and
 * a progress text. GetTaskFromSettings picks the subclass from the settings' Category string and
 * passes the settings to its constructor. Init and DeInit are empty hooks that subclasses may
 * override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class DailyTask
{
    public abstract bool IsCompleted();
    public abstract float GetProgress();
    public abstract string GetProgressText();

    public DailyTask()
    {

    }

    /// <summary>
    /// Copies only the id, category and rewards; Description and MessageOnTakeReward are left
    /// unset.
    /// </summary>
    public DailyTask(DailyTaskSettingsData settings)
    {
        TaskId = settings.TaskId;
        Category = settings.Category;
        Rewards = settings.Rewards;
    }

    public string TaskId { get; set; }
    public string Category { get; set; }
    public string Description { get; set; }
    public string MessageOnTakeReward { get; set; }
    public IList<KeyValuePair<RewardType, object>> Rewards { get; set; }

    public static DailyTask GetTaskFromSettings(DailyTaskSettingsData settings)
    {
        // Exact, case-sensitive match; an unknown category, including the empty one Deserialize
        // gives when the key is missing, throws ArgumentException, and a null Category throws
        // before the comparison.
        if (settings.Category.Equals("KillTheChicken"))
        {
            return new KillTheChickenDailyTask(settings);
        }
        else if (settings.Category.Equals("WinNArenaFights"))
        {
            return new WinNArenaFightsDailyTask(settings);
        }
        else if (settings.Category.Equals("WinNArenaFightsInARow"))
        {
            return new WinNArenaFightsInARowDailyTask(settings);
        }
        else if (settings.Category.Equals("FightNTimesOnKStake"))
        {
            return new FightNTimesOnKStakeDailyTask(settings);
        }
        else if (settings.Category.Equals("FightInLANNTimes"))
        {
            return new FightInLanNTimesDailyTask(settings);
        }
        else
        {
            throw new ArgumentException("Unknown daily task category: " + settings.Category);
        }
    }

    public virtual void Init()
    {

    }

    public virtual void DeInit()
    {

    }
}
