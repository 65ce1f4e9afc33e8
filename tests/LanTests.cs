using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

public class LanTests
{
    /// <summary>A new player, from the menu to the LAN lobby (Multiplayer, LAN).</summary>
    static readonly string[] ToTheLobby = { "wait 3", "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Multiplayer",
        "click Canvas/Multiplayer/List/Content/LANDuelsButton", "wait 1" };

    [Fact]
    public void TwoGamesLinkedOnThisMachineBothEnterTheFightAgainstTheOthersCharacter()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
        listener.Stop();
        Environment.SetEnvironmentVariable("GAME_LAN_PORT", port);

        // This side hosts.
        var run = new GameRun().Start();
        run.Do(ToTheLobby);
        run.Do("click UI Root/Menu/PvP/Create");

        // The other device: a second game, started as Host with its own saved data, joins.
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
        };
        start.Environment["GAME_DATA_DIR"] = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        start.Environment["GAME_LAN_PORT"] = port;
        var output = new StringBuilder();
        using (Process other = Process.Start(start))
        {
            other.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            other.BeginOutputReadLine();
            foreach (string c in ToTheLobby.Append("click UI Root/Menu/PvP/Join")) other.StandardInput.WriteLine(c);

            // The two talk over the socket in real time: both run frames until each has started the fight.
            Func<bool> otherFights = () => { lock (output) return output.ToString().Contains("[GP] Start fight"); };
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 60 && !(GameplayController.runtime.isFighting && otherFights()))
            {
                run.Do("wait 0.5");
                other.StandardInput.WriteLine("wait 0.5");
                Thread.Sleep(100);
            }
            other.StandardInput.WriteLine("quit");
            other.WaitForExit(30000);
        }

        Assert.True(GameplayController.runtime.isFighting);
        Assert.Equal(GameplayController.GameMode.LANDuel, GameplayController.runtime.CurrentGameMode);
        Assert.Contains("Leather Armour", GameplayController.runtime.fighters.fighter2.character.profile.itemsWearedNames);
        Assert.Contains("Network: RPC SetOpponent from the other side", output.ToString());
        Assert.Contains("[GP] Start fight", output.ToString());
    }
}
