/*
 * Tracks an offline tournament run as a step counter. Each completed step increments it, a third
 * completion reaches the win path, and a loss resets it to zero; TournamentsManager checks
 * IsTournamentActive before routing match results here.
 */
using UnityEngine;
using System;

public class LocalTournamentManager : MonoBehaviour
{
	// Public properties
	public bool IsTournamentActive
	{
		get;
		set;
	}

	// Events
	public Action OnUpdateCurrentStepEvent
	{
		get;
		set;
	}

	public Action OnWinTournamentEvent
	{
		get;
		set;
	}

	public Action OnLoseTournamentEvent
	{
		get;
		set;
	}

	public int CurrentStep
	{
		get;
		set;
	}

	public static LocalTournamentManager Instance
	{
		get
		{
			// Searches the scene on every access and creates an object named "tournament.manager"
			// when none exists, so Instance never returns null.
			LocalTournamentManager instance = FindObjectOfType<LocalTournamentManager> ();
			if(instance == null)
			{
				GameObject instanceGo = new GameObject("tournament.manager");
				instance = instanceGo.AddComponent<LocalTournamentManager>();
			}

			return instance;
		}
	}
	
	// Public methods
	public void CompleteCurrentStep()
	{
		CurrentStep++;				
        CheckForTournamentResult();
	}

	public void CheckForTournamentResult()
	{
		// Steps start at 0, so the third completed step (CurrentStep 3) is the first to call
		// WinTournament.
		if (CurrentStep > 2) 
		{
			WinTournament();
		}
	}
	
	public void WinTournament()
	{
	}

	public void LoseTournament()
	{
		CurrentStep = 0;
	}

	public void StartTournament()
	{
		IsTournamentActive = true;
	}

	public void StopTournament()
	{
		IsTournamentActive = false;
	}
}
