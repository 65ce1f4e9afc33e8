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

    public string Do(params string[] commands)
    {
        foreach (string c in commands) Shell.Execute(c);
        return Output.ToString();
    }
}
