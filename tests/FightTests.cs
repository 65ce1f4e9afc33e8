using System.Text.RegularExpressions;
using Xunit;

public class FightTests
{
    const string Screen = "UI Root/Fight/Screen/";

    [Fact]
    public void AFightFromTheMapIsWonWithSwipesAndTheMapOpensTheNextLevel()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click UI Root/Menu/Map/Info/Level/Fight", "wait 5", "click " + Screen + "BeforeFight/Continue", "wait 6");
        Assert.Contains("FightCanvas/HealthBars/Enemy/Slider: slider 1", Host.Shell.Screen());

        run.Do("swipe 300 300 900 300", "wait 1");
        Assert.DoesNotContain("FightCanvas/HealthBars/Enemy/Slider: slider 1", Host.Shell.Screen());

        for (int i = 0; i < 120 && !Host.Shell.Screen().Contains(Screen + "AfterFight/Win/Title: \"Victory\""); i++)
            run.Do("swipe 300 300 900 300", "wait 1");
        Assert.Contains(Screen + "AfterFight/Win/Title: \"Victory\"", Host.Shell.Screen());

        run.Do("click " + Screen + "AfterFight/Win/Close", "wait 8");
        string map = Host.Shell.Screen();
        Assert.Contains("UI Root/LoadingPanel: toggle off", map);
        Assert.Contains("UI Root/Menu/Map/Levels/lvl_village_1/defeated", map);
        Assert.Contains("UI Root/Menu/Map/Levels/lvl_village_2/winButton", map);
    }

    [Fact]
    public void ALossWithTooLittleSilverToRecoverOffersTheCurrencyPacksAndTheCountdownGoesOnAfter()
    {
        var run = new GameRun().Start();
        run.Do("wait 3");
        GlobalDataKeeper.runtime.selectedProfile.silverCount = 0;
        run.Do("click UI Root/Menu/Map/Info/Level/Fight", "wait 5", "click " + Screen + "BeforeFight/Continue");
        for (int i = 0; i < 300 && !Host.Shell.Screen().Contains(Screen + "EndOfFight/Recover/RecoverButton"); i++)
            run.Do("wait 5");

        run.Do("click " + Screen + "EndOfFight/Recover/RecoverButton", "wait 5");
        string screen = Host.Shell.Screen();
        Assert.Matches(Regex.Escape(Screen) + @"BuyCurrency/SilverPacks/Grid/\d+/itemName: ""Pouch of Silver""", screen);
        Assert.DoesNotContain("Pouch of Gold", screen);
        Assert.Contains(Screen + "EndOfFight/Recover/RecoverButton", screen);

        run.Do("click " + Screen + "BuyCurrency/Close", "wait 12");
        Assert.Contains(Screen + "AfterFight/Loose/Title: \"Defeat\"", Host.Shell.Screen());
        run.Do("click " + Screen + "AfterFight/Loose/Close", "wait 8");
        Assert.Contains("UI Root/Menu/Map/Levels/lvl_village_1/winButton", Host.Shell.Screen());
    }
}
