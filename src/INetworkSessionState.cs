/*
 * A session phase begun with a NetworkSession, ended, and reporting updates through
 * OnSessionUpdate.
 */
using System;

public interface INetworkSessionState
{
	int SessionType
	{
		get;
	}

	Action<INetworkSessionState> OnSessionUpdate { get; set; }

	void BeginState (NetworkSession networkSession);
	
	void EndState ();

	string GetDescription ();
}
