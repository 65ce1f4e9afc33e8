/*
 * Shares the reconnection window's session, fight controller and state-update callback between its
 * controller and its view.
 */
using System;

public class UIReconnectionWindowModel : IWWindowModel
{
    public Action<INetworkSessionState> OnNetworkSessionStateUpdated { get; set; }

    public NetworkSession ActiveNetworkSession { get; set; }

	public FightController CurrentFightController { get; set; }
}
