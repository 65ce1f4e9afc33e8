/*
 * Runs the synchronised countdown that starts a networked fight. On entry it locks the room,
 * starts the gameplay adapter with the local and enemy ids, and broadcasts code 105. Each client
 * that receives 105 answers with 106 and marks itself ready, and a received 106 marks its sender
 * ready. Once every client tracked at entry is ready, a coroutine on a helper GameObject counts up
 * to TargetCountdownTime. It then moves the session to the battle process state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleStartState : INetworkSessionState, IBattleStartState
{
    /// <summary>
    /// Gets or sets callback to session updates (for observing).
    /// </summary>
    public Action<INetworkSessionState> OnSessionUpdate { get; set; }

    public bool IsCountdown { get; set; }
    public float CurrentCountdownTime { get; set; }

    public float TargetCountdownTime
    {
        get { return timeToStart; }
        set { timeToStart = value; }
    }

    public int SessionType
    {
        get
        {
            return 4;
        }
    }

    private NetworkSession networkSession;
    private float timeToStart = 3;
    private IGamePlayControllerAdapter fightControllerAdapter;
    /// <summary>
    /// StartCoroutine needs a MonoBehaviour, so a throwaway GameObject hosts the coroutine.
    /// EndState destroys it, which also stops a countdown that is still running.
    /// </summary>
    private MonoBehaviour coroutineHandler;
    private Dictionary<int, bool> readyStates;
    private bool battleProcessStarted;

    public BattleStartState(IGamePlayControllerAdapter gamePlayAdapter)
    {
        fightControllerAdapter = gamePlayAdapter;
    }

    public void BeginState(NetworkSession networkSession)
    {
        this.networkSession = networkSession;
        networkSession.NetworkManager.LockCurrentRoom();

        networkSession.NetworkManager.NetworkObserver.OnReceiveEvent += OnReceiveEventHandler;
        coroutineHandler = new GameObject("network.state.handler").AddComponent<EmptyComponent>();

        readyStates = new Dictionary<int, bool>();
        IsCountdown = false;
        battleProcessStarted = false;
        List<int> idsList = networkSession.NetworkManager.GetClientsIdsInJoinedRoom();
        foreach (int id in idsList)
        {
            readyStates.Add(id, false);
        }

        fightControllerAdapter.StartSession();

        GameplayController.runtime.fighters.SetDefaultPositions();

        // The enemy is the last room id that differs from the local one, or -1 when the room holds
        // no other id.
        int enemyId = -1;
        foreach (int id in idsList)
        {
            if (id != networkSession.NetworkManager.ClientId)
            {
                enemyId = id;
            }
        }
        fightControllerAdapter.PlayerUnitId = networkSession.NetworkManager.ClientId;
        fightControllerAdapter.EnemyUnitId = enemyId;

        CheckBattleReady();

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    private void OnReceiveEventHandler(NSEventData eventData)
    {
        switch (eventData.Code)
        {
            case 105:
                // The local client marks itself ready only here, when it receives a 105, and never
                // from its own CheckBattleReady.
                SendBattleReady();
                break;
            case 106:
                if (readyStates.ContainsKey(eventData.SenderId))
                {
                    readyStates[eventData.SenderId] = true;
                }
                break;
        }

        // The countdown coroutine is started only once, by the first check that finds all clients ready.
        CheckForReadyComplete();
    }

    private void SendBattleReady()
    {
        NSEventData eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 106;
        networkSession.NetworkManager.RaiseEvent(eventData);

        readyStates[networkSession.NetworkManager.ClientId] = true;
        CheckForReadyComplete();
    }

    private void CheckBattleReady()
    {
        NSEventData eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 105;
        networkSession.NetworkManager.RaiseEvent(eventData);
    }

    public void EndState()
    {
        networkSession.NetworkManager.NetworkObserver.OnReceiveEvent -= OnReceiveEventHandler;
        UnityEngine.Object.Destroy(coroutineHandler.gameObject);
    }

    public string GetDescription()
    {
        string desc = string.Format("Battle start");
        return desc;
    }

    private bool CheckForReadyComplete()
    {
        // An empty readyStates counts as all ready.
        bool ready = true;
        foreach (var state in readyStates)
        {
            if (!state.Value)
            {
                ready = false;
            }
        }

        if (ready)
        {
            PrepareBattleProcess();
        }

        return ready;
    }

    private void PrepareBattleProcess()
    {
        if (battleProcessStarted)
        {
            return;
        }
        battleProcessStarted = true;
        coroutineHandler.StartCoroutine(ToBattleProcessCoroutine());
    }

    private IEnumerator ToBattleProcessCoroutine()
    {
        float time = 0;

        // Counts up by frame time. With the default 3 seconds at 60 fps this takes about 180
        // frames. If timeToStart is zero or less, the loop is skipped and IsCountdown is never
        // set.
        while (time < timeToStart)
        {
            IsCountdown = true;
            time += Time.deltaTime;
            CurrentCountdownTime = time;
            if (OnSessionUpdate != null)
            {
                OnSessionUpdate(this);
            }
            // Yielding a value that is not a special yield instruction makes Unity resume the
            // coroutine on the next frame.
            yield return time;
        }

        ToBattleProcess();
        // IsCountdown is cleared only after the state change has been requested.
        IsCountdown = false;
    }

    private void ToBattleProcess()
    {
        networkSession.ToBattleProcessState();
    }
}
