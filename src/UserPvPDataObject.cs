using System;
using System.Collections.Generic;

/// <summary>
/// A player's PvP record from the data storage ("UserPvPData"), from which a bot opponent is made:
/// the player's name, Facebook id, premium account flag and equipment.
/// </summary>
public class UserPvPDataObject
{
    public string UserName { get; set; }
    public string FacebookId { get; set; }
    public bool IsPremiumAccount { get; set; }

    /// <summary>
    /// The id of the item worn in each slot (Pack, Sword, Shield...).
    /// </summary>
    public Dictionary<ItemType, string> Equipment { get; set; }

    public UserPvPDataObject()
    {
        UserName = string.Empty;
        FacebookId = string.Empty;
        Equipment = new Dictionary<ItemType, string>();
    }

    /// <summary>
    /// Reads the record's "userName", "facebookId", "isPremiumAccount" and "equipment" (an object
    /// whose keys are ItemType names and whose values are item ids); a missing field keeps its
    /// default.
    /// </summary>
    public void Deserialize(IDictionary<string, object> sourceObject)
    {
        if (sourceObject.ContainsKey("userName") && sourceObject["userName"] != null)
        {
            UserName = Convert.ToString(sourceObject["userName"]);
        }
        if (sourceObject.ContainsKey("facebookId") && sourceObject["facebookId"] != null)
        {
            FacebookId = Convert.ToString(sourceObject["facebookId"]);
        }
        if (sourceObject.ContainsKey("isPremiumAccount") && sourceObject["isPremiumAccount"] != null)
        {
            IsPremiumAccount = Convert.ToBoolean(sourceObject["isPremiumAccount"]);
        }

        Equipment = new Dictionary<ItemType, string>();
        IDictionary<string, object> equipment = sourceObject.ContainsKey("equipment") ? sourceObject["equipment"] as IDictionary<string, object> : null;
        if (equipment != null)
        {
            foreach (KeyValuePair<string, object> slot in equipment)
            {
                Equipment[(ItemType)Enum.Parse(typeof(ItemType), slot.Key)] = Convert.ToString(slot.Value);
            }
        }
    }
}
