/*
 * Opens the Developer scene and checks its lists against the config data in
 * GlobalDataKeeper.runtime. The fight screen has enemy and profile grids, the tuning panel follows
 * the chosen enemy, and the enemies editor has cloth, combo and tweak panes. Grid rows are named
 * by index.
 */
using System.Linq;
using Xunit;

public class DeveloperTests
{
    [Fact]
    public void TheDeveloperSceneListsTheConfigsFightersAndTunesTheChosenEnemy()
    {
        var run = new GameRun().Start("Developer");
        run.Do("wait 5");
        string screen = Host.Shell.Screen();
        Assert.Contains("UI Root/LoadingPanel: toggle off", screen);
        Assert.NotEmpty(GlobalDataKeeper.runtime.enemies);
        foreach (string name in GlobalDataKeeper.runtime.enemies.Select(e => e.enemyName))
            Assert.Matches("UI Root/Menu/Fight/Enemies/Grid/\\d+/lbl: \"" + name + "\"", screen);
        foreach (string name in GlobalDataKeeper.runtime.players.Select(p => p.playerName))
            Assert.Matches("UI Root/Menu/Fight/Profiles/Grid/\\d+/lbl: \"" + name + "\"", screen);
        // The tuning panel starts on the first enemy.
        Assert.Contains("UI Root/Menu/Tuning/enemyName: \"" + GlobalDataKeeper.runtime.enemies[0].enemyName + "\"", screen);

        BaseEnemy last = GlobalDataKeeper.runtime.enemies[GlobalDataKeeper.runtime.enemies.Count - 1];
        // The last row's index is Count - 1. Armour is shown with "0.##", so 12.5 gives "12.5", 3
        // gives "3" and 2.345 gives "2.35".
        run.Do("click UI Root/Menu/Tuning/Enemies/Grid/" + (GlobalDataKeeper.runtime.enemies.Count - 1), "wait 5");
        screen = Host.Shell.Screen();
        Assert.Contains("UI Root/Menu/Tuning/enemyName: \"" + last.enemyName + "\"", screen);
        Assert.Contains("UI Root/Menu/Tuning/armour/value_lbl: \"" + last.armour.ToString("0.##") + "\"", screen);
    }

    [Fact]
    public void TheEnemiesEditorListsTheConfigsEnemiesAndShowsTheChosenOnesClothCombosAndTweaks()
    {
        var run = new GameRun().Start("Developer");
        run.Do("wait 5", "click UI Root/Menu/EnemiesTab", "wait 5", "click UI Root/Menu/Enemies/List/Grid/2", "wait 5");
        string screen = Host.Shell.Screen();
        var enemies = GlobalDataKeeper.runtime.enemies;
        // Here the row index i must match, so the grid lists the enemies in the same order as the
        // runtime list.
        for (int i = 0; i < enemies.Count; i++)
            Assert.Contains("UI Root/Menu/Enemies/List/Grid/" + i + "/enemy_name: \"" + enemies[i].enemyName + "\"", screen);
        BaseEnemy chosen = enemies[2];
        Assert.Contains("UI Root/Menu/Enemies/Name: input \"" + chosen.enemyName + "\"", screen);
        Assert.Contains("UI Root/Menu/Enemies/Cloth/List/Grid/head." + chosen.head.name + ": toggle on", screen);
        Assert.Contains("UI Root/Menu/Enemies/Combos/List/Grid/0/lbl: \"" + chosen.animSet[0] + "\"", screen);
        // The tweak input uses invariant culture, so 12.5 reads "12.5" whatever the test's culture
        // is.
        Assert.Contains("UI Root/Menu/Enemies/Tweaks/List/Grid/armour/Value: input \"" + System.Convert.ToString(chosen.armour, System.Globalization.CultureInfo.InvariantCulture) + "\"", screen);

        // An enemy added while the list is sorted by rating: each row still stands for its own enemy.
        run.Do("click UI Root/Menu/Enemies/SortRating", "wait 5", "set UI Root/Menu/Enemies/Name Brigand", "click UI Root/Menu/Enemies/Add", "wait 5");
        screen = Host.Shell.Screen();
        // enemies is the list read before these clicks, so these checks count on Add putting
        // Brigand into that same list object.
        for (int i = 0; i < enemies.Count; i++)
            Assert.Contains("UI Root/Menu/Enemies/List/Grid/" + i + "/enemy_name: \"" + enemies[i].enemyName + "\"", screen);
        Assert.Contains("Brigand", enemies.Select(e => e.enemyName));
    }
}
