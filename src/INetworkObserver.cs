/*
 * Settable callbacks for connection, room, lobby and player changes. OnConnectionFailEvent passes
 * a string, the two player hooks pass an int, and OnReceiveEvent passes NSEventData.
 */
using System;

public interface INetworkObserver
{
	Action OnConnectedEvent { get; set; }
	Action<string> OnConnectionFailEvent { get; set; }
	Action OnDisconnectedEvent { get; set; }
	Action OnCreatedRoomEvent { get; set; }
	Action OnCreateRoomFailedEvent { get; set; }
	Action OnJoinRoomEvent { get; set; }
	Action OnJoinRoomFailedEvent { get; set; }
	Action OnLeftRoomEvent { get; set; }
	Action<int> OnPlayerConnectedEvent { get; set; }
	Action<int> OnPlayerDisconnectedEvent { get; set; }
	Action OnJoinedLobbyEvent { get; set; }
	Action OnLeftLobbyEvent { get; set; }
	Action<NSEventData> OnReceiveEvent { get; set; }
}
