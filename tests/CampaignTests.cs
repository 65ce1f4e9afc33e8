/*
 * Drives the game through GameRun: it starts a scene, runs frames with "wait", clicks UI paths,
 * and then checks the text dump from Host.Shell.Screen and the selected profile in
 * GlobalDataKeeper.runtime. The dump holds one line per object, as a path, ": " and a state or
 * quoted text, e.g. "UI Root/LoadingPanel: toggle off". The tests cover the map's locks after a
 * start, progress that survives a second Start, a passed group with the full-version gate, and
 * UnlockProgressHelper.CheckLockedStuff called directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CampaignTests
{
    /// <summary>
    /// Prefix for level entries on the map; each check appends a level id and a child name, e.g.
    /// Map + "lvl_village_2/locked".
    /// </summary>
    const string Map = "UI Root/Menu/Map/Levels/";

    [Fact]
    public void TheStartHandsOverToTheMapWithTheFirstLevelOpenAndALockedOneShowingWhatItNeeds()
    {
        var run = new GameRun().Start();
        run.Do("wait 3");
        string screen = Host.Shell.Screen();
        // After three waits no line mentions lbl_progress, and the loading panel's toggle reads
        // off.
        Assert.DoesNotContain("lbl_progress", screen);
        Assert.Contains("UI Root/LoadingPanel: toggle off", screen);
        Assert.Contains("Canvas/ProfileStats/Name: \"Knight\"", screen);
        Assert.Contains("Canvas/ProfileStats/Silver: \"1000\"", screen);
        // The first level shows its winButton and has no locked child, while the second one shows
        // locked.
        Assert.Contains(Map + "lvl_village_1/winButton", screen);
        Assert.DoesNotContain(Map + "lvl_village_1/locked", screen);
        Assert.Contains(Map + "lvl_village_2/locked", screen);
        Assert.StartsWith("MainMenuTheme", AudioController.GetCurrentMusic().audioID);

        // Clicking a locked level lists what it needs, as a Need/ line for each required level
        // with that level's name.
        run.Do("click " + Map + "lvl_village_2");
        Assert.Contains("Need/lvl_village_1/levelName: \"Village Fair\"", Host.Shell.Screen());
    }

    [Fact]
    public void AWonLevelIsSavedAndOpensTheNextOneAfterARestart()
    {
        var run = new GameRun().Start().WinTheVillageUpTo(1);

        // Start is called again on the same run, so the checks below show that the win was saved
        // and read back, not just kept in memory.
        run.Start();
        run.Do("wait 3");
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        Assert.True(profile.levelsProgressDict["lvl_village_1"].passed);
        Assert.Contains("helmet_cap", profile.itemsBought.Select(i => i.id));
        string screen = Host.Shell.Screen();
        Assert.DoesNotContain(Map + "lvl_village_2/locked", screen);
        Assert.Contains(Map + "lvl_village_3/locked", screen);
    }

    [Fact]
    public void TheVillageWonPassesItsGroupAndOpensTheCastleWhoseFullVersionLevelStaysLockedUnpaid()
    {
        var run = new GameRun().Start().WinTheVillageUpTo(7);

        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        Assert.True(profile.levelsProgressDict["grp_village"].passed);
        Assert.True(profile.levelsProgressDict["grp_castle"].unlocked);

        // The free part is over: the full version is offered, and the store does not sell it unpaid.
        run.Do("click UI Root/Menu/Map/BuyFullPanel/Buy", "click UI Root/Menu/Map/Up", "wait 3");
        // Clicking Buy does not buy anything here, so the flag stays false and castle level 1
        // stays locked. The castle group itself shows its name without a lock.
        Assert.False(profile.fullVersionBought);
        Assert.False(profile.levelsProgressDict["lvl_castle_1"].unlocked);
        string screen = Host.Shell.Screen();
        Assert.Contains(Map + "grp_castle/levelName", screen);
        Assert.DoesNotContain(Map + "grp_castle/locked", screen);
    }

    [Fact]
    public void AnUnlockRuleOpensWhenMetStaysShutWhenUnmetAndAFullVersionLevelWaitsForThePurchase()
    {
        // No level is played: the test sets the passed flags by hand and calls CheckLockedStuff,
        // so only the unlock rules are tested.
        new GameRun().Start().Do("wait 3");
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        var unlocks = Object.FindObjectOfType<UnlockProgressHelper>();

        // With village level 1 and its group passed, level 2 opens but level 3 does not, and the
        // castle group opens while castle level 1 stays shut.
        profile.levelsProgressDict["lvl_village_1"].passed = true;
        profile.levelsProgressDict["grp_village"].passed = true;
        unlocks.CheckLockedStuff();
        Assert.True(profile.levelsProgressDict["lvl_village_2"].unlocked);
        Assert.False(profile.levelsProgressDict["lvl_village_3"].unlocked);
        Assert.True(profile.levelsProgressDict["grp_castle"].unlocked);
        Assert.False(profile.levelsProgressDict["lvl_castle_1"].unlocked);

        // Setting the flag and running the check again opens the full-version level.
        profile.fullVersionBought = true;
        unlocks.CheckLockedStuff();
        Assert.True(profile.levelsProgressDict["lvl_castle_1"].unlocked);
    }
}
