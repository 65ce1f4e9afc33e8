using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class LanTests
{
    /// <summary>A new player, with the healing ability bought in the shop (a swipe up and to the right drinks a bottle),
    /// from the menu to the LAN lobby (Multiplayer, LAN).</summary>
    static readonly string[] ToTheLobby = { "wait 3", "click Canvas/ProfileStats/ShopButton", "click UI Root/Menu/Shop/Categories/Abilities",
        "click UI Root/Menu/Shop/Goods/Grid/5/buyButton", "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Multiplayer",
        "click Canvas/Multiplayer/List/Content/LANDuelsButton", "wait 1" };
    const string Heal = "swipe 300 100 900 600";

    [Fact]
    public void TwoGamesLinkedOnThisMachineFightEachOtherToOneResultAndLeaveTogether()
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
            Func<string> said = () => { lock (output) return output.ToString(); };
            // The two talk over the socket in real time: both run frames until the other side has shown what is awaited.
            Func<Func<bool>, bool> bothUntil = done =>
            {
                var clock = Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < 60 && !done())
                {
                    run.Do("wait 0.5");
                    other.StandardInput.WriteLine("wait 0.5");
                    other.StandardInput.WriteLine("screen");
                    Thread.Sleep(100);
                }
                return done();
            };
            foreach (string c in ToTheLobby.Append("click UI Root/Menu/PvP/Join")) other.StandardInput.WriteLine(c);
            Assert.True(bothUntil(() => GameplayController.runtime.isFighting && said().Contains("[GP] Start fight")));
            // This side drinks its three bottles at full health.
            run.Do(Heal, "wait 1", Heal, "wait 1", Heal, "wait 1");
            Assert.Equal(0, FightTestEditor.runtime.player.profile.healthPotions);
            Assert.Equal(GameplayController.GameMode.LANDuel, GameplayController.runtime.CurrentGameMode);
            Assert.Contains("Leather Armour", GameplayController.runtime.fighters.fighter2.character.profile.itemsWearedNames);
            Assert.Contains("Network: RPC SetOpponent from the other side", said());

            // The host's slashes: each is played on both sides (the other's hit sound tells it has landed there).
            for (int hits = 1; hits < 150 && !GameplayController.runtime.isFightFinished; hits++)
            {
                run.Do("swipe 300 300 900 300", "wait 1");
                var clock = Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < 10 && Regex.Matches(said(), "play sound SwordHit").Count < hits)
                {
                    other.StandardInput.WriteLine("wait 0.1");
                    Thread.Sleep(50);
                }
                if (hits == 10)
                {
                    string health = Regex.Match(Host.Shell.Screen(), @"HealthBars/Enemy/Slider: (slider [\d.]+)").Groups[1].Value;
                    Assert.NotEqual("slider 1", health);
                    Assert.True(bothUntil(() => said().Contains("HealthBars/Player/Slider: " + health)));
                    // There the host's moves are the opponent's.
                    Assert.Matches("FightAnimations/enemySetLabel: \"(?!Idle)", said());
                    // The other side heals with a bottle of its own: this side's copy of it heals too.
                    other.StandardInput.WriteLine(Heal);
                    Assert.True(bothUntil(() => Regex.Match(Host.Shell.Screen(), @"HealthBars/Enemy/Slider: (slider [\d.]+)").Groups[1].Value != health));
                }
            }
            Assert.Contains("UI Root/Fight/AfterFightPvP/Win: \"Victory\"", Host.Shell.Screen());
            Assert.True(bothUntil(() => said().Contains("UI Root/Fight/AfterFightPvP/Loose: \"Defeat\"")));

            // A rematch starts the fight again on both sides; Back on this side leaves it on both, back to the
            // play menu, and no campaign fight goes on.
            run.Do("click UI Root/Menu/PvP/Rematch");
            Assert.True(bothUntil(() => GameplayController.runtime.isFighting && Regex.Matches(said(), @"\[GP\] Start fight").Count == 2));
            run.Do("click UI Root/Menu/PvP/Back");
            Assert.True(bothUntil(() => said().Contains("Network: OnDisconnectedFromServer")));
            run.Do("wait 65");
            foreach (string c in new[] { "wait 65", "screen", "quit" }) other.StandardInput.WriteLine(c);
            other.WaitForExit(30000);
        }

        Assert.Contains("UI Root/Menu/Tabs/Play: toggle on", Host.Shell.Screen());
        Assert.DoesNotContain("UI Root/Menu/PvP/", Host.Shell.Screen());
        Assert.False(GlobalDataKeeper.runtime.selectedProfile.levelsProgressDict["lvl_village_1"].passed);
        string end = output.ToString();
        Assert.Contains("UI Root/Menu/Tabs/Play: toggle on", end.Substring(end.LastIndexOf("UI Root/LoadingPanel")));
        Assert.DoesNotContain("Fight won", end);
    }
}
