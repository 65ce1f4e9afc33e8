/// <summary>
/// Which mark of an event is firing: None for a moment event, Start and Finish for the two ends
/// of a time event's range.
/// </summary>
public enum EventTimeType
{
    None,
    Start,
    Finish
}
