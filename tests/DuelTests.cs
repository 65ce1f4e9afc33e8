/*
 * Tests online duels and tournaments for a guest player whose opponents are bots. AtTheDuelsList
 * signs a guest in, closes the daily prize message and opens the duels list from the multiplayer
 * menu. FightToTheResult swipes until the result label appears and returns the screen text at that
 * moment. The money checks compare the silver read before a duel with the silver label during and
 * after it.
 */
using Xunit;

public class DuelTests
{
    const string Duel = "UI Root/Windows/DuelWindow/";
    /// <summary>
    /// Ends in ": " so a Contains check matches only the label's own value line.
    /// </summary>
    const string Result = "UI Root/Windows/ResultWindow/resultInfoLabel: ";

    /// <summary>A guest signed in, at the duels list with the multiplayer window open.</summary>
    static GameRun AtTheDuelsList()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click Canvas/Authorization/Window/ChooseLoginType/PlayAsGuestButton",
            "set Canvas/Authorization/Window/GuestLogin/usernameInput Arthur",
            "click Canvas/Authorization/Window/GuestLogin/GuestLoginButton", "wait 2", "click DailyPrizeMessage(Clone)/CloseButton",
            "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Multiplayer",
            "click Canvas/Multiplayer/List/Content/PUNDuelsButton", "wait 5");
        return run;
    }

    /// <summary>Slashes at the bot until the battle's end shows the result.</summary>
    static string FightToTheResult(GameRun run)
    {
        // At most 150 rounds of one swipe and one second each; the returned screen is checked by
        // the caller, so a fight that never ends fails there.
        for (int i = 0; i < 150 && !Host.Shell.Screen().Contains(Result); i++)
            run.Do("swipe 300 300 900 300", "wait 1");
        return Host.Shell.Screen();
    }

    [Fact]
    public void AnOnlineDuelFromTheMenuIsFoughtAgainstABotFromAPlayersRecordAndItsWinPaysTheAward()
    {
        var run = AtTheDuelsList();
        // Baseline taken before the duel; the later silver checks are offsets from it.
        int silver = GlobalDataKeeper.runtime.selectedProfile.silverCount;
        run.Do("click Canvas/DuelsList/Duel1", "click UI Root/Windows/MultiplayerWindow/Duel", "wait 1");
        // The status label moves from searching to preparing over a few seconds, and the test
        // checks the two in that order.
        Assert.Contains(Duel + "statusLabel: \"Searching for an opponent...\"", Host.Shell.Screen());

        run.Do("wait 4");
        Assert.Contains(Duel + "statusLabel: \"Preparing for battle...\"", Host.Shell.Screen());

        // The bot is made from the seeded player record in the rating range, shown until the battle starts.
        for (int i = 0; i < 40 && !Host.Shell.Screen().Contains(Duel + "m_enemyNameLabel: \"Lancelot\""); i++)
            run.Do("wait 0.25");
        Assert.Contains(Duel + "m_enemyNameLabel: \"Lancelot\"", Host.Shell.Screen());

        run.Do("wait 10");
        string battle = Host.Shell.Screen();
        // Once the battle starts, no part of the duel window is on screen any more.
        Assert.DoesNotContain(Duel, battle);
        Assert.Contains("UI Root/Fight/FightCanvas/HealthBars/Enemy/Slider", battle);
        // The stake comes off when the battle starts: with 1000 silver before, the label reads
        // 900.
        Assert.Contains("Canvas/ProfileStats/Silver: \"" + (silver - 100) + "\"", battle);

        // The 100-stake Village duel won pays its 180; the session ends and the camera is the player's again.
        string end = FightToTheResult(run);
        Assert.Contains(Result + "\"You win!\"", end);
        // A win pays 180 against the 100 stake, so the net gain is 80: 1000 goes to 900, then to
        // 1080.
        Assert.Contains("Canvas/ProfileStats/Silver: \"" + (silver + 80) + "\"", end);
        // After the result, no NetworkSession object is left in the scene.
        Assert.Null(UnityEngine.Object.FindObjectOfType<NetworkSession>());
        Assert.True(CameraController.runtime.IsEnabled);

        run.Do("click UI Root/Fight/AfterFightPvP/Back", "wait 3");
        Assert.DoesNotContain(Result, Host.Shell.Screen());
        // The stored count matches the label after leaving, so the award is kept in the profile as
        // well as shown.
        Assert.Equal(silver + 80, GlobalDataKeeper.runtime.selectedProfile.silverCount);

        // The next duel shows both sides' stakes again.
        run.Do("click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Multiplayer", "click Canvas/Multiplayer/List/Content/PUNDuelsButton", "wait 5",
            "click Canvas/DuelsList/Duel1", "click UI Root/Windows/MultiplayerWindow/Duel", "wait 1");
        // A new duel shows the 100 stake on the right-hand counter again, so the counter is reset
        // between duels.
        Assert.Contains(Duel + "m_rightMoneyCounter: \"100\"", Host.Shell.Screen());
    }

    [Fact]
    public void ATournamentsStepIsFoughtAsItsDuelAndAWinMovesTheStepOn()
    {
        // A complete click command, reused when the tournament is opened a second time.
        const string Play = "click UI Root/Windows/TournamentsWindow/Tournaments/TournamentRow(Clone)[1]/Play";
        const string Steps = "UI Root/Windows/TournamentWindow/Steps/";
        var run = AtTheDuelsList();
        run.Do("click UI Root/Windows/MultiplayerWindow/Tournaments", "wait 1", Play, "wait 1");
        Assert.Contains(Steps + "Step1/Fight: button", Host.Shell.Screen());

        run.Do("click " + Steps + "Step1/Fight", "wait 20");
        Assert.Contains(Result + "\"You win!\"", FightToTheResult(run));
        // The first win moves CurrentStep from its start to 1.
        Assert.Equal(1, LocalTournamentManager.Instance.CurrentStep);

        run.Do("click UI Root/Fight/AfterFightPvP/Back", "wait 3", "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Multiplayer",
            "click Canvas/Multiplayer/List/Content/PUNDuelsButton", "wait 5", "click UI Root/Windows/MultiplayerWindow/Tournaments", "wait 1", Play, "wait 1");
        string steps = Host.Shell.Screen();
        // The won step has lost its Fight button and the next step has one instead.
        Assert.DoesNotContain(Steps + "Step1/Fight: button", steps);
        Assert.Contains(Steps + "Step2/Fight: button", steps);
    }
}
