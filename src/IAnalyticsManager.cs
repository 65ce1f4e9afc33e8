public interface IAnalyticsManager
{
    /// <summary>
    /// The parameters are name and value pairs, as in LogEvent("PVPBattleStarted", "Stake", stake,
    /// "MatchmakingTime", time).
    /// </summary>
    void LogEvent(string eventName, params object[] parameters);
}
