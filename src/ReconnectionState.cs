/*
 * Session state that rejoins a given room after losing it. BeginState subscribes six observer
 * events and either joins the room, through the lobby, or connects first. A successful connect or
 * lobby join leads to JoinRoom with the stored id, and a joined room hands over to the battle
 * state. A disconnect starts a 30-second countdown that retries the connection every 2 seconds
 * and, if time runs out, zeroes the player's health and stops the session. A failed join clears
 * the profile's last room id and stops the session.
 */
using System;
using System.Collections;
using UnityEngine;

public class ReconnectionState : INetworkSessionState {
    public Action<INetworkSessionState> OnSessionUpdate {
        get;
        set;
    }

    public float RemainingReconnectionTime {
        get;
        private set;
    }

    NetworkSession networkSession;
    MonoBehaviour coroutineHandler;

    string targetRoomId;

    /// <summary>
    /// Set for the lifetime of a countdown so that repeated disconnect events do not start a second
    /// one.
    /// </summary>
    bool m_isReconnecting;

    public ReconnectionState(string roomId) {
        targetRoomId = roomId;
    }

    public int SessionType {
        get {
            return (int)NetworkSessionStates.Reconnection;
        }
    }
	
    #region INetworkSessionState implementation

    public void BeginState(NetworkSession networkSession) {
        this.networkSession = networkSession;

        networkSession.NetworkManager.NetworkObserver.OnConnectedEvent += OnConnectedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnConnectionFailEvent += OnConnectionFailEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent += OnDisconnectedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnJoinRoomEvent += OnJoinRoomEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnJoinRoomFailedEvent += OnJoinRoomFailedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnJoinedLobbyEvent += OnJoinedLobbyEventHandler;

        // Coroutines run on this helper object; destroying it in EndState stops a countdown that
        // is still running.
        coroutineHandler = new GameObject("network.state.handler").AddComponent<EmptyComponent>();

        if(networkSession.NetworkManager.IsConnected) {
            ConnectToRoom();
        }
        else {
            ConnectToNetwork();
        }

        if(OnSessionUpdate != null) {
            OnSessionUpdate(this);
        }
    }

    public void EndState() {
        networkSession.NetworkManager.NetworkObserver.OnConnectedEvent -= OnConnectedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnConnectionFailEvent -= OnConnectionFailEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent -= OnDisconnectedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnJoinRoomEvent -= OnJoinRoomEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnJoinRoomFailedEvent -= OnJoinRoomFailedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnJoinedLobbyEvent -= OnJoinedLobbyEventHandler;

        GameObject.Destroy(coroutineHandler.gameObject);
    }

    public string GetDescription() {
        string desсription = string.Format("Reconnection");

        return desсription;
    }

    #endregion

    void ConnectToNetwork() {
        networkSession.NetworkManager.Connect();
    }

    void OnConnectedEventHandler() {
        if(OnSessionUpdate != null) {
            OnSessionUpdate(this);
        }
        ConnectToRoom();
    }

    void OnConnectionFailEventHandler(string error) {

    }

    void OnDisconnectedEventHandler() {
        if(!m_isReconnecting) {
            coroutineHandler.StartCoroutine(RetryConnectionCoroutine());
        }
    }

    IEnumerator RetryConnectionCoroutine() {
        m_isReconnecting = true;

        RemainingReconnectionTime = 30.0f;
        float timeToReconnectionAttempt = 2.0f;

        // The loop has no exit on success: it ends only when the time runs out or the helper is
        // destroyed. Example: at 60 fps about 15 attempts fit in 30 seconds.
        while(RemainingReconnectionTime > 0.0f) {
            RemainingReconnectionTime -= Time.deltaTime;
            timeToReconnectionAttempt -= Time.deltaTime;

            if(timeToReconnectionAttempt <= 0.0f) {
                ConnectToNetwork();
                timeToReconnectionAttempt = 2.0f;
            }

            // Listeners are notified every frame so they can show RemainingReconnectionTime.
            OnSessionUpdate.SafeInvoke(this);

            yield return null;
        }

        // stop battle cause time is gone
        IGamePlayControllerAdapter fightControllerAdapter = networkSession.GamePlayerAdapter;
        fightControllerAdapter.SetHealthForUnit(fightControllerAdapter.PlayerUnitId, 0.0f);
        fightControllerAdapter.StopSession();
        networkSession.StopSession();

        m_isReconnecting = false;
    }

    void ConnectToRoom() {
		// JoinRoom is issued only from the lobby; otherwise the lobby is joined first, and
		// OnJoinedLobbyEventHandler then joins the room.
		if(networkSession.NetworkManager.IsInLobby)
		{
			networkSession.NetworkManager.JoinRoom(targetRoomId);
		}
		else
		{
			networkSession.NetworkManager.JoinLobby();
		}
    }

    void OnJoinRoomEventHandler() {
        networkSession.ToBattleProcessState();

        // After the switch, the new current state's listeners are notified, not this state's.
        if(networkSession.CurrentState.OnSessionUpdate != null) {
            networkSession.CurrentState.OnSessionUpdate(networkSession.CurrentState);
        }
    }

    void OnJoinRoomFailedEventHandler() {
        KnightsUserProfile userProfile = IWService<UserSessionService, IUserSessionManager>.Instance.Manager.CurrentUserProfile as KnightsUserProfile;
        // Clearing the saved room id keeps later reconnects from targeting the room that just
        // failed.
        userProfile.LastRoomId = null;
        networkSession.ChangeState(null);
        networkSession.StopSession();
    }

    ///< Workaround that fix changing to lobby when reCONnection and fail after Leave
    void OnJoinedLobbyEventHandler() {
        // Joins the stored room as soon as the lobby is reached, so a lobby join after a leave
        // still ends in the target room.
        networkSession.NetworkManager.JoinRoom(targetRoomId);
    }
}
