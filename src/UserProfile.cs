using System;
using System.Collections.Generic;

/// <summary>
/// The signed-in player's profile as the data storage keeps it; games extend it with their own
/// keys (KnightsUserProfile), and IUserProfileFactory supplies the game's type.
/// </summary>
public class UserProfile : IDataStorageSerializable
{
    public string Uid { get; set; }

    public virtual IDictionary<string, object> Serialize()
    {
        return new Dictionary<string, object> { { "uid", Uid } };
    }

    public virtual void Deserialize(IDictionary<string, object> sourceObject)
    {
        Uid = sourceObject.ContainsKey("uid") ? Convert.ToString(sourceObject["uid"]) : null;
    }
}
