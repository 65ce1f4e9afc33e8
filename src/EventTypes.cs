/// <summary>
/// AnimationEventsContainer.eventType: 0 a moment event (one eventTime), 1 a time event (startTime
/// to finishTime).
/// </summary>
public enum EventTypes
{
    Event = 0,
    Time = 1
}
