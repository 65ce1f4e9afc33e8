/*
 * Exposes a single call that starts a network connection.
 */
using UnityEngine;

public interface INetworkConnectionState
{
	void ConnectToNetwork ();
}
