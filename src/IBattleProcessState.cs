/// <summary>
/// A fight in progress; while the opponent's connection is lost, IsReconnection is set and
/// RemainingReconnectionTime counts down the seconds left to come back.
/// </summary>
public interface IBattleProcessState
{
    float RemainingReconnectionTime { get; set; }

    bool IsReconnection { get; set; }
}
