// Stand-in for an analytics backend: every event is written to the log with Debug.Log.
using System.Text;
using UnityEngine;

public class DebugLogAnalyticsManager : IAnalyticsManager
{
    public void LogEvent(string eventName, params object[] parameters)
    {
        StringBuilder message = new StringBuilder("Analytics event " + eventName);
        for (int i = 0; i + 1 < parameters.Length; i += 2)
        {
            message.Append(i == 0 ? ": " : ", ").Append(parameters[i]).Append(" = ").Append(parameters[i + 1]);
        }
        Debug.Log(message.ToString());
    }
}
