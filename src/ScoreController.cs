/*
 * Tracks the survival mode score, keeps the best score in persistent storage and sends it to a
 * backend leaderboard. The score is 100 points per enemy already reached past, plus the percentage
 * of damage dealt to the current enemy. UpdateSurvivalModeScore raises
 * EventSurvivalModeScoreUpdated only when the score changes or when forced, and it saves any new
 * high score at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScoreController : SingletonGameObject<ScoreController>
{
    private const int SurvivalModeScorePerEnemy = 100;

    public Action<int, int> EventSurvivalModeScoreUpdated;

    public int SurvivalModeHighScore { get; private set; }
    public int SurvivalModeLastScore { get; private set; }

    private void Awake()
    {
        int l_score;
        // A missing key gives a high score of 0.
        SurvivalModeHighScore = SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("survivalMode_HighScore", out l_score) ? l_score : 0;
    }

    public void UpdateSurvivalModeScore(bool forceUpdate = false)
    {
        int l_enemyHPScore = 0;

        EnemyFighter l_enemyFighter = GameplayController.runtime.fighters.enemyFighter;
        // An enemy at zero health adds nothing for damage.
        if (l_enemyFighter.curHealth > 0)
        {
            l_enemyHPScore = Mathf.RoundToInt((1 - l_enemyFighter.curHealth_perc) * 100);
        }

        // Enemy index 3 with the current enemy at 40% health gives 3 * 100 + 60 = 360.
        int l_score = GameplayController.runtime.SurvivalModeEnemyIndex * SurvivalModeScorePerEnemy + l_enemyHPScore;

        if (l_score != SurvivalModeLastScore || forceUpdate)
        {
            SurvivalModeLastScore = l_score;

            if (SurvivalModeLastScore > SurvivalModeHighScore)
            {
                SurvivalModeHighScore = SurvivalModeLastScore;
                SingletonGameObject<PersistentDataManager>.Instance.SetValue<int>("survivalMode_HighScore", SurvivalModeHighScore);
            }

            EventSurvivalModeScoreUpdated.SafeInvoke(SurvivalModeLastScore, SurvivalModeHighScore);
        }
    }

    public void UpdateSurvivalLeaderboardScoreOnBackend()
    {
        // Only a run that matched or set the high score is sent.
        if (SurvivalModeLastScore < SurvivalModeHighScore)
        {
            return;
        }

        Dictionary<string, object> l_feedParams = new Dictionary<string, object>
        {
            { "userId", IWService<DataStorageService, IDataStorageManager>.Instance.Manager.SessionId },
            { "userName", GlobalDataKeeper.runtime.selectedProfile.playerName }
        };

        string l_fbID;
        // A missing id is sent as an empty string.
        l_fbID = SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_FacebookID", out l_fbID) ? l_fbID : string.Empty;

        l_feedParams.Add("facebookId", l_fbID);
        l_feedParams.Add("score", SurvivalModeHighScore);

        // Both the result and the error callbacks ignore what they receive.
        IWService<DataStorageService, IDataStorageManager>.Instance.Manager.PerformCustomActionWithSingleDictionaryResult(
            "updateSurvivalLeaderboard",
            l_feedParams,
            (result) => { },
            (error) => { });
    }
}
