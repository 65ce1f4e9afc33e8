/*
 * Holds the duel window's network session plus callbacks for matchmaking text and session state
 * changes.
 */
using System;

public class UIDuelWindowModel : IWWindowModel
{
	public Action<string> OnUpdateMatchmakingInfo { get; set; }

	public Action OnNetworkSessionStateChanged { get; set; }

	public NetworkSession ActiveNetworkSession { get; set; }
}
