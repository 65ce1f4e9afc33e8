/*
 * Keeps a per-day list of daily tasks for the local player and stores it through
 * PersistentDataManager. On start and on request it restores the stored list, or, when the stored
 * generation date is not today, loads task settings from the DailyTasks storage table and builds
 * new tasks with random categories and reward multipliers scaled by the player's challenge wins.
 * Extra tasks can be added on request, limited by a per-UTC-day counter. FinishTask pays a
 * completed task's rewards, removes it and saves locally and, for registered profiles, to the
 * cloud. Every change to the shared m_currentDailyTasks list is followed by SaveTasks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyTasksController : SingletonGameObject<DailyTasksController>
{
    /// <summary>
    /// Passed in place of a null onFail so generation always receives a non-null failure handler.
    /// </summary>
    private static readonly Action<string> emptyFailHandlerAction = delegate {  };

    public const int MinTasksCountToAllowGenerateNewTaskForAd = 1;
    /// <summary>
    /// Number of tasks built by each daily generation, as opposed to additional tasks.
    /// </summary>
    private const int DailyTasksCount = 3;

    /// <summary>
    /// Cap on additional tasks generated per UTC day, checked by IsGeneratingAdditionalTaskAllowed
    /// against the stored counter.
    /// </summary>
    private const int AdditionalTasksAllowedPerDay = 3;

    /// <summary>
    /// A task whose category contains FightInLAN can be generated only after this many days have
    /// passed since the last one.
    /// </summary>
    private const int MinLANFightTaskDelayDays = 7;

    /// <summary>
    /// Shared by every method. It stays null until it is restored from storage or a generation
    /// callback assigns it, and it is saved under the dailyTasks_currentTasks key.
    /// </summary>
    private List<DailyTask> m_currentDailyTasks;

    private void Start()
    {
        // Restores the saved list and calls Init on each task, then checks the date, which may
        // replace the list if it comes from an earlier day.
        List<DailyTask> tasks;
        if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("dailyTasks_currentTasks", out tasks))
        {
            m_currentDailyTasks = tasks;
            foreach (var task in m_currentDailyTasks)
            {
                task.Init();
            }
        }
        GetCurrentDailyTasksList();
    }

    public void GetCurrentDailyTasksList(Action<List<DailyTask>> onComplete = null, Action<string> onFail = null)
    {
        DateTime lastGenerationDate;
        if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("dailyTasks_lastDailyTasksGenerationDate", out lastGenerationDate))
        {
            // The day check uses local time (DateTime.Now), while the additional-task counter and
            // the LAN cooldown use UTC.
            if (lastGenerationDate.Date.Equals(DateTime.Now.Date))
            {
                if (m_currentDailyTasks != null)
                {
                    onComplete.SafeInvoke(m_currentDailyTasks);
                }
                else if ( SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("dailyTasks_currentTasks", out List<DailyTask> currentTasks))
                {
                    m_currentDailyTasks = currentTasks;
                    foreach (var task in m_currentDailyTasks)
                    {
                        task.Init();
                    }
                    onComplete.SafeInvoke(m_currentDailyTasks);
                }else
                {
                    // The date is today but no list exists in memory or storage, so a fresh set of
                    // DailyTasksCount tasks is generated. Unlike the new-day path, completed tasks
                    // are not carried over here.
                    GenerateDailyTasksFromBackendSettings(DailyTasksCount, delegate (List<DailyTask> generatedTasks)
                    {
                        if (m_currentDailyTasks != null)
                        {
                            // Removes unfinished tasks after calling DeInit on each. The i-- keeps
                            // the index on the element that shifted into the removed slot. For
                            // example, in [done, open, open] the loop removes index 1 twice and
                            // leaves [done].
                            for (int i = 0; i < m_currentDailyTasks.Count; i++)
                            {
                                if (!m_currentDailyTasks[i].IsCompleted())
                                {
                                    m_currentDailyTasks[i].DeInit();
                                    m_currentDailyTasks.RemoveAt(i);
                                    i--;
                                }
                            }
                        }

                        m_currentDailyTasks = generatedTasks;

                        SingletonGameObject<PersistentDataManager>.Instance.SetValue("dailyTasks_lastDailyTasksGenerationDate", DateTime.Now);

                        SaveTasks();
                        onComplete.SafeInvoke(m_currentDailyTasks);
                    }, onFail ?? emptyFailHandlerAction);
                }
                return;
            }
        }

        // This path runs when no generation date is stored or the stored date is an earlier day.
        // Completed tasks that have not been claimed yet survive and are placed in front of the
        // newly generated ones.
        GenerateDailyTasksFromBackendSettings(DailyTasksCount, delegate (List<DailyTask> generatedTasks)
        {
            if (m_currentDailyTasks != null)
            {
                for (int i = 0; i < m_currentDailyTasks.Count; i++)
                {
                    if (!m_currentDailyTasks[i].IsCompleted())
                    {
                        m_currentDailyTasks[i].DeInit();
                        m_currentDailyTasks.RemoveAt(i);
                        i--;
                    }
                }
                // For example, one completed old task plus three new ones gives a list of four,
                // with the old task at index 0.
                generatedTasks.InsertRange(0, m_currentDailyTasks);
            }

            m_currentDailyTasks = generatedTasks;

            // The date is written only after generation succeeds, so a failed backend call leaves
            // the old date and the next call tries again.
            SingletonGameObject<PersistentDataManager>.Instance.SetValue("dailyTasks_lastDailyTasksGenerationDate", DateTime.Now);

            SaveTasks();
            onComplete.SafeInvoke(m_currentDailyTasks);
        }, onFail ?? emptyFailHandlerAction);
    }

    public void GenerateAdditionalDailyTasks(int additionalTasksCount, Action<List<DailyTask>> onComplete = null, Action<string> onFail = null)
    {
        // Runs the daily check first, so a new day's generation happens before the extra tasks are
        // appended to that fresh list.
        GetCurrentDailyTasksList(currentTasks =>
        {
            GenerateDailyTasksFromBackendSettings(additionalTasksCount, generatedTasks =>
            {
                if (m_currentDailyTasks == null)
                {
                    m_currentDailyTasks = new List<DailyTask>(additionalTasksCount);
                }
                // The extra tasks are appended after the existing ones. The counter below
                // increases by the requested count, not by how many tasks were actually built.
                m_currentDailyTasks.AddRange(generatedTasks);

                SaveTasks();

                IncreaseTodayGeneratedAdditionalTasksCount(additionalTasksCount);

                onComplete.SafeInvoke(m_currentDailyTasks);
            }, onFail ?? emptyFailHandlerAction);
            
        }, getCurrentTasksError => onFail.SafeInvoke(getCurrentTasksError));
    }

    public bool IsGeneratingAdditionalTaskAllowed()
    {
        // The counter applies only when its stored date is the current UTC date. A missing or
        // older date means no additional tasks have been generated today.
        if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_AdditionalTaskGenerationForAdDate", out DateTime dateTime) &&
            dateTime.Date.Equals(DateTime.UtcNow.Date))
        {
            var gotValue = SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_AdditionalTasksGeneratedToday", out int todayGenerated);

            // A missing count counts as 0. With a stored count of 2, 2 < 3 allows another one, and
            // with 3 it does not.
            return (gotValue ? todayGenerated : 0) < AdditionalTasksAllowedPerDay;
        }

        return true;
    }

    private void IncreaseTodayGeneratedAdditionalTasksCount(int additionalTasksGeneratedCount)
    {
        int currentGeneratedTasksCount = 0;
        // The stored count is carried over only when it belongs to today. Otherwise counting
        // restarts at 0, so a count of 3 from yesterday plus 1 today stores 1.
        if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_AdditionalTaskGenerationForAdDate", out DateTime dateTime) &&
            dateTime.Date.Equals(DateTime.UtcNow.Date))
        {
            SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_AdditionalTasksGeneratedToday", out currentGeneratedTasksCount);
        }

        SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_AdditionalTaskGenerationForAdDate", DateTime.UtcNow.Date);
        SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_AdditionalTasksGeneratedToday", currentGeneratedTasksCount + additionalTasksGeneratedCount);
    }

    public void SaveTasks()
    {
        // Saves the whole list in its current state, so the caller must have finished changing
        // tasks before calling this.
        SingletonGameObject<PersistentDataManager>.Instance.SetValue("dailyTasks_currentTasks", m_currentDailyTasks);
    }

    public void FinishTask(DailyTask task)
    {
        // Only completed tasks can be claimed. Calling this for any other task logs an error and
        // changes nothing.
        if (!task.IsCompleted())
        {
            Debug.LogError("Trying to finish DailyTask that has not been completed");
            return;
        }
        // Rewards are applied and the message is shown before the task is removed, so a task is
        // never removed without its rewards being granted.
        SingletonGameObject<RewardsController>.Instance.ApplyRewards(task.Rewards);
        SingletonGameObject<RewardsController>.Instance.ShowRewardMessage("LabelDailyTaskRewardMessage".Localize(), task.Rewards);
        task.DeInit();

        m_currentDailyTasks.Remove(task);
        SaveTasks();
        // The inventory is saved because the rewards just applied may have changed it.
        GlobalDataKeeper.runtime.SaveSelectedInventory();
        if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
        {
            // The cloud save passes null for success and only logs on failure. The local save
            // above has already happened either way.
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(null, error =>
            {
                Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
            });
        }
    }

    private void GenerateDailyTasksFromBackendSettings(int tasksCount, Action<List<DailyTask>> onComplete = null, Action<string> onFail = null)
    {
        // The empty filter and empty column list request rows from the DailyTasks table without
        // any filtering.
        var filter = new Dictionary<string, object>();
        var columnNames = new List<string>();

        IWService<DataStorageService, IDataStorageManager>.Instance.Manager.GetObjectsWithFilter("DailyTasks", filter, columnNames, (results, error) =>
        {
            if (error != null)
            {
                onFail.SafeInvoke(error);
            }
            else
            {
                // Each storage row is deserialized into one DailyTaskSettingsData, and the full
                // set is then filtered by the profile's challenge wins during generation.
                var allTasksSettings = new List<DailyTaskSettingsData>(results.Count);

                foreach (var set in results)
                {
                    var taskSettings = new DailyTaskSettingsData();
                    taskSettings.Deserialize(set);
                    allTasksSettings.Add(taskSettings);
                }

                var generatedTasks = GenerateTasksFromSettings(allTasksSettings, tasksCount, GlobalDataKeeper.runtime.GetSelectedProfileChallengeWinsCount());
                onComplete.SafeInvoke(generatedTasks);
            }
        });
    }

    private List<DailyTask> GenerateTasksFromSettings(List<DailyTaskSettingsData> settings, int tasksCount, int challengeWinsCount)
    {
        var tasks = new List<DailyTask>(tasksCount);

        // When no LAN generation date is stored, DateTime.MinValue is used, which makes a LAN task
        // allowed immediately.
        var lastLANDate = SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("dailyTasks_lastLANTaskGenerationDate", out DateTime lastDate) ? lastDate : DateTime.MinValue;
        bool lanTaskAllowed = lastLANDate.AddDays(MinLANFightTaskDelayDays) < DateTime.UtcNow;


        // A setting is eligible only if its RequiredChallengeWins is at most the player's wins.
        // LAN settings are matched by a substring test on Category.
        var filteredSettings = settings.FindAll(t => t.RequiredChallengeWins <= challengeWinsCount && (lanTaskAllowed || !t.Category.Contains("FightInLAN")));
        var usedCategories = new List<string>();
        for (int i = 0; i < tasksCount; i++)
        {
            // Each pass chooses from eligible settings whose category has not been used yet, so
            // the generated tasks all have different categories. This needs at least tasksCount
            // distinct eligible categories, because indexing an empty list throws.
            var notUsedCategoryTasks = filteredSettings.FindAll(t => usedCategories.Find(c => c.Equals(t.Category)) == null);
            // The integer overload of Random.Range excludes the upper bound, so the index covers 0
            // to Count - 1.
            var settingsIndex = UnityEngine.Random.Range(0, notUsedCategoryTasks.Count);
            var dailyTaskSettings = notUsedCategoryTasks[settingsIndex];
            usedCategories.Add(dailyTaskSettings.Category);

            // After a LAN task is picked, the remaining passes choose from non-LAN settings only,
            // which limits each call to one LAN task and restarts the 7-day cooldown.
            if (dailyTaskSettings.Category.Contains("FightInLAN"))
            {
                filteredSettings = settings.FindAll(t => t.RequiredChallengeWins <= challengeWinsCount && !t.Category.Contains("FightInLAN"));
                lanTaskAllowed = false;
                SingletonGameObject<PersistentDataManager>.Instance.SetValue("dailyTasks_lastLANTaskGenerationDate", DateTime.UtcNow);
            }

            var dailyTask = DailyTask.GetTaskFromSettings(dailyTaskSettings);
            dailyTask.Init();
            // Rewards are scaled after Init, using the same challenge-wins count that was used to
            // filter the settings.
            AdjustTaskReward(dailyTask, challengeWinsCount);
            tasks.Add(dailyTask);
        }

        return tasks;
    }

    private void AdjustTaskReward(DailyTask task, int challengeWinsCount)
    {
        // Only Silver, Gold and Medals are scaled, and other reward types keep their value. The
        // value is unboxed as int, and each reward gets its own random multiplier. For example,
        // 100 Silver at 7 wins with a multiplier of 3.25 becomes 325.
        for (int i = 0; i < task.Rewards.Count; i++)
        {
            switch (task.Rewards[i].Key)
            {
                case RewardType.Silver:
                    float silverRewardMultiplier = GetSilverRewardMultiplier(challengeWinsCount);
                    task.Rewards[i] = new KeyValuePair<RewardType, object>(task.Rewards[i].Key, (int)Mathf.Round((int)task.Rewards[i].Value * silverRewardMultiplier));
                    break;
                case RewardType.Gold:
                    float goldRewardMultiplier = GetGoldRewardMultiplier(challengeWinsCount);
                    task.Rewards[i] = new KeyValuePair<RewardType, object>(task.Rewards[i].Key, (int)Mathf.Round((int)task.Rewards[i].Value * goldRewardMultiplier));
                    break;
                case RewardType.Medals:
                    float medalsRewardMultiplier = GetMedalsRewardMultiplier(challengeWinsCount);
                    task.Rewards[i] = new KeyValuePair<RewardType, object>(task.Rewards[i].Key, (int)Mathf.Round((int)task.Rewards[i].Value * medalsRewardMultiplier));
                    break;
            }
        }
    }

    /// <summary>
    /// Tiers by wins: below 6 gives 1-2, 6 gives 2-3, 7-8 give 3-4, 9-11 give 4-6, 12 gives 6-8, 13
    /// gives 8-10, and 14 or more give 10-12. The float Random.Range includes both ends.
    /// </summary>
    private float GetSilverRewardMultiplier(int challengeWinsCount)
    {
        float rewardMultiplier;
        if (challengeWinsCount < 6)
        {
            rewardMultiplier = UnityEngine.Random.Range(1f, 2f);
        }
        else if (challengeWinsCount < 7)
        {
            rewardMultiplier = UnityEngine.Random.Range(2f, 3f);
        }
        else if (challengeWinsCount < 9)
        {
            rewardMultiplier = UnityEngine.Random.Range(3f, 4f);
        }
        else if (challengeWinsCount < 12)
        {
            rewardMultiplier = UnityEngine.Random.Range(4f, 6f);
        }
        else if (challengeWinsCount < 13)
        {
            rewardMultiplier = UnityEngine.Random.Range(6f, 8f);
        }
        else if (challengeWinsCount < 14)
        {
            rewardMultiplier = UnityEngine.Random.Range(8f, 10f);
        }
        else
        {
            rewardMultiplier = UnityEngine.Random.Range(10f, 12f);
        }
        return rewardMultiplier;
    }

    /// <summary>
    /// Gold grows more slowly: below 6 gives 1-2, 6-8 give 2-3, 9-12 give 3-4, and 13 or more give
    /// 4-5.
    /// </summary>
    private float GetGoldRewardMultiplier(int challengeWinsCount)
    {
        float rewardMultiplier;
        if (challengeWinsCount < 6)
        {
            rewardMultiplier = UnityEngine.Random.Range(1f, 2f);
        }
        else if (challengeWinsCount < 7)
        {
            rewardMultiplier = UnityEngine.Random.Range(2f, 3f);
        }
        else if (challengeWinsCount < 9)
        {
            rewardMultiplier = UnityEngine.Random.Range(2f, 3f);
        }
        else if (challengeWinsCount < 12)
        {
            rewardMultiplier = UnityEngine.Random.Range(3f, 4f);
        }
        else if (challengeWinsCount < 13)
        {
            rewardMultiplier = UnityEngine.Random.Range(3f, 4f);
        }
        else if (challengeWinsCount < 14)
        {
            rewardMultiplier = UnityEngine.Random.Range(4f, 5f);
        }
        else
        {
            rewardMultiplier = UnityEngine.Random.Range(4f, 5f);
        }
        return rewardMultiplier;
    }

    /// <summary>
    /// Medals use the same tiers as silver, from 1-2 below 6 wins up to 10-12 at 14 wins or more.
    /// </summary>
    private float GetMedalsRewardMultiplier(int challengeWinsCount)
    {
        float rewardMultiplier;
        if (challengeWinsCount < 6)
        {
            rewardMultiplier = UnityEngine.Random.Range(1f, 2f);
        }
        else if (challengeWinsCount < 7)
        {
            rewardMultiplier = UnityEngine.Random.Range(2f, 3f);
        }
        else if (challengeWinsCount < 9)
        {
            rewardMultiplier = UnityEngine.Random.Range(3f, 4f);
        }
        else if (challengeWinsCount < 12)
        {
            rewardMultiplier = UnityEngine.Random.Range(4f, 6f);
        }
        else if (challengeWinsCount < 13)
        {
            rewardMultiplier = UnityEngine.Random.Range(6f, 8f);
        }
        else if (challengeWinsCount < 14)
        {
            rewardMultiplier = UnityEngine.Random.Range(8f, 10f);
        }
        else
        {
            rewardMultiplier = UnityEngine.Random.Range(10f, 12f);
        }
        return rewardMultiplier;
    }
}
