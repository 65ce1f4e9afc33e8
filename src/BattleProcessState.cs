/*
 * Runs the live player-versus-player fight by relaying between the local fight adapter and the
 * network. Local fight events (damage, attack, block, death, animation, UI health) go out as coded
 * events, and received codes are applied back through the adapter. Death reports are compared by
 * server time to pick the winner, and a battle-end event moves the other side to the end state
 * too. When the other player drops, a coroutine counts down the reconnection window; when that
 * player returns, unit ids and health are exchanged to resynchronize. EndState removes every
 * subscription BeginState makes.
 */
using System;
using System.Collections;
using UnityEngine;

public class BattleProcessState : INetworkSessionState, IBattleProcessState
{
    private NetworkSession networkSession;
    private IGamePlayControllerAdapter fightControllerAdapter;
    private MonoBehaviour coroutineHandler;

    private double currentBattleEndTime;

    //  Event/Action codes
    //  FightController/GamePlayController action

    //  110 = OnSetDamageEvent
    //  111 = OnAttackEvent
    //  112 = OnDeadEvent
    //  113 = Send BattleEnd
    //  114 = RestoreHealthState
    //  115 = RestoreUnitsIdsState
    //  116 = OnUpdateAnimationEvent
    //  118 = OnBlockEvent
    //  119 = OnUpdateUIHealth

    public BattleProcessState(IGamePlayControllerAdapter gamePlayAdapter)
    {
        fightControllerAdapter = gamePlayAdapter;
    }

    /// <summary>
    /// Seconds left in the reconnection window, set to NetworkSession.MaxReconnectionTime and
    /// lowered by each frame's delta; the last frame can leave it slightly below zero.
    /// </summary>
    public float RemainingReconnectionTime
    {
        get; set;
    }

	public int SessionType
    {
        get { return (int)NetworkSessionType.BattleProcess; }
    }

    public Action<INetworkSessionState> OnSessionUpdate { get; set; }

    /// <summary>
    /// True only while the reconnection countdown runs; cleared when the other player returns or
    /// the window runs out.
    /// </summary>
    public bool IsReconnection { get; set; }
    public float WaitForEndBattleTime { get { return 1f; } }

    /// <summary>
    /// Winner unit id passed on by SendBattleEnd and ToBattleEnd; reset to -100 on entry before any
    /// handler has chosen one.
    /// </summary>
    private int winnerId;
    /// <summary>
    /// Server time of the local unit's death, or -1 while it is alive; compared with the time in a
    /// received death event.
    /// </summary>
    private double currentDeadTime;
    private bool isBattleEnd;

    public void BeginState(NetworkSession networkSession)
    {
        this.networkSession = networkSession;

        winnerId = -100;

        currentDeadTime = -1.0f;

        isBattleEnd = false;

        // Starts the fight only when it is not already running, so entering with a fight in
        // progress leaves it untouched.
        if (!fightControllerAdapter.IsSessionStarted)
        {
            fightControllerAdapter.StartSession();
        }

        networkSession.NetworkManager.NetworkObserver.OnReceiveEvent += OnReceiveEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnPlayerDisconnectedEvent += OnPlayerDisconnectedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnPlayerConnectedEvent += OnPlayerConnectedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent += OnDisconnectedEventHandler;

        // Hosts the reconnection coroutine; EndState destroys it.
        coroutineHandler = new GameObject("network.state.handler").AddComponent<EmptyComponent>();

        fightControllerAdapter.OnSetDamageEvent += OnSetDamageEventHandler;
        fightControllerAdapter.OnAttackEvent += OnAttackEventHandler;
        fightControllerAdapter.OnBlockEvent += OnBlockEventHandler;
        fightControllerAdapter.OnDeadEvent += OnDeadEventHandler;
        fightControllerAdapter.OnUpdateAnimationEvent += OnUpdateAnimationEventHandler;
        fightControllerAdapter.OnUpdateUIHealthEvent += OnUpdateUIHealthEventHandler;
        fightControllerAdapter.OnSurrenderEvent += OnSurrenderEventHandler;

        // Stores the current room id on the signed-in user's profile.
        var userProfile = IWService<UserSessionService, IUserSessionManager>.Instance.Manager.CurrentUserProfile as KnightsUserProfile;
        userProfile.LastRoomId = networkSession.NetworkManager.RoomId;

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    /// <summary>
    /// Losing this client's own connection ends the state with no successor, so no battle-end state
    /// follows.
    /// </summary>
    private void OnDisconnectedEventHandler()
    {
        networkSession.ChangeState(null);
    }

    /// <summary>
    /// Only another player's return matters. Deactivating the helper GameObject halts its countdown
    /// coroutine. Unit ids go out before health, and the peer answers the health event by sending
    /// its own id back (case 114).
    /// </summary>
    private void OnPlayerConnectedEventHandler(int id)
    {
        if (id == networkSession.NetworkManager.ClientId)
        {
            return;
        }

        IsReconnection = false;
        coroutineHandler.gameObject.SetActive(false);

        RestoreUnitsIdsState();
        RestoreEnemyState();

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    /// <summary>
    /// The helper object is reactivated because a previous return may have deactivated it, and the
    /// countdown starts on it.
    /// </summary>
    private void OnPlayerDisconnectedEventHandler(int id)
    {
        if (id == networkSession.NetworkManager.ClientId)
        {
            return;
        }

        coroutineHandler.gameObject.SetActive(true);
        coroutineHandler.StartCoroutine(WaitForReconnection());
    }

    /// <summary>
    /// Listeners are notified every frame as the time falls. When the window runs out, the absent
    /// enemy gets zero health and this client's unit wins, with no battle-end event sent.
    /// ToBattleEnd destroys the helper object running this coroutine, so it is the last step.
    /// </summary>
    IEnumerator WaitForReconnection()
    {
        IsReconnection = true;
        RemainingReconnectionTime = NetworkSession.MaxReconnectionTime;
        while (RemainingReconnectionTime > 0)
        {
            RemainingReconnectionTime -= Time.deltaTime;

            if (OnSessionUpdate != null)
            {
                OnSessionUpdate(this);
            }

            yield return null;
        }

        IsReconnection = false;
        fightControllerAdapter.SetHealthForUnit(fightControllerAdapter.EnemyUnitId, 0);

        winnerId = fightControllerAdapter.PlayerUnitId;
        ToBattleEnd();
    }

    /// <summary>
    /// Health is sent from the receiver's side: own health goes out as enemyHealth, the enemy's as
    /// playerHealth. With own 80 and enemy 40, the peer restores itself to 40 and its enemy to 80.
    /// </summary>
    private void RestoreEnemyState()
    {
        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 114;
        eventData.Parameters.Add("enemyHealth", fightControllerAdapter.CurrentPlayerHealth);
        eventData.Parameters.Add("playerHealth", fightControllerAdapter.CurrentEnemyHealth);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    /// <summary>
    /// Sends this client's id as its unit id; the peer stores it as its enemy unit id (case 115).
    /// </summary>
    private void RestoreUnitsIdsState()
    {
        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 115;
        eventData.Parameters.Add("unitId", networkSession.NetworkManager.ClientId);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }


    private void OnUpdateUIHealthEventHandler(UnitController unit, float health)
    {
        if (!NetworkService.Instance.Manager.IsMasterClient)
        {
            return;
        }

        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 119;
        eventData.Parameters.Add("health", (double)health);
        eventData.Parameters.Add("unitId", unit.UnitUID);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    private void OnUpdateAnimationEventHandler(int unitId, string animationType)
    {
        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 116;
        eventData.Parameters.Add("animationType", animationType);
        eventData.Parameters.Add("unitId", unitId);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    /// <summary>
    /// The local unit's death makes the enemy the provisional winner and stamps the death with
    /// server time. The state does not change here; it leaves when a battle-end event (113) arrives
    /// or through the surrender path.
    /// </summary>
    private void OnDeadEventHandler(int unitId)
    {
        winnerId = fightControllerAdapter.EnemyUnitId;
        currentDeadTime = networkSession.NetworkManager.GetServerTime();

        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 112;
        eventData.Parameters.Add("unitId", unitId);
        eventData.Parameters.Add("time", currentDeadTime);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    private void OnAttackEventHandler(int unitId, float health, string attackType)
    {
        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 111;
        eventData.Parameters.Add("attackType", attackType);
        eventData.Parameters.Add("unitId", unitId);
        eventData.Parameters.Add("health", health);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    private void OnBlockEventHandler(int unitId, int block)
    {
        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 118;
        eventData.Parameters.Add("unitId", unitId);
        eventData.Parameters.Add("isblock", block);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    /// <summary>
    /// Health goes out as a float, but case 110 reads it with Convert.ToInt32, which rounds to
    /// nearest with ties to even: 37.5 becomes 38, 36.5 becomes 36.
    /// </summary>
    private void OnSetDamageEventHandler(int unitId, float health)
    {
        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 110;
        eventData.Parameters.Add("unitId", unitId);
        eventData.Parameters.Add("health", health);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    /// <summary>
    /// Surrender reuses the death path with this client's id as the unit, making the enemy the
    /// winner. Unless the battle already ended, it then zeroes this unit's health, tells the peer
    /// and moves to the end state at once.
    /// </summary>
    private void OnSurrenderEventHandler()
    {
        int unitId = networkSession.NetworkManager.ClientId;

        OnDeadEventHandler(unitId);

        if (!isBattleEnd)
        {
            fightControllerAdapter.SetHealthForUnit(unitId, 0);

            SendBattleEnd();
            ToBattleEnd();
        }
    }


    /// <summary>
    /// Parameter keys read here must match those the sending methods above put in.
    /// </summary>
    private void OnReceiveEventHandler(NSEventData eventData)
    {
        switch (eventData.Code)
        {
            case 110:// OnSetDamageEvent
                int unitId = Convert.ToInt32(eventData.Parameters["unitId"]);
                int health = Convert.ToInt32(eventData.Parameters["health"]);
                fightControllerAdapter.SetHealthForUnit(unitId, health);
                break;
            case 111:// OnAttackEvent
                string attackType = eventData.Parameters["attackType"].ToString();
                int attackUnitId = Convert.ToInt32(eventData.Parameters["unitId"]);
                int attackHealth = Convert.ToInt32(eventData.Parameters["health"]);
                fightControllerAdapter.SetAttackForUnit(attackUnitId, attackHealth, attackType);
                break;
            case 116:// OnUpdateAnimationEvent
                // Animation events are dropped once the local fight is finished or while the
                // runtime ignores them.
                if (!GameplayController.runtime.isFightFinished &&
                     !GameplayController.runtime.IgnoreMultiplayerAnimationEvents)
                {
                    string animationType = eventData.Parameters["animationType"].ToString(); ;
                    int animationUnitId = Convert.ToInt32(eventData.Parameters["unitId"]);
                    fightControllerAdapter.SetAnimation(animationUnitId, animationType);
                }
                break;
            case 112:// OnDeadEvent

                // A received death ends the battle, with this client winning, only if its server
                // time is not earlier than the local death time. If the local unit never died,
                // currentDeadTime is -1 and any such time qualifies. If both died, a received 12.0
                // against a local 10.0 ends it here, while the peer, comparing 10.0 with its own
                // 12.0, ignores it.
                if (!isBattleEnd)
                {
                    int deadUnitId = Convert.ToInt32(eventData.Parameters["unitId"]);
                    var time = Convert.ToDouble(eventData.Parameters["time"]);

                    if (time >= currentDeadTime)
                    {
                        winnerId = fightControllerAdapter.PlayerUnitId;
                        fightControllerAdapter.SetHealthForUnit(deadUnitId, 0);

                        SendBattleEnd();
                        ToBattleEnd();
                    }
                }

                break;
            case 113:// BattleEnd
                int bEWinnerId = Convert.ToInt32(eventData.Parameters["winnerId"]);
                winnerId = bEWinnerId;
                ToBattleEnd();

                break;
            case 114:// RestoreHealthState

                // Values arrive already swapped by the sender; replying with this client's id
                // gives both sides each other's unit id.
                int restoreEnemyHealth = Convert.ToInt32(eventData.Parameters["enemyHealth"]);
                int restorePlayerHealth = Convert.ToInt32(eventData.Parameters["playerHealth"]);
                fightControllerAdapter.RestoreHealthState(restorePlayerHealth, restoreEnemyHealth);

                RestoreUnitsIdsState();

                break;
            case 115:// RestoreUnitsIdsState

                // The sender's id becomes the enemy unit id, and this client's own id the player
                // unit id.
                int enemyUnitId = Convert.ToInt32(eventData.Parameters["unitId"]);
                fightControllerAdapter.RestoreUnitsIds(networkSession.NetworkManager.ClientId, enemyUnitId);

                break;
            case 118:// OnBlockEvent
                if (!GameplayController.runtime.isFightFinished)
                {
                    int blockUnitId = Convert.ToInt32(eventData.Parameters["unitId"]);
                    int blockStatus = Convert.ToInt32(eventData.Parameters["isblock"]);
                    fightControllerAdapter.SetBlockForUnit(blockUnitId, blockStatus);
                }
                break;
            case 119:// OnUpdateUIHealthEvent
                var eventUnitId = Convert.ToInt32(eventData.Parameters["unitId"]);
                var eventHealth = (float)Convert.ToDouble(eventData.Parameters["health"]);
                fightControllerAdapter.UpdateUIHealth(eventUnitId, eventHealth);
                break;

            case 120: // Send location name
                var locationName = eventData.Parameters["locationName"].ToString();
                break;
        }
    }

    /// <summary>
    /// Must mirror BeginState; a handler left attached would keep acting after the state changed.
    /// Destroying the helper GameObject also stops a running countdown.
    /// </summary>
    public void EndState()
    {
        networkSession.NetworkManager.NetworkObserver.OnReceiveEvent -= OnReceiveEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent -= OnDisconnectedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnPlayerDisconnectedEvent -= OnPlayerDisconnectedEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnPlayerConnectedEvent -= OnPlayerConnectedEventHandler;

        fightControllerAdapter.OnUpdateUIHealthEvent -= OnUpdateUIHealthEventHandler;
        fightControllerAdapter.OnUpdateAnimationEvent -= OnUpdateAnimationEventHandler;
        fightControllerAdapter.OnSetDamageEvent -= OnSetDamageEventHandler;
        fightControllerAdapter.OnAttackEvent -= OnAttackEventHandler;
        fightControllerAdapter.OnDeadEvent -= OnDeadEventHandler;
        fightControllerAdapter.OnBlockEvent -= OnBlockEventHandler;
        fightControllerAdapter.OnSurrenderEvent -= OnSurrenderEventHandler;

        UnityEngine.Object.Destroy(coroutineHandler.gameObject);
    }

    public string GetDescription()
    {
        string description = "Battle process";
        return description;
    }

    /// <summary>
    /// Sends the current winnerId, so callers set it first.
    /// </summary>
    private void SendBattleEnd()
    {
        var eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 113;
        eventData.Parameters.Add("winnerId", winnerId);
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    /// <summary>
    /// Switching state runs EndState on this object at once, detaching its handlers and destroying
    /// the helper object.
    /// </summary>
    private void ToBattleEnd()
    {
        networkSession.ToBattleEndState(winnerId);
    }
}
