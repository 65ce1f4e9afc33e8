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
    /// <summary>A new player signed in, in the shop's packs.</summary>
    static string[] ToTheShop(string name)
    {
        return new[] { "wait 3", "click Canvas/Authorization/Window/ChooseLoginType/PlayAsGuestButton",
            "set Canvas/Authorization/Window/GuestLogin/usernameInput " + name,
            "click Canvas/Authorization/Window/GuestLogin/GuestLoginButton", "wait 2",
            "click Canvas/ProfileStats/ShopButton", "click UI Root/Menu/Shop/Categories/Packs" };
    }

    /// <summary>
    /// On to the LAN lobby wearing a helmet (a match sends the worn cloth, helmet, shield and
    /// sword): the Squire's Kit bought and worn, Multiplayer, LAN.
    /// </summary>
    static string[] ToTheLobby(string kitRow)
    {
        return new[] { "click " + kitRow + "buyButton", "wait 1", "click UI Root/Menu/Play/Inventory", "wait 1",
            "click Canvas/Inventory/SetsButton", "click Canvas/Inventory/WearButton", "click Canvas/Inventory/CloseButton",
            "click UI Root/Menu/Play/Back", "click UI Root/Menu/Root/Multiplayer",
            "click Canvas/Multiplayer/List/Content/LANDuelsButton", "wait 1" };
    }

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
        run.Do(ToTheShop("Arthur"));
        string kitRow = Regex.Match(Host.Shell.Screen(), @"(UI Root/Menu/Shop/Goods/Grid/\d+/)itemName: ""Squire's Kit""").Groups[1].Value;
        run.Do(ToTheLobby(kitRow));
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
            foreach (string c in ToTheShop("Lancelot").Concat(ToTheLobby(kitRow)).Append("click UI Root/Menu/PvP/Join")) other.StandardInput.WriteLine(c);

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
        Assert.Contains("Leather Cap", GameplayController.runtime.fighters.fighter2.character.profile.itemsWearedNames);
        Assert.Contains("Network: RPC SetOpponent from the other side", output.ToString());
        Assert.Contains("[GP] Start fight", output.ToString());
    }
}
