using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The local-network (LAN) duel of PvPPanel: one device hosts a game with Unity's networking and
/// sends its address to the network over UDP, the other listens for that address and connects to
/// it, and the two then talk through netView's RPCs. Where the address is sent and the port (of both
/// the address and the game) are the settings GAME_LAN_ADDRESS and GAME_LAN_PORT; by default this
/// machine ("localhost") and 25000.
/// </summary>
[RequireComponent(typeof(NetworkView))]
public class NetworkController : MonoBehaviour
{
    public static NetworkController runtime;

    public NetworkView netView { get; private set; }

    private bool m_isReceivingIP;

    private string m_address;
    private int m_port;
    private UdpClient m_udp;
    /// <summary>The host heard while receiving (address and port), set by the listening thread.</summary>
    private volatile string m_hostHeard;

    private void Awake()
    {
        runtime = this;
        netView = GetComponent<NetworkView>();
        m_address = Environment.GetEnvironmentVariable("GAME_LAN_ADDRESS") ?? "localhost";
        m_port = int.Parse(Environment.GetEnvironmentVariable("GAME_LAN_PORT") ?? "25000");
    }

    /// <summary>
    /// Hosts a game and starts sending this device's address to the network, once a second until
    /// the opponent has connected.
    /// </summary>
    public void StartSendingIP()
    {
        StopNetworking();
        if (Network.InitializeServer(1, m_port, false) != NetworkConnectionError.NoError)
            return;
        UdpClient udp = m_udp = new UdpClient { EnableBroadcast = true };
        byte[] message = Encoding.UTF8.GetBytes(m_port.ToString());
        StartThread(() =>
        {
            while (true)
            {
                udp.Send(message, message.Length, m_address, m_port);
                Thread.Sleep(1000);
            }
        });
    }

    /// <summary>
    /// Starts listening for the address of a device that hosts a game; the first one heard is
    /// connected to.
    /// </summary>
    public void StartReceivingIP()
    {
        StopNetworking();
        m_isReceivingIP = true;
        // Several devices may listen on one machine: the port is shared.
        UdpClient udp = m_udp = new UdpClient();
        udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        udp.Client.Bind(new IPEndPoint(IPAddress.Any, m_port));
        StartThread(() =>
        {
            IPEndPoint from = null;
            byte[] message = udp.Receive(ref from);
            m_hostHeard = from.Address + " " + Encoding.UTF8.GetString(message);
        });
    }

    /// <summary>
    /// Stops hosting or searching, and leaves the game.
    /// </summary>
    public void StopNetworking()
    {
        m_isReceivingIP = false;
        m_hostHeard = null;
        StopUdp();
        Network.Disconnect();
        // A new game starts with neither side loaded.
        if (PvPPanel.runtime != null)
        {
            PvPPanel.runtime.isOpponentReady = false;
            PvPPanel.runtime.isProfileReady = false;
        }
    }

    private void Update()
    {
        string host = m_hostHeard;
        if (host == null || !m_isReceivingIP)
            return;
        m_hostHeard = null;
        m_isReceivingIP = false;
        StopUdp();
        string[] parts = host.Split(' ');
        Network.Connect(parts[0], int.Parse(parts[1]));
    }

    private void OnDestroy()
    {
        StopNetworking();
    }

    private void StopUdp()
    {
        if (m_udp != null)
            m_udp.Close();
        m_udp = null;
    }

    /// <summary>The UDP work runs beside the game until its socket is closed.</summary>
    private static void StartThread(Action work)
    {
        new Thread(() =>
        {
            try { work(); }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }) { IsBackground = true }.Start();
    }

    #region Connection messages
    // The host: the opponent joined, so the address is no longer sent.
    private void OnPlayerConnected(NetworkPlayer player)
    {
        StopUdp();
        PvPPanel.runtime.Connected();
    }

    private void OnConnectedToServer()
    {
        PvPPanel.runtime.Connected();
    }

    private void OnPlayerDisconnected(NetworkPlayer player)
    {
        OpponentLeft();
    }

    private void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        OpponentLeft();
    }

    /// <summary>
    /// The other side left the match: this side leaves it too, as its Back does, back to the map.
    /// </summary>
    private void OpponentLeft()
    {
        PvPPanel.runtime.ExitFight(true);
        PvPPanel.runtime.Back();
        MenuControllerEditor.runtime.playToggle.value = true;
        PvPPanel.runtime.gameObject.SetActive(false);
    }
    #endregion

    #region RPC
    /// <summary>
    /// The opponent's worn cloth, helmet, shield and sword, then every bought Shirt and Ability
    /// (PvPPanel.Connected), as their profile: it has all of them bought and wears the first four.
    /// </summary>
    private void SetOpponent(string items)
    {
        string[] names;
        SQLSaver.stringToArray(items, out names);
        List<BaseItem> bought = names.Select(n => GlobalDataKeeper.runtime.items.FirstOrDefault(i => i.itemName == n)).Where(i => i != null).ToList();

        BaseProfile profile = new BaseProfile();
        profile.itemsBought = bought.ToArray();
        profile.itemsBoughtNames = bought.Select(i => i.itemName).ToArray();
        profile.itemsBoughtTypes = bought.Select(i => i.type).ToArray();
        profile.itemsBoughtMults = bought.Select(i => i.itemMultiplyer).ToArray();
        profile.WearBestItems(bought.Take(4).ToList());

        PvPPanel.runtime.LoadEnemy(profile);
    }

    /// <summary>
    /// The opponent has loaded this side's character. If this side has loaded the opponent's too, it
    /// was the first to finish and waits on the loading panel: the fight starts.
    /// </summary>
    private void OpponentReady()
    {
        PvPPanel.runtime.isOpponentReady = true;
        if (PvPPanel.runtime.isProfileReady)
        {
            GlobalDataKeeper.runtime.SetLoading(false, null, globalLoadingPanel: false);
            PvPPanel.runtime.EnterFight();
        }
    }

    private void EnterFight()
    {
        PvPPanel.runtime.EnterFight();
    }

    /// <summary>
    /// The opponent used a healing ability: it heals this side's copy of the opponent.
    /// </summary>
    private void OnUseHealthPotion()
    {
        FightTestEditor.runtime.OnUseHealthPotionEnemyPvP();
    }

    /// <summary>
    /// The opponent drew an ability's gesture: this side's copy of the opponent plays it.
    /// </summary>
    private void GestureRecognicedEnemyPvP(string groupName)
    {
        FightTestEditor.runtime.GestureRecognicedEnemyPvP(groupName);
    }
    #endregion
}
