/*
 * Watches a bot fight. A network disconnect pauses the AI and shows the reconnection window, and a
 * reconnect resumes the AI and closes it. The game-finished event moves the session to the battle
 * end state with 0.
 */
using System;
using UnityEngine;

public class BotBattleProcessState : INetworkSessionState, IBattleProcessState
{
    /// <summary>
    /// Gets or sets callback to session updates (for observing).
    /// </summary>
    public Action<INetworkSessionState> OnSessionUpdate { get; set; }

    public float RemainingReconnectionTime
    {
        get
        {
            // Returns the seconds left out of 30 since the last disconnect, clamped to 0..30; a
            // disconnect at time 100 read at 112 gives 18. Before any disconnect the start time is
            // float.MinValue, so this yields 0. The setter ignores its value.
            return Mathf.Clamp(30f - (Time.time - m_reconnectionWindowShowTime), 0f, 30f);
        }
        set { }
    }

    /// <summary>
    /// Always false, and setting it has no effect.
    /// </summary>
    public bool IsReconnection { get { return false; } set {} }

    private NetworkSession networkSession;

    public int SessionType
    {
        get
        {
            return 5;
        }
    }

    public void BeginState(NetworkSession networkSession)
    {
        this.networkSession = networkSession;

        GameplayController.runtime.EventGameFinished += OnGameFinished;
        this.networkSession.NetworkManager.NetworkObserver.OnConnectedEvent += OnConnected;
        this.networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent += OnDisconnected;

        OnSessionUpdate.SafeInvoke(this);
    }

    public void EndState()
    {
        networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent -= OnDisconnected;
        networkSession.NetworkManager.NetworkObserver.OnConnectedEvent -= OnConnected;
        GameplayController.runtime.EventGameFinished -= OnGameFinished;
    }

    public string GetDescription()
    {
        return "BotBattleProcessState";
    }

    /// <summary>
    /// Resumes the AI and closes the reconnection window before declaring the loss.
    /// </summary>
    public void LooseFightByTimeout()
    {
        GameplayController.runtime.isComputeAI = true;
        IWUIManager.Instance.CloseWindow("ReconnectionWindow");
        FightTestEditor.runtime.Loose();
    }

    private float m_reconnectionWindowShowTime = float.MinValue;

    private void OnConnected()
    {
        GameplayController.runtime.isComputeAI = true;
        IWUIManager.Instance.CloseWindow("ReconnectionWindow");
    }
    private void OnDisconnected()
    {
        m_reconnectionWindowShowTime = Time.time;
        GameplayController.runtime.isComputeAI = false;
        IWUIManager.Instance.ShowWindow("ReconnectionWindow");
    }

    private void OnGameFinished()
    {
        ToBattleEnd();
    }

    private void ToBattleEnd()
    {
        networkSession.ToBattleEndState(0);
    }
}
