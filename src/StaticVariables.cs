/// <summary>
/// Switches shared by the developer tools.
/// </summary>
public static class StaticVariables
{
    /// <summary>
    /// Turns on the extra Debug.Log lines of the editors and tuning panels.
    /// </summary>
    public static bool enableDebugLogs = false;
}
