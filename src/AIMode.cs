/// <summary>
/// What GamePlayAI is doing: nothing, setting its tweaks up before a fight, or fighting.
/// </summary>
public enum AIMode
{
    Inactive,
    BeforeFight,
    InFight
}
