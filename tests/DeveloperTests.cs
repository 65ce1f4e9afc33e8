using System.Linq;
using Xunit;

public class DeveloperTests
{
    [Fact]
    public void TheDeveloperSceneListsTheConfigsEnemiesAndProfiles()
    {
        var run = new GameRun().Start("Developer");
        run.Do("wait 3");
        string screen = Host.Shell.Screen();
        Assert.Contains("UI Root/LoadingPanel: toggle off", screen);
        Assert.NotEmpty(GlobalDataKeeper.runtime.enemies);
        foreach (string name in GlobalDataKeeper.runtime.enemies.Select(e => e.enemyName))
            Assert.Matches("UI Root/Menu/Fight/Enemies/Grid/\\d+/lbl: \"" + name + "\"", screen);
        foreach (string name in GlobalDataKeeper.runtime.players.Select(p => p.playerName))
            Assert.Matches("UI Root/Menu/Fight/Profiles/Grid/\\d+/lbl: \"" + name + "\"", screen);
    }
}
