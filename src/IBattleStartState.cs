/// <summary>
/// The countdown before a fight: CurrentCountdownTime counts up toward TargetCountdownTime while
/// IsCountdown is set.
/// </summary>
public interface IBattleStartState
{
    bool IsCountdown { get; set; }

    float CurrentCountdownTime { get; set; }

    float TargetCountdownTime { get; set; }
}
