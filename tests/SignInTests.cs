/*
 * Tests sign-in: guest sign-in through the authorization window, a restart that signs the same
 * player back in, a guest name that is already registered, and a Facebook sign-in. Results are
 * checked on screen, in the session manager's profile, in the stored user record and in the
 * locally kept credentials. The session and storage managers answer through callbacks, so the
 * tests step EngineLoop until a callback has set its variable, with a cap on the number of steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SignInTests
{
    const string Window = "Canvas/Authorization/Window/";

    [Fact]
    public void AGuestSignsInAtTheFirstStartAndIsTheSamePlayerAfterARestartWhereTheFreeCoinsSaveToThem()
    {
        var run = new GameRun().Start();
        run.Do("wait 3");
        // On the first start, the window offers the choice of login type.
        Assert.Contains(Window + "ChooseLoginType/PlayAsGuestButton", Host.Shell.Screen());

        run.Do("click " + Window + "ChooseLoginType/PlayAsGuestButton", "set " + Window + "GuestLogin/usernameInput Arthur",
            "click " + Window + "GuestLogin/GuestLoginButton", "wait 2");
        Assert.Contains("Canvas/ProfileStats/Name: \"Arthur\"", Host.Shell.Screen());
        IUserSessionManager session = IWService<UserSessionService, IUserSessionManager>.Instance.Manager;
        // The guest's uid is kept to show that the restart signs in the same player.
        string uid = session.CurrentUserProfile.Uid;

        run.Start();
        run.Do("wait 3");
        string screen = Host.Shell.Screen();
        Assert.Contains("Canvas/ProfileStats/Name: \"Arthur\"", screen);
        Assert.DoesNotContain(Window, screen);
        run.Do("click Canvas/ProfileStats/FreeCoinsButton", "click Canvas/FreeCoins/GetCoinsButton", "wait 1");
        // Taking free coins after the restart must save progress without the failure line in the
        // run's output.
        Assert.DoesNotContain("Failed to save user progress", run.Output.ToString());
        session = IWService<UserSessionService, IUserSessionManager>.Instance.Manager;
        Assert.Equal(uid, session.CurrentUserProfile.Uid);
        IDictionary<string, object> saved = null;
        IWService<DataStorageService, IDataStorageManager>.Instance.Manager.GetObject("_User", uid, (user, e) => saved = user);
        // Steps the engine at most 60 times until GetObject's callback fills saved. The stored
        // user record must then hold progress.
        for (int i = 0; i < 60 && saved == null; i++) EngineLoop.Step();
        Assert.True(saved.ContainsKey("progress"));

        var data = SingletonGameObject<PersistentDataManager>.Instance;
        Assert.True(data.TryGetValue("localPlayer_Login", out string login));
        Assert.True(data.TryGetValue("localPlayer_Password", out string password));
        // error starts as "unset" so the loop can tell a callback that has not run yet from one
        // that reports success with a null or empty error.
        UserProfile signedIn = null; string error = "unset";
        session.LoginUser(login, password, (profile, e) => { signedIn = profile; error = e; });
        for (int i = 0; i < 300 && error == "unset"; i++) EngineLoop.Step();
        Assert.True(string.IsNullOrEmpty(error), error);
        // The stored login is the guest name with a suffix after #, and signing in with it yields
        // a KnightsUserProfile with a uid.
        Assert.StartsWith("Arthur#", login);
        Assert.False(string.IsNullOrEmpty(Assert.IsType<KnightsUserProfile>(signedIn).Uid));
    }

    [Fact]
    public void AGuestNameThatIsTakenIsRegisteredOnceUnderAnotherSuffix()
    {
        var run = new GameRun().Start();
        run.Do("wait 3");
        string error = "unset";
        // Registers Arthur#1234 first, so the guest name entered next is already taken.
        IWService<UserSessionService, IUserSessionManager>.Instance.Manager.RegisterUser("Arthur#1234", "secret", (profile, e) => error = e);
        for (int i = 0; i < 300 && error == "unset"; i++) EngineLoop.Step();

        run.Do("click " + Window + "ChooseLoginType/PlayAsGuestButton", "set " + Window + "GuestLogin/usernameInput Arthur#1234",
            "click " + Window + "GuestLogin/GuestLoginButton", "wait 3");
        // One registration under a new suffix, and one daily prize for it.
        Assert.Equal(2, Host.Shell.Screen().Split("DailyPrizeMessage(Clone)/CloseButton: button").Length);
        Assert.True(SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_Login", out string login));
        Assert.StartsWith("Arthur#", login);
        Assert.NotEqual("Arthur#1234", login);
    }

    [Fact]
    public void AFacebookSignInTakesTheFacebookName()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click " + Window + "ChooseLoginType/FacebookButton", "wait 2");
        string screen = Host.Shell.Screen();
        // The profile name is the local user name from the Facebook SDK.
        Assert.Contains("Canvas/ProfileStats/Name: \"" + Facebook.Unity.FB.LocalUserName + "\"", screen);
        Assert.DoesNotContain(Window, screen);
    }
}
