/*
 * Carries the number of completed steps that the tournament window draws.
 */
using UnityEngine;

public class UITournamentWindowModel : IWWindowModel
{
	public int CurrentCompleteStep
	{
		get;
		set;
	}
}
