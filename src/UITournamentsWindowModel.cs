/*
 * Holds the active tournaments the list window shows; null shows no rows.
 */
using System.Collections.Generic;

public class UITournamentsWindowModel : IWWindowModel
{
	public List<ActiveTournamentData> Tournaments 
	{ 
		get;
		set;
	}
}
