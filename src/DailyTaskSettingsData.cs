/*
 * Holds one daily task's settings, read from a key/value dictionary; only reading is supported,
 * since Serialize throws NotSupportedException.
 */
using System.Collections.Generic;
using UnitySFSDK;

public class DailyTaskSettingsData : IDataStorageSerializable
{
    public string Uid { get; set; }
    public string TaskId { get; set; }
    public string Category { get; set; }
    public Dictionary<string, object> Settings { get; set; }
    public int RequiredChallengeWins { get; set; }
    public IList<KeyValuePair<RewardType, object>> Rewards { get; set; }

    public IDictionary<string, object> Serialize()
    {
        throw new System.NotSupportedException();
    }

    public void Deserialize(IDictionary<string, object> sourceObject)
    {
        // A missing key gives null for uid, reward and settings, an empty string for taskId and
        // category, and 0 for requiredChallengeWins.
        Uid = sourceObject.ContainsKey("uid") ? System.Convert.ToString(sourceObject["uid"]) : null;
        TaskId = sourceObject.ContainsKey("taskId") ? sourceObject["taskId"].ToString() : string.Empty;
        Category = sourceObject.ContainsKey("category") ? sourceObject["category"].ToString() : string.Empty;
        // The reward and settings values are cast to string, so any other value type throws an
        // InvalidCastException.
        Rewards = sourceObject.ContainsKey("reward") ? RewardsController.ConvertJsonToLeaderboardRewardsList((string) sourceObject["reward"]) : null;
        // The value is parsed from its text form, so a value that is not an integer throws a
        // FormatException.
        RequiredChallengeWins = sourceObject.ContainsKey("requiredChallengeWins") ? int.Parse(sourceObject["requiredChallengeWins"].ToString()) : 0;
        Settings = sourceObject.ContainsKey("settings") ? GetSettingsFromJson((string) sourceObject["settings"]) : null;
    }

    /// <summary>
    /// Copies the top-level keys of the JSON into a new dictionary; the values stay as the parser
    /// returns them and are not turned into plain types.
    /// </summary>
    private Dictionary<string, object> GetSettingsFromJson(string jsonString)
    {
        var result = new Dictionary<string, object>();
        var parsed = new JSONObject(jsonString);

        foreach (string key in parsed.keys)
        {
            result[key] = parsed[key];
        }

        return result;
    }
}
