/*
 * Session state that brings the network connection back and then returns to the previous session
 * state. BeginState subscribes to the observer's connection events and creates a helper GameObject
 * to run coroutines. It then either returns at once if already connected or starts a connect
 * attempt with a timed retry loop. A connect event returns to the previous state, a disconnect
 * restarts the retry loop, and EndState removes the handlers and destroys the helper.
 */
using System;
using System.Collections;
using UnityEngine;

public class NetworkConnectionState : INetworkSessionState, INetworkConnectionState
{
	public Action<INetworkSessionState> OnSessionUpdate {
		get;
		set;
	}
	
	NetworkSession networkSession;
	MonoBehaviour coroutineHandler;
	
	float retryConnectionTime = 5.0f;
	
	#region INetworkSessionState implementation
	
	public void BeginState(NetworkSession networkSession)
	{
		this.networkSession = networkSession;
		
		networkSession.NetworkManager.NetworkObserver.OnConnectedEvent += OnConnectedEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnConnectionFailEvent += OnConnectionFailEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent += OnDisconnectedEventHandler;
		
		// Must exist before ConnectToNetwork, which starts its retry coroutine on this object.
		coroutineHandler = new GameObject("network.state.handler").AddComponent<EmptyComponent>();
		
		if(networkSession.NetworkManager.IsConnected)
		{
			networkSession.ToPreviousState();
		}
		else
		{
			ConnectToNetwork();
		}
		
		if(OnSessionUpdate != null)
		{
			OnSessionUpdate(this);
		}
	}
	
	public void EndState()
	{
		networkSession.NetworkManager.NetworkObserver.OnConnectedEvent -= OnConnectedEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnConnectionFailEvent -= OnConnectionFailEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent -= OnDisconnectedEventHandler;
		
		GameObject.Destroy(coroutineHandler.gameObject);
	}
	
	public string GetDescription()
	{
		return string.Format("NetworkConnectionState - IsConnected={0}", networkSession.NetworkManager.IsConnected);
	}
	
	public int SessionType {
		get {
			return (int)NetworkSessionStates.NetworkConnection;
		}
	}
	
	#endregion
	
	public void ConnectToNetwork()
	{
		if(networkSession.NetworkManager.IsConnected)
		{
			networkSession.ToPreviousState();
		}
		else
		{
			networkSession.NetworkManager.Connect();
			// If still not connected after retryConnectionTime seconds, the coroutine calls back
			// here, so attempts repeat every 5 seconds until a connection succeeds.
			coroutineHandler.StartCoroutine(RetryConnectionCoroutine());
		}
	}
	
	void OnConnectedEventHandler()
	{
		if(OnSessionUpdate != null)
		{
			OnSessionUpdate(this);
		}
		networkSession.ToPreviousState();
	}
	
	void OnConnectionFailEventHandler(string error)
	{
		
	}
	
	void OnDisconnectedEventHandler()
	{
		// Stops any running retry loop first so that a disconnect never leaves two loops running.
		coroutineHandler.StopAllCoroutines();
		coroutineHandler.StartCoroutine(RetryConnectionCoroutine());
	}
	
	IEnumerator RetryConnectionCoroutine()
	{
		float time = 0.0f;
		while(time < retryConnectionTime)
		{
			if(networkSession.NetworkManager.IsConnected)
			{
				// Once connected, the timer jumps to the limit, so the loop ends after this frame
				// and the code below returns to the previous state.
				time = retryConnectionTime;
			}
			
			time += Time.deltaTime;
			
			yield return time;
		}
		
		if(networkSession.NetworkManager.IsConnected)
		{
			networkSession.ToPreviousState();
		}
		else
		{
			ConnectToNetwork();
		}
	}
}
