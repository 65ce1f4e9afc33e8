/*
 * Calls the storage manager of MainScene, a ParseManager, directly and waits for each callback by
 * stepping frames. It checks a sign-up, a sign-in with a wrong password, a lookup of an unknown
 * id, and a filter that matches nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataStorageTests
{
    /// <summary>Runs frames until the storage's callback has come back.</summary>
    static void RunUntil(System.Func<bool> done)
    {
        // At most 300 frames; the final assert fails the test if the callback never came back.
        for (int i = 0; i < 300 && !done(); i++) EngineLoop.Step();
        Assert.True(done());
    }

    [Fact]
    public void TheStorageReportsAWrongPasswordAMissingObjectAndAFilterThatMatchesNone()
    {
        new GameRun().Start("MainScene");
        IDataStorageManager storage = IWService<DataStorageService, IDataStorageManager>.Instance.Manager;
        Assert.IsType<ParseManager>(storage);

        string userId = null, error = null; bool back = false;
        storage.SignUp("arthur", "excalibur", null, (id, e) => { userId = id; back = true; });
        RunUntil(() => back);
        Assert.False(string.IsNullOrEmpty(userId));

        back = false;
        storage.SignIn("arthur", "wrong", (id, e) => { error = e; back = true; });
        RunUntil(() => back);
        Assert.Contains("invalid login parameters", error);

        back = false; error = null;
        // Starts as a non-null value so that Assert.Null proves the callback itself set it to
        // null.
        IDictionary<string, object> found = new Dictionary<string, object>();
        storage.GetObject("Profiles", "no-such-id", (o, e) => { found = o; error = e; back = true; });
        RunUntil(() => back);
        Assert.Null(found);
        Assert.False(string.IsNullOrEmpty(error));

        // Starts as "unset" so that the empty check proves the callback cleared the error; the
        // save's callback is not awaited.
        back = false; error = "unset";
        IList<IDictionary<string, object>> list = null;
        storage.SaveObject(new Dictionary<string, object> { { "name", "Gawain" } }, "Knights", (o, e) => { });
        storage.GetObjectsWithFilter("Knights", new Dictionary<string, object> { { "name", "Lancelot" } }, (l, e) => { list = l; error = e; back = true; });
        RunUntil(() => back);
        Assert.True(string.IsNullOrEmpty(error));
        Assert.Empty(list);
    }
}
