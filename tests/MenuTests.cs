/*
 * Drives the game end to end through GameRun scripts of clicks, waits, swipes, keys and setters,
 * then checks the scene as text from Host.Shell.Screen and the game's runtime singletons. Each
 * test starts its own run, and calling Start again on the same run restarts the game over the data
 * the earlier session left, which is how these tests check that state survives a restart. Row
 * finds a shop row by its shown name, and WinTheFirstFight plays the map's first fight by swiping
 * until Victory appears. Both read the current screen, so the shop or the map must be open before
 * they are called. Where a test needs the game's log, console output is redirected around the
 * steps that produce it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Path prefixes of the shop and fight screens as they appear in the screen dump.
    /// </summary>
    const string Shop = "UI Root/Menu/Shop/";
    const string Fight = "UI Root/Fight/Screen/";

    /// <summary>The shop's row of the item shown by that name.</summary>
    static string Row(string itemName)
    {
        // Matches the dump line of a row's itemName label and captures the row's number, so the
        // returned prefix reaches that row's buttons and flags. The prefix and the name are
        // escaped so that characters such as dots or brackets match literally.
        Match m = Regex.Match(Host.Shell.Screen(), Regex.Escape(Shop) + @"Goods/Grid/(\d+)/itemName: """ + Regex.Escape(itemName) + @"""");
        // Fails with the item's name when the open category does not list it.
        Assert.True(m.Success, itemName + " is not in the shop");
        return Shop + "Goods/Grid/" + m.Groups[1].Value + "/";
    }

    /// <summary>The map's first fight, won with swipes, and back to the map.</summary>
    static void WinTheFirstFight(GameRun run)
    {
        run.Do("click UI Root/Menu/Map/Info/Level/Fight", "wait 5", "click " + Fight + "BeforeFight/Continue", "wait 6");
        // Swipes at most 120 times, a second apart, and stops as soon as the Victory title shows.
        // If the fight is not won in time, the assert after the loop is what fails.
        for (int i = 0; i < 120 && !Host.Shell.Screen().Contains(Fight + "AfterFight/Win/Title: \"Victory\""); i++)
            run.Do("swipe 300 300 900 300", "wait 1");
        Assert.Contains(Fight + "AfterFight/Win/Title: \"Victory\"", Host.Shell.Screen());
        // Closing the win panel returns to the map, and the 8-second wait lets that happen before
        // the caller goes on.
        run.Do("click " + Fight + "AfterFight/Win/Close", "wait 8");
    }

    [Fact]
    public void AnItemRewardFromTheServerLandsInTheInventoryWithItsSilver()
    {
        var run = new GameRun().Start();
        run.Do("wait 1");
        var reward = new Dictionary<string, object> { { "userName", "Knight" }, { "message", "A gift" },
            { "reward", "[{\"silver\": 100}, {\"item\": \"helmet_iron\"}]" } };
        // Stores a reward record in the Rewards collection with silver and an item in its reward
        // list. The empty callback ignores the save's result, and the 31-second wait gives the
        // game time to pick the record up.
        IWService<DataStorageService, IDataStorageManager>.Instance.Manager.SaveObject(reward, "Rewards", (o, e) => { });
        run.Do("wait 31");
        string screen = Host.Shell.Screen();
        Assert.Contains("RewardMessage(Clone)/m_silverLabel: \"100\"", screen);
        Assert.Contains(InventoryEditor1.runtime.items, i => i.id == "helmet_iron");

        run.Do("click RewardMessage(Clone)/CloseButton", "click Canvas/ProfileStats/ShopButton", "click " + Shop + "Categories/Helmets");
        screen = Host.Shell.Screen();
        // 1100 is the starting 1000 silver plus the reward's 100. The helmet's row shows as bought
        // because the reward put the helmet in the inventory.
        Assert.Contains("Canvas/ProfileStats/Silver: \"1100\"", screen);
        Assert.Contains(Row("Iron Helmet") + "isBought", screen);
    }

    [Fact]
    public void ASetBoughtInTheShopIsWornWithItsClothAndHelmet()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click Canvas/ProfileStats/ShopButton", "click " + Shop + "Categories/Packs");
        run.Do("click " + Row("Knight's Kit") + "buyButton", "wait 1", "click UI Root/Menu/Play/Inventory", "wait 1");
        Assert.Contains("Canvas/Inventory/ItemName: \"Knight's Kit\"", Host.Shell.Screen());
        run.Do("click Canvas/Inventory/WearButton", "wait 1");

        // After the restart, the profile wears the set's cloth and helmet, so wearing the pack was
        // saved.
        run.Start();
        run.Do("wait 3");
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        Assert.Equal("Chain Mail", profile.getItemCloth().itemName);
        Assert.Equal("Iron Helmet", profile.getItemHelmet().itemName);
    }

    [Fact]
    public void FreeCoinsAreTakenAndThenRefusedWithinTheHour()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click Canvas/ProfileStats/FreeCoinsButton", "click Canvas/FreeCoins/GetCoinsButton");
        int silver = GlobalDataKeeper.runtime.selectedProfile.silverCount;
        // From a start of 1000, the prize is between 200 and 349 silver, and the message shows
        // just the prize. For example, a balance of 1275 must show a label of 275.
        Assert.InRange(silver, 1200, 1349);
        Assert.Contains("RewardForFreeMessage(Clone)/m_countLabel: \"" + (silver - 1000) + "\"", Host.Shell.Screen());

        run.Start();
        run.Do("wait 3", "click Canvas/ProfileStats/FreeCoinsButton", "click Canvas/FreeCoins/GetCoinsButton");
        // After the restart the same button gives nothing, and its label counts down the hour. A
        // reading of 59:5x means fewer than ten seconds have passed since the first take.
        Assert.Equal(silver, GlobalDataKeeper.runtime.selectedProfile.silverCount);
        Assert.Matches("Canvas/FreeCoins/GetCoinsButton/Text: \"59:5\\d\"", Host.Shell.Screen());
    }

    [Fact]
    public void TheStarterKitOfferShowsAfterAWinAndTheStoreRefusesItsPurchase()
    {
        var run = new GameRun().Start();
        run.Do("wait 3");
        // Before any win, the offer is not on screen.
        Assert.DoesNotContain("StarterKitSpecialOfferPopUp", Host.Shell.Screen());
        WinTheFirstFight(run);
        // The win brings the offer up with a six-hour timer that has just started, so it reads
        // 5:59 and some seconds.
        Assert.Matches("StarterKitSpecialOfferPopUp\\(Clone\\)/PopUp/Timer: \"5:59:\\d\\d\"", Host.Shell.Screen());

        run.Do("click StarterKitSpecialOfferPopUp(Clone)/PopUp/MoreInfoButton", "click StarterKitSpecialOfferMessage(Clone)/BuyButton", "wait 1");
        string screen = Host.Shell.Screen();
        // The store refuses the purchase: the detail message closes, the pop-up stays, and the
        // offer is still not marked bought.
        Assert.DoesNotContain("StarterKitSpecialOfferMessage", screen);
        Assert.Contains("StarterKitSpecialOfferPopUp(Clone)/PopUp/MoreInfoButton", screen);
        Assert.False(SingletonGameObject<SpecialOfferController>.Instance.StarterKitSpecialOffer.IsAlreadyBought);
    }

    [Fact]
    public void ACompletedDailyTaskIsTakenAndPaid()
    {
        var run = new GameRun().Start();
        run.Do("wait 3");
        // Today's tasks hold the chicken's task as the server's settings give it (otherwise picked at random).
        var settings = new DailyTaskSettingsData();
        settings.Deserialize(new Dictionary<string, object> { { "taskId", "kill_the_chicken" }, { "category", "KillTheChicken" }, { "settings", "{}" }, { "reward", "[{\"silver\": 100}]" } });
        List<DailyTask> tasks = null;
        SingletonGameObject<DailyTasksController>.Instance.GetCurrentDailyTasksList(t => tasks = t);
        // FindIndex gives -1 when today's tasks lack the chicken task, and Math.Max then picks the
        // first task to replace instead.
        int i = Math.Max(0, tasks.FindIndex(t => t.TaskId == "kill_the_chicken"));
        tasks[i].DeInit();
        tasks[i] = DailyTask.GetTaskFromSettings(settings);
        tasks[i].Init();

        const string Task = "Canvas/DailyTasks/Tasks/kill_the_chicken/";
        run.Do("click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/DailyTasks");
        // The task is not done yet, so it shows its progress text and no take button.
        Assert.Contains(Task + "Progress: \"The chicken is still breathing\"", Host.Shell.Screen());
        Assert.DoesNotContain(Task + "TakeButton", Host.Shell.Screen());

        // GameObject.Find only finds active objects, so the chicken is looked up while it is still
        // shown. The later SetActive(true) needs this reference.
        GameObject chicken = GameObject.Find("MenuScene/Chicken");
        // Clicking the chicken completes the task, and its take button then pays the reward.
        run.Do("click Canvas/DailyTasks/CloseButton", "click MenuScene/Chicken", "click UI Root/Menu/Root/DailyTasks", "click " + Task + "TakeButton");
        Assert.Contains("RewardMessage(Clone)/m_silverLabel: \"100\"", Host.Shell.Screen());
        run.Do("click RewardMessage(Clone)/CloseButton");
        string screen = Host.Shell.Screen();
        // 1000 plus the task's 100. Once taken, the task leaves the list.
        Assert.Contains("Canvas/ProfileStats/Silver: \"1100\"", screen);
        Assert.DoesNotContain(Task, screen);

        // The next chicken task completed, then a new day: its tasks keep the one whose reward is not taken yet.
        tasks[0].DeInit();
        tasks[0] = DailyTask.GetTaskFromSettings(settings);
        tasks[0].Init();
        // The chicken is switched back on so it can be clicked again for the new chicken task.
        chicken.SetActive(true);
        run.Do("click Canvas/DailyTasks/CloseButton", "click MenuScene/Chicken");
        // Dating the last generation one day back makes the next opening of the tasks a new day.
        // The chicken task survives it because its reward has not been taken, and taking it raises
        // 1100 to 1200.
        SingletonGameObject<PersistentDataManager>.Instance.SetValue("dailyTasks_lastDailyTasksGenerationDate", DateTime.Now.AddDays(-1));
        run.Do("click UI Root/Menu/Root/DailyTasks", "click " + Task + "TakeButton", "click RewardMessage(Clone)/CloseButton");
        Assert.Contains("Canvas/ProfileStats/Silver: \"1200\"", Host.Shell.Screen());
    }

    [Fact]
    public void SoundOffIsKeptAcrossARestartAndAFight()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Options",
            "set Canvas/Options/Volume 0.3", "set Canvas/Options/Sound false", "set Canvas/Options/Music false", "click Canvas/Options/CloseButton");

        run.Start();
        run.Do("wait 3", "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Options");
        string screen = Host.Shell.Screen();
        Assert.Contains("Canvas/Options/Sound: toggle off", screen);
        Assert.Contains("Canvas/Options/Music: toggle off", screen);
        // Compared to 3 decimal places, since the volume is a float.
        Assert.Equal(0.3f, AudioController.GetGlobalVolume(), 3);
        Assert.Equal(0f, AudioController.GetCurrentMusic().volume);
        // Entering a fight and exiting before it starts must leave sound off.
        run.Do("click Canvas/Options/CloseButton", "click UI Root/Menu/Root/Play", "click UI Root/Menu/Map/Info/Level/Fight", "wait 5",
            "click UI Root/Fight/Screen/BeforeFight/Exit", "wait 8");

        // Captures the console for the next steps, and the finally block restores it even if a
        // step throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { run.Do("click Canvas/ProfileStats/FreeCoinsButton", "click Canvas/FreeCoins/GetCoinsButton"); }
        finally { Console.SetOut(console); }
        // FreeCoinsCollected shows that the clicks ran while the log was captured, so the missing
        // play-sound line means no sound played, not that nothing happened.
        Assert.Contains("FreeCoinsCollected", log.ToString());
        Assert.DoesNotContain("Audio: play sound", log.ToString());
    }

    [Fact]
    public void ACrossPromotionShowsAtTheSecondEndAndAfterPlayNowItsMessageIsNotShownAgain()
    {
        var run = new GameRun().Start();
        // The first End shows no cross-promotion.
        run.Do("wait 3", "key End");
        Assert.DoesNotContain("CrossPromo", Host.Shell.Screen());
        run.Do("key End");
        // Captures the shown game's name: Game followed by one word character. An empty capture
        // means no cross-promotion came up.
        string game = Regex.Match(Host.Shell.Screen(), @"CrossPromo(Game\w)\(Clone\)/PlayNowButton").Groups[1].Value;
        Assert.NotEqual("", game);

        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { run.Do("click CrossPromo" + game + "(Clone)/PlayNowButton"); }
        finally { Console.SetOut(console); }
        // Play Now opens the store page of the captured game.
        Assert.Contains("OpenURL https://store.example/apps/" + game, log.ToString());

        // Three showings later (every third End), only the other game's message has come.
        for (int i = 0; i < 9; i++) run.Do("key End");
        string screen = Host.Shell.Screen();
        // The played game's message does not come back, yet some other cross-promotion's Play Now
        // button is on screen.
        Assert.DoesNotContain("CrossPromo" + game + "(Clone)", screen);
        Assert.Contains("(Clone)/PlayNowButton", screen);
    }

    [Fact]
    public void ADamagedProfileDatabaseIsReplacedFromItsBackup()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click Canvas/ProfileStats/ShopButton", "click " + Shop + "Categories/Cloth");
        // Buying Chain Mail and winning the first level leave a purchase and progress that the
        // backup must hold.
        run.Do("click " + Row("Chain Mail") + "buyButton", "wait 1", "click UI Root/Menu/Play/Campaign");
        WinTheFirstFight(run);

        // The engine loop is reset before the player database is overwritten with plain text, so
        // the next Start opens a file that is not a database.
        EngineLoop.Reset();
        File.WriteAllText(Path.Combine(run.DataDir, SQLSaver.DBPath_player), "not a database");
        run.Start();
        run.Do("wait 3");
        string screen = Host.Shell.Screen();
        Assert.Contains("Canvas/ProfileStats/Name: \"Knight\"", screen);
        // 200 is the balance right after buying Chain Mail. The bought cloth and the passed first
        // village level also come back from the backup.
        Assert.Contains("Canvas/ProfileStats/Silver: \"200\"", screen);
        Assert.Contains(GlobalDataKeeper.runtime.selectedProfile.itemsBought, i => i.id == "cloth_mail");
        Assert.True(GlobalDataKeeper.runtime.selectedProfile.levelsProgressDict["lvl_village_1"].passed);
    }
}
