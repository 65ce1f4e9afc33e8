/*
 * Network facade covering connection, lobby and room status queries, connecting, joining or
 * creating rooms, locking and leaving them, raising events and reading server time. Callbacks
 * arrive through NetworkObserver, and CurrentSession holds the active NetworkSession.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface INetworkManager
{
	INetworkObserver NetworkObserver
	{
		get;
	}

	bool IsConnected
	{
		get;
	}
	
	bool IsInLobby
	{
		get;
	}
	
	bool IsInRoom
	{
		get;
	}

	void Connect();

	void Disconnect();

	NetworkSession CurrentSession { get; set; }

	bool IsCurrentRoomComplete
	{
		get;
	}

	int ClientId
	{
		get;
	}

	string RoomId
	{
		get;
	}

	bool IsMasterClient
	{
		get;
	}

	void RaiseEvent (NSEventData eventData);

	List<int> GetClientsIdsInJoinedRoom();

	void LeaveRoom ();

	void LockCurrentRoom ();

	void JoinRoom (byte maxPlayers, string filter);

	void JoinRoom(string roomId);

	double GetServerTime();
	
	void JoinLobby();

	void CreateRoom (byte maxPlayers, Hashtable parameters);
}
