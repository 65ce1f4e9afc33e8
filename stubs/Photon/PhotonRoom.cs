// Stand-in for Photon PUN's room and player types (Photon is not on these machines): PhotonPlayer, Room, RoomOptions, TypedLobby, RaiseEventOptions and ExitGames' Hashtable, as plain state kept by the PhotonNetwork loopback.
using System.Collections.Generic;

/// <summary>A client in a room; ID is its actor number there, -1 outside a room.</summary>
public class PhotonPlayer
{
    public int ID { get; internal set; } = -1;
}

public class Room
{
    internal Room(string name, int maxPlayers)
    {
        this.name = name;
        this.maxPlayers = maxPlayers;
        playerCount = 1;
        open = true;
        visible = true;
    }

    public string name { get; private set; }
    public int playerCount { get; private set; }
    public int maxPlayers { get; private set; }
    /// <summary>A closed room takes no one new; an invisible one is not listed in the lobby.</summary>
    public bool open { get; set; }
    public bool visible { get; set; }
}

public class RoomOptions
{
    public byte maxPlayers;
    public ExitGames.Client.Photon.Hashtable customRoomProperties;
    /// <summary>The custom properties the lobby shows, and a lobby's SQL filter can test.</summary>
    public string[] customRoomPropertiesForLobby;
}

public class TypedLobby
{
    public string Name;
    public LobbyType Type;

    public TypedLobby(string name, LobbyType type)
    {
        Name = name;
        Type = type;
    }
}

/// <summary>null stands for the defaults: reliable to the other clients of the room.</summary>
public class RaiseEventOptions
{
}

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
    }
}
