/*
 * Plays a survival run through the menu. The mode stays locked until the profile has seven
 * challenge wins. The first enemy is beaten by swiping, and the run goes on to a second enemy.
 * Losing to that enemy ends the run with a timer before the next one. The high score from the
 * first win is read from the score controller and must survive a restart.
 */
using Xunit;

public class SurvivalTests
{
    const string Score = "UI Root/Fight/Screen/InFight/SurvivalScore/";

    [Fact]
    public void ASurvivalRunGoesOnToTheNextEnemyAndItsHighScoreIsKeptAfterTheLoss()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Survival", "wait 1");
        Assert.Contains("Canvas/Survival/NotAvailableByChallengeProgress", Host.Shell.Screen());

        // The panel opens after 7 challenge wins.
        GlobalDataKeeper.runtime.selectedProfile.gameProgress.winFirstCount = 7;
        run.Do("click Canvas/Survival/CloseButton", "click UI Root/Menu/Root/Survival", "click Canvas/Survival/Available/StartButton", "wait 10",
            "click UI Root/Fight/Screen/BeforeFight/Continue", "wait 6");
        Assert.Equal("Squire", GameplayController.runtime.fighters.enemy.enemy.enemyName);

        // Swipes up to 150 times until the enemy index moves past the first enemy.
        for (int i = 0; i < 150 && GameplayController.runtime.SurvivalModeEnemyIndex == 0; i++)
            run.Do("swipe 300 300 900 300", "wait 1");
        run.Do("wait 8");
        Assert.Equal("Castle Guard", GameplayController.runtime.fighters.enemy.enemy.enemyName);
        Assert.True(GameplayController.runtime.isFighting);
        int highScore = SingletonGameObject<ScoreController>.Instance.SurvivalModeHighScore;
        // One beaten enemy gives a high score from 100 to 199, and the in-fight label shows the
        // same number.
        Assert.InRange(highScore, 100, 199);
        Assert.Contains(Score + "HighScore: \"" + highScore + "\"", Host.Shell.Screen());

        // The second enemy wins: the run ends, and the next one waits for its timer.
        for (int i = 0; i < 120 && !Host.Shell.Screen().Contains("NextSurvivalFightIsNotAvailableMessage(Clone)/NextFightNotAvailable/Timer"); i++)
            run.Do("wait 5");
        Assert.Contains("NextSurvivalFightIsNotAvailableMessage(Clone)/NextFightNotAvailable/ResetTimerForAdButton", Host.Shell.Screen());
        // The message's OK leaves the Defeat panel, whose Close goes back to the menu.
        run.Do("click NextSurvivalFightIsNotAvailableMessage(Clone)/CloseButton");
        Assert.Contains("UI Root/Fight/Screen/AfterFight/Loose/Close: button", Host.Shell.Screen());
        run.Do("click UI Root/Fight/Screen/AfterFight/Loose/Close", "wait 8");
        Assert.Contains("UI Root/Menu/Map/Info/Level/Fight: button", Host.Shell.Screen());
        Assert.False(GameplayController.runtime.IsSurvivalMode);

        run.Start();
        run.Do("wait 3");
        // The high score comes back unchanged after the restart.
        Assert.Equal(highScore, SingletonGameObject<ScoreController>.Instance.SurvivalModeHighScore);
    }
}
