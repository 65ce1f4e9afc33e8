/// <summary>
/// SessionType values as int constants, so the windows can compare and switch on
/// INetworkSessionState.SessionType directly. The numbers are those of NetworkSessionState.
/// </summary>
public static class NetworkSessionStateType
{
    public const int ReadyForMatchmaking = 1;
    public const int Matchmaking = 2;
    public const int BattleReady = 3;

    /// <summary>
    /// The battle start (4), bot or not: the fight has been entered and its countdown runs, so the
    /// duel window gives way to the battle window.
    /// </summary>
    public const int BattleActive = 4;

    public const int NetworkConnection = 7;
}
