/// <summary>
/// How a level's fight ends (Level.fightMode, set in the location settings): Default keeps the
/// fight tuning's own setting (GameplayController.isFightTimed), Health fights to a knockout, Time
/// also ends when the level's fightTime runs out, the healthier side winning.
/// </summary>
public enum FightMode
{
    Default,
    Health,
    Time
}
