using System;
using System.IO;

/// <summary>Starts the game as Host does, with its own saved-data folder, and starts it anew in the same folder.</summary>
public sealed class GameRun
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    public readonly StringWriter Output = new StringWriter();
    public Host.Shell Shell { get; private set; }

    public GameRun Start(string scene = null)
    {
        // The game that ran before ends first, saving into its own folder, as a quitting program does.
        UnityEngine.EngineLoop.Reset();
        // A new program's preloader goes to the main scene (a run left in a fight chose its level).
        SL_Preloader.SetMainScene();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Shell = Host.Shell.Start(scene, Output);
        return this;
    }

    /// <summary>The first village levels won, then back from the fight to the menu through the preloader, as a level's exit does.</summary>
    public GameRun WinTheVillageUpTo(int last)
    {
        Do("wait 3");
        for (int i = 1; i <= last; i++)
            SL_WinWin.WinEnemy(GlobalDataKeeper.runtime.levelsDict["lvl_village_" + i], true);
        SL_Preloader.SetMainScene();
        UnityEngine.Application.LoadLevel("Preloader");
        Do("wait 3");
        return this;
    }

    public string Do(params string[] commands)
    {
        foreach (string c in commands) Shell.Execute(c);
        return Output.ToString();
    }
}
