using Xunit;

public class DuelTests
{
    const string Duel = "UI Root/Windows/DuelWindow/";

    [Fact]
    public void AnOnlineDuelFromTheMenuFindsNoPlayerAndIsFoughtAgainstABotFromAPlayersRecord()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click Canvas/Authorization/Window/ChooseLoginType/PlayAsGuestButton",
            "set Canvas/Authorization/Window/GuestLogin/usernameInput Arthur",
            "click Canvas/Authorization/Window/GuestLogin/GuestLoginButton", "wait 2",
            "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Multiplayer",
            "click Canvas/Multiplayer/List/Content/PUNDuelsButton", "wait 5",
            "click Canvas/DuelsList/Duel1", "click UI Root/Windows/MultiplayerWindow/Duel", "wait 1");
        Assert.Contains(Duel + "statusLabel: \"Searching for an opponent...\"", Host.Shell.Screen());

        run.Do("wait 4");
        Assert.Contains(Duel + "statusLabel: \"Preparing for battle...\"", Host.Shell.Screen());

        // The bot is made from the seeded player record in the rating range, shown until the battle starts.
        for (int i = 0; i < 40 && !Host.Shell.Screen().Contains(Duel + "m_enemyNameLabel: \"Lancelot\""); i++)
            run.Do("wait 0.25");
        Assert.Contains(Duel + "m_enemyNameLabel: \"Lancelot\"", Host.Shell.Screen());

        run.Do("wait 10");
        string battle = Host.Shell.Screen();
        Assert.DoesNotContain(Duel, battle);
        Assert.Contains("UI Root/Fight/FightCanvas/HealthBars/Enemy/Slider", battle);
        Assert.Contains("Canvas/ProfileStats/Silver: \"900\"", battle);
    }
}
