/*
 * Lobby kinds stored as bytes, where no member has value 1.
 */
using UnityEngine;

public enum LobbyType : byte
{
    Default = 0,
	SqlLobby = 2,
	AsyncRandomLobby = 3
}
