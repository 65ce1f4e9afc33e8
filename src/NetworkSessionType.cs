/// <summary>
/// SessionType values of the battle states; the numbers are those of NetworkSessionState, shared
/// with the bot battle states (5 is the fight, 6 its end).
/// </summary>
public enum NetworkSessionType
{
    BattleProcess = 5,
    BattleEnd = 6
}
