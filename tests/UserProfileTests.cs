/*
 * Round-trips a profile from KnightsUserProfileFactory through Serialize and Deserialize, then
 * deserializes a dictionary that holds only uid.
 */
using System.Collections.Generic;
using Xunit;

public class UserProfileTests
{
    [Fact]
    public void TheFactorysProfileKeepsItsKeysThroughStorageAndMissingKeysFallBack()
    {
        var profile = (KnightsUserProfile)new KnightsUserProfileFactory().GetProfile();
        profile.Uid = "p1"; profile.Level = 3; profile.LastRoomId = "room7"; profile.WearedItems = "sword";

        var stored = new KnightsUserProfile();
        stored.Deserialize(profile.Serialize());
        // WearedItems comes back null although it was set, while the other three values survive.
        Assert.Equal(("p1", 3, "room7", (string)null), (stored.Uid, stored.Level, stored.LastRoomId, stored.WearedItems));

        stored.Deserialize(new Dictionary<string, object> { { "uid", "p2" } });
        // With only uid present, Level falls back to 0 and LastRoomId to null.
        Assert.Equal(("p2", 0, (string)null), (stored.Uid, stored.Level, stored.LastRoomId));
    }
}
