/*
 * Drives a network match as a state machine on its own GameObject. Each To...State method builds a
 * state object and hands it to ChangeState. ChangeState ends the old state, begins the new one and
 * relays each state's updates through OnSessionStateUpdateEvent. IsBotSession decides whether the
 * start, process and end steps use bot or networked states. Create builds a session, runs Init and
 * registers it on the network manager, and StopSession tears it down.
 */
using System;
using UnityEngine;

public class NetworkSession : MonoBehaviour
{
    public Action<INetworkSessionState> OnSessionStateUpdateEvent { get; set; }
    public Action OnSessionStateChanged { get; set; }
    /// <summary>
    /// Length in seconds of the countdown BattleProcessState runs while the other player is away.
    /// </summary>
    public const float MaxReconnectionTime = 30f;
    public const float ReconnectionRetryTime = 2f;
    public const float MaxPlayerWaitingTime = 3f;

    /// <summary>
    /// SessionType values of the states that name them through NetworkSession (numbers as in NetworkSessionState).
    /// </summary>
    public enum SessionType { Matchmaking = 2, BotBattleReady = 3, BotBattleStart = 4 }

    public INetworkManager NetworkManager { get; set; }
    public INetworkSessionState CurrentState { get; set; }
    public INetworkSessionState PreviousState { get; set; }

    public IGamePlayControllerAdapter GamePlayerAdapter { get; set; }

    /// <summary>
    /// Shows the current state's SessionType number in the inspector; it keeps its last value when
    /// the state becomes null.
    /// </summary>
    [SerializeField]
    private string currentStateLabel;

    private string restartSessionRoomId;

    private bool isActiveSession;
    public  bool IsActiveSession
    {
        get { return isActiveSession; }
    }

    public bool IsBotSession { get; private set; }

    public static NetworkSession Create(INetworkManager networkManager, IGamePlayControllerAdapter gamePlayerAdapter)
    {
        var networkSession = new GameObject("network.session").AddComponent<NetworkSession>();
        networkSession.Init(networkManager, gamePlayerAdapter);
        networkManager.CurrentSession = networkSession;
        return networkSession;
    }

    public virtual void Init(INetworkManager networkManager, IGamePlayControllerAdapter gamePlayerAdapter)
    {
        NetworkManager = networkManager;
        GamePlayerAdapter = gamePlayerAdapter;

        CurrentState = null;
        PreviousState = null;
        IsBotSession = false;
    }

    /// <summary>
    /// Marks the session active and rejoins the given room through the reconnection state.
    /// </summary>
    public virtual void RestartSession(string roomId)
    {
        isActiveSession = true;
        ToReconnectionState(roomId);
    }

	public virtual void StartSession()
    {
        isActiveSession = true;
        ToReadyForMatchmakingState();
    }

    /// <summary>
    /// Entering battle-ready clears IsBotSession, and the game is accepted at once when the new
    /// state implements IBattleReadyState.
    /// </summary>
    public void StartLANArenaMatch()
    {
        ToBattleReadyState();
        var battleReadyState = CurrentState as IBattleReadyState;
        if (battleReadyState != null)
        {
            battleReadyState.AcceptGame();
        }
    }

    /// <summary>
    /// Begins the stored previous state object again rather than a new one. Because ChangeState
    /// records the current state as previous, two calls in a row swap back and forth.
    /// </summary>
    public virtual void ToPreviousState()
    {
        ChangeState(PreviousState);
    }

    public virtual void ToReadyForMatchmakingState()
    {
        ChangeState(new ReadyForMatchmakingState());
    }

    public virtual void ToNetworkConnectionState()
    {
        ChangeState(new NetworkConnectionState());
    }

    public virtual void ToMatchmakingState(float localPlayerRating, byte maxPlayers)
    {
        var matchmakingState = new MatchmakingState(localPlayerRating, maxPlayers);
        ChangeState(matchmakingState);
    }

    public virtual void ToReconnectionState(string roomId)
    {
        var reconnectionState = new ReconnectionState(roomId);
        ChangeState(reconnectionState);
    }

    public virtual void ToBattleReadyState()
    {
        IsBotSession = false;
        ChangeState(new BattleReadyState());
    }

    /// <summary>
    /// The variant depends on IsBotSession, set true only by ToBotSession and false by Init and
    /// ToBattleReadyState.
    /// </summary>
    public virtual void ToBattleStartState()
    {
        var startBattleState = IsBotSession
            ? new BotBattleStartState() as INetworkSessionState
            : new BattleStartState(GamePlayerAdapter);
        ChangeState(startBattleState);
    }

    public virtual void ToBattleProcessState()
    {
        var processBattleState = IsBotSession
            ? new BotBattleProcessState() as INetworkSessionState
            : new BattleProcessState(GamePlayerAdapter);
        ChangeState(processBattleState);
    }

    public virtual void ToBattleEndState(int winnerId)
    {
        var endBattleState = IsBotSession
            ? new BotBattleEndState() as INetworkSessionState
            : new BattleEndState(winnerId);
        ChangeState(endBattleState);
    }

    public void ToBotSession()
    {
        IsBotSession = true;
        INetworkSessionState botBattleStartState = new BotBattleReadyState();
        ChangeState(botBattleStartState);
    }

    /// <summary>
    /// Ends the current state before disconnecting, then unregisters and destroys this GameObject.
    /// </summary>
    public virtual void StopSession()
    {
        isActiveSession = false;
        ChangeState(null);
        NetworkManager.Disconnect();
        NetworkManager.CurrentSession = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// The update handler is attached before BeginState, so updates raised during entry already
    /// reach OnSessionStateUpdateEvent. With null, the old state ends, none begins, and
    /// OnSessionStateChanged still fires. Passing the current state ends and restarts it, and it
    /// also becomes PreviousState.
    /// </summary>
    public virtual void ChangeState(INetworkSessionState state)
    {
        PreviousState = CurrentState;
        if (PreviousState != null)
        {
            PreviousState.EndState();
            PreviousState.OnSessionUpdate -= OnSessionStateUpdate;
        }

        CurrentState = state;
        if (CurrentState != null)
        {
            CurrentState.OnSessionUpdate += OnSessionStateUpdate;
            CurrentState.BeginState(this);
            currentStateLabel = CurrentState.SessionType.ToString();
        }

        if (OnSessionStateChanged != null)
        {
            OnSessionStateChanged();
        }
    }

    private void OnSessionStateUpdate(INetworkSessionState sessionState)
    {
        if (OnSessionStateUpdateEvent != null)
        {
            OnSessionStateUpdateEvent(sessionState);
        }
    }
}
