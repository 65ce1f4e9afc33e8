/// <summary>
/// SessionType values of the connection states; the numbers are those of NetworkSessionState, which
/// the windows compare SessionType with (8 is the reconnection countdown).
/// </summary>
public enum NetworkSessionStates
{
    ReadyForMatchmaking = 1,
    NetworkConnection = 7,
    Reconnection = 8
}
