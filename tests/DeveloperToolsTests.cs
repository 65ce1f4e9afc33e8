/*
 * Drives the game in its developer scene through Host.Shell commands (wait, click, set, swipe) and
 * checks both the runtime singletons and the text Host.Shell.Screen() prints, one "path: kind
 * value" entry per element. Several tests call Start a second time on the same GameRun, which
 * restarts the game in that run's own data folder, so the second start reads back whatever the
 * first one saved. Grid rows are read off the screen with regular expressions rather than assumed.
 * WinTheTestFight and SetSilver are shared steps: one swipes until the win title shows, the other
 * sets the profile's silver.
 */
using System.Linq;
using Xunit;

public class DeveloperToolsTests
{
    /// <summary>
    /// Path prefix of the tuning panel; SpeedPopup extends it to the controls inside the X_Speed
    /// settings popup.
    /// </summary>
    const string Tuning = "UI Root/Menu/Tuning/";
    const string SpeedPopup = Tuning + "X_Speed/Settings/PanelTweakSettings/Panel/X_Speed/";

    [Fact]
    public void ATuningValueEditedInItsPopupIsKeptAfterARestart()
    {
        var run = new GameRun().Start("Developer");
        // Opens the popup, moves its localOffset slider to 0.75, then saves the tuning with the
        // panel's own Save button.
        run.Do("wait 5", "click " + Tuning + "X_Speed/Settings", "set " + SpeedPopup + "localOffset 0.75", "click " + Tuning + "Save", "wait 1");
        // The edited enemy is remembered by name, so after the restart it is found by name and not
        // by its place in the list.
        string tuned = GlobalDataKeeper.runtime.enemies[0].enemyName;

        run.Start("Developer");
        run.Do("wait 5", "click " + Tuning + "X_Speed/Settings");
        // The popup shows the value as typed, 0.75, while the stored field below must read 50, so
        // this test also fixes how the slider value maps to the stored number.
        Assert.Contains(SpeedPopup + "localOffset: slider 0.75", Host.Shell.Screen());
        Assert.Equal(50, GlobalDataKeeper.runtime.enemies.Single(e => e.enemyName == tuned).speed_localOffset);
    }

    [Fact]
    public void AnEnemyEditedInTheEnemiesEditorIsKeptAfterARestart()
    {
        const string Editor = "UI Root/Menu/Enemies/";
        var run = new GameRun().Start("Developer");
        // Picks a row in the enemy list, types 42 into its armour tweak, puts on the item listed
        // as helmet.helmet_iron and saves; that item is expected back under the name helmet_iron.
        run.Do("wait 5", "click UI Root/Menu/EnemiesTab", "wait 5", "click " + Editor + "List/Grid/2", "wait 5",
            "set " + Editor + "Tweaks/List/Grid/armour/Value 42", "click " + Editor + "Cloth/List/Grid/helmet.helmet_iron", "wait 5",
            "click " + Editor + "Save");
        // Read from the editor before the restart, because the editor's current enemy is not
        // carried across it.
        string edited = EnemiesEditorController.runtime.curEnemy.enemyName;

        run.Start("Developer");
        run.Do("wait 5");
        // Single throws on zero or several matches, so the saved enemy must still exist and its
        // name must be unique.
        BaseEnemy kept = GlobalDataKeeper.runtime.enemies.Single(e => e.enemyName == edited);
        Assert.Equal(42, kept.armour);
        Assert.Equal("helmet_iron", kept.helmet.name);
    }

    [Fact]
    public void ATestFightAgainstTheChosenLevelsEnemyIsFoughtWithSwipesToItsAfterFightPanelWithItsAnimationEventsLogged()
    {
        var run = new GameRun().Start("Developer");
        // logWorksToggle is switched on before the fight starts so that its animation events are
        // logged; the AnimationEventsTab check at the end depends on this.
        run.Do("wait 5", "set " + Tuning + "logWorksToggle true", "click UI Root/Menu/Fight/Levels/Grid/lvl_castle_1", "wait 5",
            "click UI Root/Menu/Fight/Start", "wait 1");
        Assert.Contains("FightCanvas/CountDown: \"", Host.Shell.Screen());
        // The swipe is made with the tuning tab open, so fight input must still reach the fight;
        // enemy health below 100 proves the hit landed.
        run.Do("click UI Root/Menu/TuningTab", "wait 5", "swipe 300 300 900 300", "wait 1");
        Assert.True(GameplayController.runtime.isFighting);
        Assert.Equal("Castle Guard", GameplayController.runtime.fighters.enemy.enemy.enemyName);
        Assert.True(GameplayController.runtime.fighters.enemyFighter.curHealth < 100f);

        WinTheTestFight(run);
        Assert.Contains("UI Root/Menu/Fight/Win/Title: \"Victory\"", Host.Shell.Screen());
        run.Do("click UI Root/Menu/AnimationEventsTab");
        Assert.Contains("GPMM receive", Host.Shell.Screen());

        // Opening the tuning again marks the fought enemy in its list.
        run.Do("click UI Root/Menu/TuningTab", "wait 1");
        // If no row is labelled Castle Guard, the group value is an empty string and the toggle
        // assertion below fails.
        string row = System.Text.RegularExpressions.Regex.Match(Host.Shell.Screen(), Tuning + "Enemies/Grid/(\\d+)/lbl: \"Castle Guard\"").Groups[1].Value;
        Assert.Contains(Tuning + "Enemies/Grid/" + row + ": toggle on", Host.Shell.Screen());
    }

    [Fact]
    public void AfterAWonTestFightTheMapsFightGoesThroughToItsScene()
    {
        var run = new GameRun().Start("Developer");
        run.Do("wait 5", "click UI Root/Menu/Fight/Levels/Grid/lvl_castle_1", "wait 5", "click UI Root/Menu/Fight/Start",
            "click UI Root/Menu/TuningTab", "wait 6");
        WinTheTestFight(run);

        // The test fight's result is averaged over its level's runs, which its start counts.
        run.Do("click UI Root/Menu/LevelsTab", "click UI Root/Menu/Map/Info/Level/Fight", "wait 8");
        // The Continue button appearing means the map's fight reached its BeforeFight screen
        // instead of stopping at the test fight's result.
        Assert.Contains("UI Root/Fight/Screen/BeforeFight/Continue: button", Host.Shell.Screen());
    }

    static void WinTheTestFight(GameRun run)
    {
        // At most 150 rounds of one swipe and one second each, stopping early once the win title
        // is on screen; the loop asserts nothing, so each caller checks the result itself.
        for (int i = 0; i < 150 && !Host.Shell.Screen().Contains("UI Root/Menu/Fight/Win/Title"); i++)
            run.Do("swipe 300 300 900 300", "wait 1");
    }

    [Fact]
    public void AProfileUploadedFromTheDeveloperOptionsComesBackWithADownload()
    {
        var run = new GameRun().Start();
        // Signs in with the social login button on a normal start, then restarts in the developer
        // scene in the same data folder, so the signed-in account is used for the upload.
        run.Do("wait 3", "click Canvas/Authorization/Window/ChooseLoginType/FacebookButton", "wait 3");

        run.Start("Developer");
        // The map's opponent is the chosen level's, not the config's first enemy.
        run.Do("wait 5", "click UI Root/Menu/Fight/Levels/Grid/lvl_castle_1", "wait 5");
        // The profile as it is uploaded, then as it is after spending its silver.
        SetSilver(777);
        // The upload takes the profile with 777 silver; SetSilver(5) then changes it locally, so
        // reading 777 after the download proves the downloaded copy replaced the local one.
        run.Do("click UI Root/Menu/OptionsTab", "click UI Root/Menu/Options/Upload", "wait 2");
        SetSilver(5);

        run.Do("click UI Root/Menu/Options/Download", "wait 8");
        Assert.Equal(777, GlobalDataKeeper.runtime.selectedProfile.silverCount);
        // The loading panel must be off again once the download finishes.
        Assert.Contains("UI Root/LoadingPanel: toggle off", Host.Shell.Screen());
    }

    [Fact]
    public void AProfileAddedInThePlayerEditorKeepsWhatItBuysAndShowsItInItsInventory()
    {
        const string Players = "UI Root/Menu/Players/";
        var run = new GameRun().Start("Developer");
        // Typing a name and pressing Add creates the profile; the inventory is then opened to
        // check what it wears.
        run.Do("wait 5", "set " + Players + "Name Squire", "click " + Players + "Add", "wait 3", "click UI Root/Menu/inventoryToggle", "wait 3");
        // The new profile wears the default profile's armour.
        Assert.Matches(Players + "InventoryEditor/Cloth/List/Grid/\\d+/weared", Host.Shell.Screen());
        run.Do("click UI Root/Menu/inventoryToggle", "click UI Root/Menu/shopToggle", "wait 2");
        // The shop's row for Chain Mail is looked up by its label, because its index can vary.
        string row = System.Text.RegularExpressions.Regex.Match(Host.Shell.Screen(), "Shop/Goods/Grid/(\\d+)/itemName: \"Chain Mail\"").Groups[1].Value;
        run.Do("click UI Root/Menu/Shop/Goods/Grid/" + row + "/buyButton", "wait 2");
        Assert.Contains("UI Root/Menu/Shop/Goods/Grid/" + row + "/isBought", Host.Shell.Screen());

        run.Start("Developer");
        // After the restart the added profile is expected at List/Grid/1, and its inventory must
        // still list the armour it bought.
        run.Do("wait 5", "click " + Players + "List/Grid/1", "wait 3", "click UI Root/Menu/inventoryToggle", "wait 3");
        string screen = Host.Shell.Screen();
        Assert.Contains(Players + "List/Grid/1/lbl: \"Squire\"", screen);
        Assert.Matches(Players + "InventoryEditor/Cloth/List/Grid/\\d+/name_lbl: \"Chain Mail\"", screen);
        Assert.Equal("Squire", PlayerEditor.runtime.characterPrefab.profile.playerName);
        // The editor must have built a character for the selected profile, not only loaded its
        // data.
        Assert.NotNull(PlayerEditor.runtime.characterPrefab.character);
    }

    /// <summary>
    /// Writes the count straight into the selected profile and calls SaveDB2 right after, so the
    /// change does not stay only in memory.
    /// </summary>
    static void SetSilver(int silver)
    {
        GlobalDataKeeper.runtime.selectedProfile.silverCount = silver;
        GlobalDataKeeper.runtime.SaveDB2();
    }

    [Fact]
    public void TheDCPsEnemyListChoosesTheMapFightsEnemyAndTheLevelsSettingsChangeInTheFight()
    {
        var run = new GameRun().Start();
        // On a normal start, a level is chosen on the map, the DCP panel picks the enemy at
        // Grid/2, and the level's fight starts; the Castle Guard check shows the DCP choice
        // overrides the level's own enemy.
        run.Do("wait 3", "click UI Root/Menu/Map/Levels/lvl_village_1", "click UI Root/Menu/Map/DCPToggle", "wait 2",
            "click UI Root/Menu/Map/DCP/Enemies/Grid/2", "wait 3", "click UI Root/Menu/Map/Info/Level/Fight", "wait 6");
        Assert.Equal("Castle Guard", GameplayController.runtime.fighters.enemy.enemy.enemyName);

        // Inside the fight, the DCP location panel switches the fight mode; the change must reach
        // the level held by ML_SavedInfoHelper.
        run.Do("click UI Root/DCP/LocationToggle", "click UI Root/DCP/Location/fightMode", "click UI Root/DCP/Location/fightMode/list/Time");
        Assert.Equal(FightMode.Time, ML_SavedInfoHelper.runtime.level.fightMode);
        Assert.Contains("UI Root/DCP/Play/DCP", Host.Shell.Screen());
        // Back to the menu, so that the preloader's next scene is the menu again.
        run.Do("click UI Root/Fight/Screen/BeforeFight/Exit", "wait 3");
    }
}
