/*
 * Extends the user profile with a level, the last room id and a worn-items string, and adds level
 * and lastRoomId to the base dictionary on save and load. WearedItems is not read or written by
 * these two overrides.
 */
using System;
using System.Collections.Generic;

// keys description
// level - current user level

public class KnightsUserProfile : UserProfile {
    string lastRoomId;

    int level;

    string wearedItems;

    public string WearedItems {
        get {
            return wearedItems;
        }

        set {
            wearedItems = value;
        }
    }

    public string LastRoomId {
        get {
            return lastRoomId;
        }

        set {
            lastRoomId = value;
        }
    }

    public int Level {
        get {
            return level;
        }

        set {
            level = value;
        }
    }

    #region ISerializableData implementation

    public override void Deserialize(IDictionary<string, object> sourceObject) {
        base.Deserialize(sourceObject);

        // Missing keys fall back to level 0 and a null room id; Convert accepts boxed numeric
        // types such as a long 5, which becomes 5.
        Level = sourceObject.ContainsKey("level") ? Convert.ToInt32(sourceObject["level"]) : 0;

        LastRoomId = sourceObject.ContainsKey("lastRoomId") ? Convert.ToString(sourceObject["lastRoomId"]) : null;
    }

    public override IDictionary<string, object> Serialize() {
        IDictionary<string, object> dictionary = base.Serialize();

        // Add throws if the base dictionary already holds either key.
        dictionary.Add("level", Level);
        dictionary.Add("lastRoomId", LastRoomId);

        return dictionary;
    }

    #endregion
}
