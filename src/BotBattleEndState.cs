/*
 * Reports the result of a fight against a bot from GameplayController's win flag, and notifies
 * observers once when the state begins.
 */
using System;
using UnityEngine;

public class BotBattleEndState : INetworkSessionState, IBattleEndState
{
    /// <summary>
    /// Gets or sets callback to session updates (for observing).
    /// </summary>
    public Action<INetworkSessionState> OnSessionUpdate { get; set; }

    private NetworkSession networkSession;

    public int SessionType
    {
        get
        {
            return 6;
        }
    }

    public int WinnerId
    {
        get
        {
            // The winner is the local client id on a win and -1 otherwise.
            return GameplayController.runtime.isWin ? networkSession.NetworkManager.ClientId : -1;
        }
    }

    public bool IsWinner
    {
        get
        {
            return GameplayController.runtime.isWin;
        }
    }

    public void BeginState(NetworkSession networkSession)
    {
        this.networkSession = networkSession;

        OnSessionUpdate.SafeInvoke(this);
    }

    public void EndState()
    {
    }

    public string GetDescription()
    {
        return "BotBattleEndState";
    }
}
