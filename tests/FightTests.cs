/*
 * Tests campaign fights started from the map: winning with swipes, hit effects and the enemy's
 * blocking, holding block, life bottles, pausing, a loss and its paid recovery, and the shop
 * suggestions after a win. StartFight gives a fight on the first level that is already running,
 * after the BeforeFight screen and the countdown. Most waits are loops that poll the screen text
 * with a fixed cap and assert after the loop, so a fight that never reaches the awaited state
 * fails on the assertion instead of hanging. Audio is checked through the current music ID or
 * through lines the game writes to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class FightTests
{
    const string Screen = "UI Root/Fight/Screen/";

    /// <summary>From the start to the first level's fight, begun.</summary>
    static GameRun StartFight()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click UI Root/Menu/Map/Info/Level/Fight", "wait 5", "click " + Screen + "BeforeFight/Continue", "wait 6");
        return run;
    }

    [Fact]
    public void AFightFromTheMapIsWonWithSwipesAndTheMapOpensTheNextLevel()
    {
        var run = StartFight();
        // The enemy's health slider reads exactly 1 at the start, so any change after a swipe
        // means damage.
        Assert.Contains("FightCanvas/HealthBars/Enemy/Slider: slider 1", Host.Shell.Screen());

        // A stroke to the right that rises a little is still the plain swipe right.
        run.Do("swipe 300 300 900 310", "wait 1");
        Assert.DoesNotContain("FightCanvas/HealthBars/Enemy/Slider: slider 1", Host.Shell.Screen());

        // At most 120 swipes, one per second, until the victory title shows.
        for (int i = 0; i < 120 && !Host.Shell.Screen().Contains(Screen + "AfterFight/Win/Title: \"Victory\""); i++)
            run.Do("swipe 300 300 900 300", "wait 1");
        Assert.Contains(Screen + "AfterFight/Win/Title: \"Victory\"", Host.Shell.Screen());

        run.Do("click " + Screen + "AfterFight/Win/Close", "wait 8");
        string map = Host.Shell.Screen();
        Assert.Contains("UI Root/LoadingPanel: toggle off", map);
        // Closing the win panel returns to the map with the first level marked defeated and the
        // second one open to fight.
        Assert.Contains("UI Root/Menu/Map/Levels/lvl_village_1/defeated", map);
        Assert.Contains("UI Root/Menu/Map/Levels/lvl_village_2/winButton", map);
    }

    [Fact]
    public void HitsShakeTheCameraBleedSoundAndThePeasantsAIBlocksAfterTwoOfThem()
    {
        var run = StartFight();
        Assert.StartsWith("FightTheme", AudioController.GetCurrentMusic().audioID);
        EnemyFighter enemy = GameplayController.runtime.fighters.enemyFighter;
        Transform camera = Object.FindObjectOfType<CameraShake>().transform;
        float shake = 0f;
        bool missedHits = false, blocked = false;
        // Console output is captured to catch the audio lines, and is restored in finally so that
        // a failed assertion does not leave later tests writing into this StringWriter.
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            // At most 900 steps: every 45th step (0, 45, 90, ...) swipes and the others wait 0.03
            // s, so the enemy gets time to react between hits.
            for (int frame = 0; frame < 900 && !blocked; frame++)
            {
                run.Do(frame % 45 == 0 ? "swipe 300 300 900 300" : "wait 0.03");
                // The largest angle the camera turns away from its rest rotation over the whole
                // loop; above zero means the hits shook it.
                shake = Mathf.Max(shake, Quaternion.Angle(camera.localRotation, Quaternion.identity));
                missedHits |= enemy.ai.isMHBlock;
                // missedHits latches once isMHBlock has been seen true; blocked then needs that
                // flag cleared again while the character is blocking, so a block before any
                // isMHBlock does not end the loop.
                blocked = missedHits && !enemy.ai.isMHBlock && enemy.character.isBlock;
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.True(blocked);
        Assert.True(shake > 0f);
        // A Blood(Clone) child under the enemy shows the hit effect was spawned on it.
        Assert.NotNull(enemy.transform.Find("Blood(Clone)"));
        Assert.Contains("Audio: play sound SwordHit", log.ToString());
        Assert.Contains("Audio: play sound HitCloth", log.ToString());
        Assert.DoesNotContain(Screen + "InFight/Output/enemyHealth: slider 1", Host.Shell.Screen());
    }

    [Fact]
    public void TheBlockButtonHeldMakesThePlayerBlockUntilItIsLetGo()
    {
        var run = StartFight();
        ProfileFighter player = GameplayController.runtime.fighters.profileFighter;
        var blocking = new List<bool>();
        // Each animation set that starts is recorded as true only if it is the Block set and the
        // character is blocking at that moment.
        player.anim.animSetStarted += set => blocking.Add(set.animType == (int)AnimTypes.Block && player.character.isBlock);

        run.Do("press " + Screen + "InFight/Input/Block 1");
        // At least one started set during the press must have been a real block.
        Assert.Contains(true, blocking);
        run.Do("wait 2");
        // Two seconds after the press, the player has left block and the current set is no longer
        // Block.
        Assert.False(player.character.isBlock);
        Assert.NotEqual((int)AnimTypes.Block, player.GetCurrentSet().animType);
    }

    [Fact]
    public void ALifeBottleUsedInAFightIsTakenShownAndSaved()
    {
        var run = StartFight();
        run.Do("click " + Screen + "InFight/HealthBottle");
        // Using a bottle lowers the count shown in the fight at once.
        Assert.Contains("UI Root/Fight/ProfileInfo/LifeBottles: \"2\"", Host.Shell.Screen());

        // Leaves the fight through the pause panel and restarts in the same data folder; the
        // lowered count must have been saved.
        run.Do("key Escape", "click " + Screen + "InFight/PausePanel/Exit", "wait 8");
        run.Start();
        run.Do("wait 3");
        Assert.Equal(2, GlobalDataKeeper.runtime.selectedProfile.healthPotions);
    }

    [Fact]
    public void TheBackKeyPausesTheFightAndThePausePanelsExitGoesBackToTheMap()
    {
        var run = StartFight();
        run.Do("key Escape");
        Assert.True(GameplayController.runtime.isFightPaused);
        Assert.Contains(Screen + "InFight/PausePanel/Exit: button", Host.Shell.Screen());

        run.Do("click " + Screen + "InFight/PausePanel/Exit", "wait 8");
        string map = Host.Shell.Screen();
        Assert.Contains("UI Root/LoadingPanel: toggle off", map);
        Assert.Contains("UI Root/Menu/Map/Info/Level/Fight: button", map);
        // Leaving through the pause panel adds one exit to the first level's stats.
        Assert.Equal(1, GlobalDataKeeper.runtime.selectedProfile.GetProgressElement("lvl_village_1").stats.exits);
        Assert.StartsWith("MainMenuTheme", AudioController.GetCurrentMusic().audioID);
    }

    [Fact]
    public void ALossWithTooLittleSilverToRecoverOffersTheCurrencyPacksAndTheCountdownGoesOnAfter()
    {
        var run = new GameRun().Start();
        run.Do("wait 3");
        // Silver is set to zero in memory just before the fight, so recovering cannot be paid.
        GlobalDataKeeper.runtime.selectedProfile.silverCount = 0;
        run.Do("click UI Root/Menu/Map/Info/Level/Fight", "wait 5", "click " + Screen + "BeforeFight/Continue");
        // Waits up to 300 rounds of five seconds, without attacking, until the enemy wins and the
        // recover offer appears.
        for (int i = 0; i < 300 && !Host.Shell.Screen().Contains(Screen + "EndOfFight/Recover/RecoverButton"); i++)
            run.Do("wait 5");

        run.Do("click " + Screen + "EndOfFight/Recover/RecoverButton", "wait 5");
        string screen = Host.Shell.Screen();
        // With no silver, the recover button opens only the silver packs; no gold pack is listed.
        Assert.Matches(Regex.Escape(Screen) + @"BuyCurrency/SilverPacks/Grid/\d+/itemName: ""Pouch of Silver""", screen);
        Assert.DoesNotContain("Pouch of Gold", screen);
        Assert.Contains(Screen + "EndOfFight/Recover/RecoverButton", screen);

        // After the shop closes, the recover countdown goes on and the twelve seconds let it end
        // in the defeat panel.
        run.Do("click " + Screen + "BuyCurrency/Close", "wait 12");
        Assert.Contains(Screen + "AfterFight/Loose/Title: \"Defeat\"", Host.Shell.Screen());
        run.Do("click " + Screen + "AfterFight/Loose/Close", "wait 8");
        // A lost fight leaves the first level still open to fight, not marked defeated.
        Assert.Contains("UI Root/Menu/Map/Levels/lvl_village_1/winButton", Host.Shell.Screen());
    }

    [Fact]
    public void ARecoveryPaidAfterALossOnTimeGoesBackIntoTheFightWithTheLevelsTimeAgain()
    {
        var run = StartFight();
        // The level's clock shows 55 to 59 just after the fight starts.
        Assert.Matches("InFight/Output/timeLabel: \"5[5-9]\"", Host.Shell.Screen());
        // The fight ends when the level's time runs out.
        run.Do("wait 58");
        GameplayController gp = GameplayController.runtime;
        Assert.True(gp.isFightFinished);
        // The clock stops close to 60 seconds, with both fighters still alive, so the fight was
        // lost on time and not on health.
        Assert.InRange(gp.currentFightTime, 60f, 60.1f);
        Assert.True(gp.fighters.profileFighter.curHealth > 0f && gp.fighters.enemyFighter.curHealth > 0f);

        for (int i = 0; i < 30 && !Host.Shell.Screen().Contains(Screen + "EndOfFight/Recover/RecoverButton"); i++)
            run.Do("wait 5");
        run.Do("click " + Screen + "EndOfFight/Recover/RecoverButton", "wait 2");
        Assert.True(GameplayController.runtime.isFighting);
        Assert.Matches("InFight/Output/timeLabel: \"5[5-9]\"", Host.Shell.Screen());
        // After paying for the recovery, silver is 900 both in the profile and on the fight's
        // label, and the clock starts again from the level's time.
        Assert.Equal(900, GlobalDataKeeper.runtime.selectedProfile.silverCount);
        Assert.Contains("UI Root/Fight/ProfileInfo/Silver: \"900\"", Host.Shell.Screen());
    }

    [Fact]
    public void AfterTheThirdVillageWinTheRecommendationsShowItsPrizeForMoneyAndThePlayersGoods()
    {
        // Marks the first two village levels won and returns to the menu through the preloader, so
        // the third level can be fought.
        var run = new GameRun().Start().WinTheVillageUpTo(2);
        run.Do("click UI Root/Menu/Map/Levels/lvl_village_3", "click UI Root/Menu/Map/Info/Level/Fight", "wait 5",
            "click " + Screen + "BeforeFight/Continue", "wait 6");
        for (int i = 0; i < 120 && !Host.Shell.Screen().Contains(Screen + "AfterFight/Win/Close"); i++)
            run.Do("swipe 300 300 900 300", "wait 1");

        run.Do("click " + Screen + "AfterFight/Win/Close");
        string screen = Host.Shell.Screen();
        // After the third win, the recommendations list Long Sword first, next to the player's
        // current silver of 1000.
        Assert.Contains(Screen + "AfterFight/Recommendations/Items/Grid/1/itemName: \"Long Sword\"", screen);
        Assert.Contains(Screen + "AfterFight/Recommendations/Have/ProfileInfo/Silver: \"1000\"", screen);
    }
}
