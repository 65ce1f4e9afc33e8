// Stand-in for Photon PUN's PhotonNetwork facade (Photon is not on these machines): an in-process loopback of the Photon server in which this client is alone. Connecting, the lobby and rooms work; each request is answered a frame later by PUN's callback message to every MonoBehaviour (as PUN's SendMonoMessage does), and after connecting or leaving a room the client enters the lobby by itself (PUN's default autoJoinLobby). No room but this client's own exists, so a random join or a join by name fails, a room never gets a second player, and an event reaches no other client.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using ClientState = PhotonHandler.ClientState;

/// <summary>The client's connection to the Photon server; round-trip figures in milliseconds (0 in process).</summary>
public class NetworkingPeer
{
    public int RoundTripTime { get; internal set; }
    public int RoundTripTimeVariance { get; internal set; }
}

public static class PhotonNetwork
{
    public static NetworkingPeer networkingPeer = new NetworkingPeer();

    public delegate void EventCallback(byte eventCode, object content, int senderId);

    /// <summary>Events raised by the other clients of the room; this client is alone, so none arrive.</summary>
    public static EventCallback OnEventCall;

    /// <summary>PUN's error codes for a failed join.</summary>
    const short GameDoesNotExist = 32758;
    const short NoRandomMatchFound = 32760;

    static PhotonHandler s_handler;
    static readonly PhotonPlayer s_playerWithoutConnection = new PhotonPlayer();

    /// <summary>The connection's state lives on its handler object, so a new start of the game (all objects destroyed) begins disconnected.</summary>
    static PhotonHandler Handler
    {
        get
        {
            if (s_handler == null)
            {
                s_handler = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
                UnityEngine.Object.DontDestroyOnLoad(s_handler.gameObject);
            }
            return s_handler;
        }
    }

    static ClientState State { get { return s_handler == null ? ClientState.Disconnected : s_handler.state; } }

    public static bool connected { get { return State != ClientState.Disconnected && State != ClientState.Connecting && State != ClientState.Disconnecting; } }
    public static bool insideLobby { get { return State == ClientState.JoinedLobby; } }
    public static bool inRoom { get { return State == ClientState.Joined; } }
    public static Room room { get { return inRoom ? s_handler.room : null; } }
    public static PhotonPlayer player { get { return s_handler == null ? s_playerWithoutConnection : s_handler.player; } }
    public static PhotonPlayer[] playerList { get { return inRoom ? new[] { s_handler.player } : new PhotonPlayer[0]; } }
    /// <summary>The first player in a room is its master client, and no one else comes.</summary>
    public static bool isMasterClient { get { return inRoom; } }
    /// <summary>The in-process server's clock, in seconds.</summary>
    public static double time { get { return Time.realtimeSinceStartup; } }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (State != ClientState.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while disconnected. Current state: " + State);
            return false;
        }
        PhotonHandler h = Handler;
        h.state = ClientState.Connecting;
        h.Later(ClientState.Connecting, () => EnterLobby(h));
        return true;
    }

    public static void Disconnect()
    {
        if (State == ClientState.Disconnected || State == ClientState.Disconnecting) return;
        PhotonHandler h = s_handler;
        h.state = ClientState.Disconnecting;
        h.Later(ClientState.Disconnecting, () =>
        {
            h.state = ClientState.Disconnected;
            h.room = null;
            h.player.ID = -1;
            SendMonoMessage("OnDisconnectedFromPhoton", null);
        });
    }

    public static bool JoinLobby()
    {
        if (State != ClientState.JoinedLobby) return false;
        PhotonHandler h = s_handler;
        h.state = ClientState.JoiningLobby;
        h.Later(ClientState.JoiningLobby, () => EnterLobby(h));
        return true;
    }

    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
    {
        if (!CanJoinFromLobby("JoinRandomRoom")) return false;
        PhotonHandler h = s_handler;
        h.Later(ClientState.JoinedLobby, () => SendMonoMessage("OnPhotonRandomJoinFailed", new object[] { NoRandomMatchFound, "No match found" }));
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!CanJoinFromLobby("JoinRoom")) return false;
        PhotonHandler h = s_handler;
        h.Later(ClientState.JoinedLobby, () => SendMonoMessage("OnPhotonJoinRoomFailed", new object[] { GameDoesNotExist, "Game does not exist" }));
        return true;
    }

    /// <summary>A room without a name gets one from the server; this client enters it as its first player (ID 1).</summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanJoinFromLobby("CreateRoom")) return false;
        PhotonHandler h = s_handler;
        h.state = ClientState.Joining;
        h.Later(ClientState.Joining, () =>
        {
            h.room = new Room(roomName ?? Guid.NewGuid().ToString(), roomOptions.maxPlayers);
            h.player.ID = 1;
            h.state = ClientState.Joined;
            SendMonoMessage("OnCreatedRoom", null);
            SendMonoMessage("OnJoinedRoom", null);
        });
        return true;
    }

    /// <summary>The room closes as its last player leaves; the client goes back to the lobby.</summary>
    public static bool LeaveRoom()
    {
        if (!inRoom)
        {
            Debug.LogWarning("PhotonNetwork.LeaveRoom() failed. Not in a room.");
            return false;
        }
        PhotonHandler h = s_handler;
        h.state = ClientState.Leaving;
        h.Later(ClientState.Leaving, () =>
        {
            h.room = null;
            h.player.ID = -1;
            h.state = ClientState.JoiningLobby;
            SendMonoMessage("OnLeftRoom", null);
            h.Later(ClientState.JoiningLobby, () => EnterLobby(h));
        });
        return true;
    }

    /// <summary>Sent to the other clients of the room; there are none.</summary>
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        if (!inRoom)
        {
            Debug.LogWarning("RaiseEvent() failed. Your event is not being sent! Check if your are in a Room");
            return false;
        }
        return true;
    }

    static bool CanJoinFromLobby(string operation)
    {
        if (State == ClientState.JoinedLobby) return true;
        Debug.LogError(operation + " failed. Client is not on the master server or not yet ready. Current state: " + State);
        return false;
    }

    static void EnterLobby(PhotonHandler h)
    {
        h.state = ClientState.JoinedLobby;
        SendMonoMessage("OnJoinedLobby", null);
    }

    /// <summary>Calls the method by that name on every object with a MonoBehaviour; a pair of values goes as one object[].</summary>
    static void SendMonoMessage(string methodName, object parameter)
    {
        var targets = new List<GameObject>();
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            if (!targets.Contains(mb.gameObject)) targets.Add(mb.gameObject);
        foreach (GameObject go in targets) go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>PUN's object that keeps the connection alive; here it holds the loopback's state and answers requests on the next Update.</summary>
public class PhotonHandler : MonoBehaviour
{
    internal enum ClientState { Disconnected, Connecting, JoiningLobby, JoinedLobby, Joining, Joined, Leaving, Disconnecting }

    internal ClientState state = ClientState.Disconnected;
    internal Room room;
    internal readonly PhotonPlayer player = new PhotonPlayer();

    readonly List<KeyValuePair<ClientState, Action>> m_pending = new List<KeyValuePair<ClientState, Action>>();

    /// <summary>Runs the answer later if the client is still in the state the request left it in (a disconnect drops what was asked before).</summary>
    internal void Later(ClientState expected, Action answer) { m_pending.Add(new KeyValuePair<ClientState, Action>(expected, answer)); }

    void Update()
    {
        var due = m_pending.ToArray();
        m_pending.Clear();
        foreach (var step in due)
            if (state == step.Key) step.Value();
    }
}
