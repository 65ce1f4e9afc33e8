using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MatchmakingMode = ExitGames.Client.Photon.MatchmakingMode;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The network manager over Photon PUN. It is also its own observer: PUN sends its callbacks as
/// messages to every MonoBehaviour, and each one is passed on as the matching observer event.
/// </summary>
public class PUNNetworkManager : MonoBehaviour, INetworkManager, INetworkObserver
{
    /// <summary>
    /// Rooms are made and searched in an SQL lobby, so the filter JoinRoom is given can test the
    /// room properties that CreateRoom shows to the lobby.
    /// </summary>
    private static readonly TypedLobby s_sqlLobby = new TypedLobby("duels", LobbyType.SqlLobby);

    /// <summary>
    /// PUN enters the lobby by itself once connected, and again after leaving a room, and tells
    /// only OnJoinedLobby then. The first one after Connect is passed on as OnConnectedEvent, the
    /// later ones as OnJoinedLobbyEvent.
    /// </summary>
    private bool m_isConnectionReported;

    #region INetworkObserver

    public Action OnConnectedEvent { get; set; }
    public Action<string> OnConnectionFailEvent { get; set; }
    public Action OnDisconnectedEvent { get; set; }
    public Action OnCreatedRoomEvent { get; set; }
    public Action OnCreateRoomFailedEvent { get; set; }
    public Action OnJoinRoomEvent { get; set; }
    public Action OnJoinRoomFailedEvent { get; set; }
    public Action OnLeftRoomEvent { get; set; }
    public Action<int> OnPlayerConnectedEvent { get; set; }
    public Action<int> OnPlayerDisconnectedEvent { get; set; }
    public Action OnJoinedLobbyEvent { get; set; }
    public Action OnLeftLobbyEvent { get; set; }
    public Action<NSEventData> OnReceiveEvent { get; set; }

    #endregion

    #region INetworkManager

    public INetworkObserver NetworkObserver
    {
        get { return this; }
    }

    public bool IsConnected
    {
        get { return PhotonNetwork.connected; }
    }

    public bool IsInLobby
    {
        get { return PhotonNetwork.insideLobby; }
    }

    public bool IsInRoom
    {
        get { return PhotonNetwork.inRoom; }
    }

    public NetworkSession CurrentSession { get; set; }

    /// <summary>
    /// The room holds as many players as it was made for; false outside a room.
    /// </summary>
    public bool IsCurrentRoomComplete
    {
        get { return PhotonNetwork.room != null && PhotonNetwork.room.playerCount == PhotonNetwork.room.maxPlayers; }
    }

    /// <summary>
    /// The local player's number in the room.
    /// </summary>
    public int ClientId
    {
        get { return PhotonNetwork.player.ID; }
    }

    public string RoomId
    {
        get { return PhotonNetwork.room.name; }
    }

    public bool IsMasterClient
    {
        get { return PhotonNetwork.isMasterClient; }
    }

    public void Connect()
    {
        PhotonNetwork.ConnectUsingSettings(Application.version);
    }

    public void Disconnect()
    {
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Sent reliably to the other clients of the room; the sender does not get its own event.
    /// </summary>
    public void RaiseEvent(NSEventData eventData)
    {
        PhotonNetwork.RaiseEvent(eventData.Code, eventData.Parameters, true, null);
    }

    public List<int> GetClientsIdsInJoinedRoom()
    {
        return PhotonNetwork.playerList.Select(p => p.ID).ToList();
    }

    public void LeaveRoom()
    {
        PhotonNetwork.LeaveRoom();
    }

    /// <summary>
    /// Nobody else can join the room, nor find it in the lobby.
    /// </summary>
    public void LockCurrentRoom()
    {
        PhotonNetwork.room.open = false;
        PhotonNetwork.room.visible = false;
    }

    /// <summary>
    /// Joins a random room for maxPlayers that passes the lobby's SQL filter.
    /// </summary>
    public void JoinRoom(byte maxPlayers, string filter)
    {
        PhotonNetwork.JoinRandomRoom(null, maxPlayers, MatchmakingMode.FillRoom, s_sqlLobby, filter);
    }

    public void JoinRoom(string roomId)
    {
        PhotonNetwork.JoinRoom(roomId);
    }

    /// <summary>
    /// The server's time in seconds, the same for every client.
    /// </summary>
    public double GetServerTime()
    {
        return PhotonNetwork.time;
    }

    public void JoinLobby()
    {
        PhotonNetwork.JoinLobby();
    }

    /// <summary>
    /// The server names the room. Its parameters become room properties, all shown to the lobby
    /// for JoinRoom's filter.
    /// </summary>
    public void CreateRoom(byte maxPlayers, Hashtable parameters)
    {
        RoomOptions options = new RoomOptions();
        options.maxPlayers = maxPlayers;
        options.customRoomProperties = new PhotonHashtable();
        foreach (DictionaryEntry entry in parameters)
        {
            options.customRoomProperties.Add(entry.Key, entry.Value);
        }
        options.customRoomPropertiesForLobby = parameters.Keys.Cast<object>().Select(k => k.ToString()).ToArray();

        PhotonNetwork.CreateRoom(null, options, s_sqlLobby);
    }

    #endregion

    private void Awake()
    {
        PhotonNetwork.OnEventCall += OnEvent;
    }

    private void OnDestroy()
    {
        PhotonNetwork.OnEventCall -= OnEvent;
    }

    private void OnEvent(byte eventCode, object content, int senderId)
    {
        NSEventData eventData = new NSEventData(senderId);
        eventData.Code = eventCode;
        foreach (KeyValuePair<string, object> parameter in (Dictionary<string, object>)content)
        {
            eventData.Parameters.Add(parameter.Key, parameter.Value);
        }
        OnReceiveEvent.SafeInvoke(eventData);
    }

    #region PUN callbacks

    private void OnJoinedLobby()
    {
        if (!m_isConnectionReported)
        {
            m_isConnectionReported = true;
            OnConnectedEvent.SafeInvoke();
        }
        else
        {
            OnJoinedLobbyEvent.SafeInvoke();
        }
    }

    private void OnLeftLobby()
    {
        OnLeftLobbyEvent.SafeInvoke();
    }

    private void OnDisconnectedFromPhoton()
    {
        m_isConnectionReported = false;
        OnDisconnectedEvent.SafeInvoke();
    }

    private void OnCreatedRoom()
    {
        OnCreatedRoomEvent.SafeInvoke();
    }

    private void OnPhotonCreateRoomFailed(object[] codeAndMessage)
    {
        OnCreateRoomFailedEvent.SafeInvoke();
    }

    private void OnJoinedRoom()
    {
        OnJoinRoomEvent.SafeInvoke();
    }

    private void OnPhotonJoinRoomFailed(object[] codeAndMessage)
    {
        OnJoinRoomFailedEvent.SafeInvoke();
    }

    private void OnPhotonRandomJoinFailed(object[] codeAndMessage)
    {
        OnJoinRoomFailedEvent.SafeInvoke();
    }

    private void OnLeftRoom()
    {
        OnLeftRoomEvent.SafeInvoke();
    }

    private void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        OnPlayerConnectedEvent.SafeInvoke(player.ID);
    }

    private void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        OnPlayerDisconnectedEvent.SafeInvoke(player.ID);
    }

    #endregion
}
