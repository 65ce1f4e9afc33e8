/*
 * Checks today's daily task list, the once-a-day login prize, and the tournament list reached
 * through the multiplayer menu. TodaysTasks asks DailyTasksController for the list through a
 * callback and steps frames until the callback has run. The prize test logs in, reads the silver
 * amount off the prize window, and starts again on the same day. It then saves an earlier
 * last-login date for the user so that the following start counts as the day's first login.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DailyTests
{
    /// <summary>
    /// Rows are Instantiate copies, hence "(Clone)"; every row has this same path, so each
    /// assertion below matches a line from any one of them.
    /// </summary>
    const string Rows = "UI Root/Windows/TournamentsWindow/Tournaments/TournamentRow(Clone)/";

    static List<DailyTask> TodaysTasks()
    {
        List<DailyTask> tasks = null;
        SingletonGameObject<DailyTasksController>.Instance.GetCurrentDailyTasksList(t => tasks = t);
        // At most 60 frames; if the callback has not run by then, tasks stays null and the
        // caller's Select throws.
        for (int i = 0; i < 60 && tasks == null; i++) EngineLoop.Step();
        return tasks;
    }

    static bool PrizeShown()
    {
        return Host.Shell.Screen().Contains("DailyPrizeMessage(Clone)/CloseButton");
    }

    [Fact]
    public void TheMenuStartsWithTodaysTasksAndTheDaysFirstLoginGetsTheDailyPrizeOnce()
    {
        var run = new GameRun().Start();
        run.Do("wait 3");
        List<DailyTask> tasks = TodaysTasks();
        // Today's tasks span exactly three categories, none is win_5_arena_fights, and none is
        // completed yet.
        Assert.Equal(3, tasks.Select(t => t.Category).Distinct().Count());
        Assert.DoesNotContain("win_5_arena_fights", tasks.Select(t => t.TaskId));
        Assert.All(tasks, t => Assert.False(t.IsCompleted()));
        Assert.False(PrizeShown());

        run.Do("click Canvas/Authorization/Window/ChooseLoginType/FacebookButton", "wait 3");
        string screen = Host.Shell.Screen();
        // Takes the first line with the Silver prefix and the text between its first two quotes,
        // e.g. DailyPrizeMessage(Clone)/Silver: "512" gives 512.
        int silver = int.Parse(screen.Split('\n').First(l => l.StartsWith("DailyPrizeMessage(Clone)/Silver: ")).Split('"')[1]);
        Assert.InRange(silver, 400, 699);
        Assert.Contains("DailyPrizeMessage(Clone)/Gold: \"0\"", screen);
        run.Do("click DailyPrizeMessage(Clone)/CloseButton");
        // 1000 is the starting silver, so a prize of 512 must show as "1512" after closing the
        // window.
        Assert.Contains("Canvas/ProfileStats/Silver: \"" + (1000 + silver) + "\"", Host.Shell.Screen());

        var ids = tasks.Select(t => t.TaskId).ToList();
        run.Start();
        run.Do("wait 3");
        // Assert.Equal compares the sequences in order, so a second start on the same day must
        // give the same tasks in the same order, and no second prize.
        Assert.Equal(ids, TodaysTasks().Select(t => t.TaskId));
        Assert.False(PrizeShown());
        Assert.Contains("Canvas/ProfileStats/Silver: \"" + (1000 + silver) + "\"", Host.Shell.Screen());

        // The login stored as yesterday's: the next start is the day's first login.
        IUserSessionManager session = IWService<UserSessionService, IUserSessionManager>.Instance.Manager;
        // The uid ties the record to the logged-in user; it is saved with no callback, and the
        // wait lets the save finish before the restart.
        var yesterday = new Dictionary<string, object> { { "uid", session.CurrentUserProfile.Uid }, { "lastLoginDate", System.DateTime.UtcNow.AddDays(-1) } };
        IWService<DataStorageService, IDataStorageManager>.Instance.Manager.SaveObject(yesterday, "_User", null);
        run.Do("wait 1");
        run.Start();
        run.Do("wait 3");
        Assert.True(PrizeShown());
    }

    [Fact]
    public void TheMultiplayerWindowOpensTheListOfRunningTournaments()
    {
        var run = new GameRun().Start();
        run.Do("wait 3",
            "click Canvas/Authorization/Window/ChooseLoginType/PlayAsGuestButton",
            "set Canvas/Authorization/Window/GuestLogin/usernameInput Arthur",
            "click Canvas/Authorization/Window/GuestLogin/GuestLoginButton", "wait 3",
            "click UI Root/Menu/Play/Back", "wait 1",
            "click UI Root/Menu/Root/Multiplayer", "wait 1",
            "click Canvas/Multiplayer/List/Content/PUNDuelsButton", "wait 5",
            "click UI Root/Windows/MultiplayerWindow/Tournaments", "wait 1");
        string screen = Host.Shell.Screen();
        Assert.Contains(Rows + "Id: \"actFastCup1\"", screen);
        Assert.Contains(Rows + "Type: \"Fast\"", screen);
        Assert.Contains(Rows + "Play: button", screen);
        Assert.Contains(Rows + "Id: \"actLeague01\"", screen);
        // The expected date goes through ToShortDateString, so it follows the test's current
        // culture just as the row's text must.
        Assert.Contains(Rows + "EndDate: \"" + new System.DateTime(2099, 12, 31).ToShortDateString() + "\"", screen);
        Assert.Contains(Rows + "Register: button", screen);
        // Once the tournaments window is open, no line of the multiplayer window is left in the
        // dump.
        Assert.DoesNotContain("UI Root/Windows/MultiplayerWindow/", screen);

        run.Do("click " + Rows + "Register", "wait 1");
        Assert.Contains(Rows + "Rank: \"0\"", Host.Shell.Screen());
    }
}
