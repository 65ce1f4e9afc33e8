/*
 * Serializable array of profiles, copied from a list by the second constructor.
 */
using System.Collections.Generic;

[System.Serializable]
public class PlayerData
{
    public BaseProfile[] players;
	
	public PlayerData()
	{
	}
	
	public PlayerData (List<BaseProfile> newPlayers)
	{
		players = newPlayers.ToArray();	
	}

}
