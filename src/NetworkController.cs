using UnityEngine;

/// <summary>
/// The local-network (LAN) duel of PvPPanel: one device hosts and sends its address, the other
/// receives it, and the two then talk through netView's RPCs. No other device is on this build's
/// network, so a hosted game is never joined, a search never finds one, and RPCs sent to the others
/// reach no one.
/// </summary>
[RequireComponent(typeof(NetworkView))]
public class NetworkController : MonoBehaviour
{
    public static NetworkController runtime;

    public NetworkView netView { get; private set; }

    private bool m_isSendingIP;
    private bool m_isReceivingIP;

    private void Awake()
    {
        runtime = this;
        netView = GetComponent<NetworkView>();
    }

    /// <summary>
    /// Hosts a game and starts sending this device's address to the network.
    /// </summary>
    public void StartSendingIP()
    {
        StopNetworking();
        m_isSendingIP = true;
    }

    /// <summary>
    /// Starts listening for the address of a device that hosts a game.
    /// </summary>
    public void StartReceivingIP()
    {
        StopNetworking();
        m_isReceivingIP = true;
    }

    /// <summary>
    /// Stops hosting or searching.
    /// </summary>
    public void StopNetworking()
    {
        m_isSendingIP = false;
        m_isReceivingIP = false;
    }
}
