/// <summary>
/// Action types of events that the AI makes for itself; an int constant because Actions.actionType
/// is an int. A fake AI event carries the AI force action of a time event.
/// </summary>
public static class EventType
{
    public const int AIActions = (int)EventOperatingRange.AIForce;
}
