/*
 * Session state for being ready to search for a match. On entry it notifies listeners, leaves any
 * current room while connected, or hands over to the network connection state when disconnected.
 * It holds no resources, so EndState does nothing.
 */
using System;

public class ReadyForMatchmakingState : INetworkSessionState {
    public Action<INetworkSessionState> OnSessionUpdate {
        get;
        set;
    }

    #region INetworkSessionState implementation

    public void BeginState(NetworkSession networkSession) {
        // Listeners are notified before any room or state change this method starts.
        if(OnSessionUpdate != null) {
            OnSessionUpdate(this);
        }

        if(networkSession.NetworkManager.IsConnected) {
            if(networkSession.NetworkManager.IsInRoom) {
                networkSession.NetworkManager.LeaveRoom();
            }
        }
        else {
            networkSession.ToNetworkConnectionState();
        }
    }

    public void EndState() {

    }

    public string GetDescription() {
        return "ReadyForMatchmaking";
    }

    public int SessionType {
        get {
            return (int)NetworkSessionStates.ReadyForMatchmaking;
        }
    }

    #endregion
}
