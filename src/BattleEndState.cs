/*
 * Represents the finished-battle stage of a network session. On entry it stores the session,
 * listens for network events without acting on them, creates a helper GameObject, leaves the room
 * and notifies listeners. On exit it removes that subscription and destroys the object.
 */
using UnityEngine;

public class BattleEndState : INetworkSessionState, IBattleEndState
{
    private NetworkSession networkSession;
    private MonoBehaviour coroutineHandler;

    private int winnerId;
    public BattleEndState(int winnerId)
    {
        this.winnerId = winnerId;
    }

    public System.Action<INetworkSessionState> OnSessionUpdate { get; set; }

	public int SessionType
    {
        get { return (int)NetworkSessionType.BattleEnd; }
    }
	
	public int WinnerId
    {
        get { return winnerId; }
    }

    /// <summary>
    /// Reads networkSession, which is set only in BeginState, so asking before entry fails; a
    /// winner id equal to this client's id counts as a win.
    /// </summary>
    public bool IsWinner
    {
        get
        {
            if (WinnerId == networkSession.NetworkManager.ClientId)
            {
                return true;
            }

            return false;
        }
    }

    public void BeginState(NetworkSession networkSession)
    {
        this.networkSession = networkSession;
        networkSession.NetworkManager.NetworkObserver.OnReceiveEvent += OnReceiveEventHandler;

        coroutineHandler = new GameObject("network.state.handler").AddComponent<EmptyComponent>();

        networkSession.NetworkManager.LeaveRoom();

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    private void OnReceiveEventHandler(NSEventData eventData)
    {
       
    }

    public void EndState()
    {
        networkSession.NetworkManager.NetworkObserver.OnReceiveEvent -= OnReceiveEventHandler;
        Object.Destroy(coroutineHandler.gameObject);
    }

    public string GetDescription()
    {
        string description = string.Format("Battle end");

        return description;
    }
}
