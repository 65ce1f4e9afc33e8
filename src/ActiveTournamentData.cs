/*
 * Holds one active-tournament record: a uid plus a nested TournamentInfo filled from the same
 * storage row, and converts it to and from the dictionary form the data storage layer uses.
 */
using System;
using System.Collections.Generic;

public class ActiveTournamentData : IDataStorageSerializable
{
	public ActiveTournamentData ()
	{
		Uid = string.Empty;
		TournamentInfo = new TournamentInfo ();
	}

	// Public properties
	public string Uid
	{
		get;
		set;
	}

	public TournamentInfo TournamentInfo
	{
		get;
		private set;
	}

    // IDataStorageSerializable implementation
    public IDictionary<string, object> Serialize()
    {
        IDictionary<string, object> result = new Dictionary<string, object>();    
        result.Add ("uid", Uid);
        return result;
    }

    public void Deserialize(IDictionary<string, object> sourceObject)
    {
        if (sourceObject == null)
        {
            throw new ArgumentNullException ("sourceObject is null");
        }

		// A missing "uid" key leaves Uid null, unlike the empty string the constructor sets.
		Uid = sourceObject.ContainsKey ("uid") ? Convert.ToString (sourceObject ["uid"]) : null;

		if(sourceObject.ContainsKey ("tournamentId"))
		{
			// The "tournamentId" field must hold a nested dictionary; any other value makes this
			// cast throw InvalidCastException.
			TournamentInfo.Deserialize ((IDictionary<string, object>)sourceObject ["tournamentId"]);
		}
    }

	// Object overrided methods
	public override string ToString ()
	{
		return string.Format ("[ActiveTournamentData: Uid={0}]", Uid);
	}
}
