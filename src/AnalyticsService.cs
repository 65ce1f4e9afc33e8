/// <summary>
/// High-level service for reporting game events. No scene hands it a manager, so it starts with
/// one of its own.
/// </summary>
public class AnalyticsService : IWService<AnalyticsService, IAnalyticsManager>
{
    protected override void Init()
    {
        base.Init();
        SetManager(new DebugLogAnalyticsManager());
    }
}
