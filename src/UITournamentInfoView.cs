/*
 * Fills one row of the tournaments list from an ActiveTournamentData. It chooses which action
 * buttons to show from registration state, status and tournament type, querying TournamentsService
 * for each.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UITournamentInfoView : MonoBehaviour
{
    [SerializeField]
	Text priceLabel;
    [SerializeField]
	Text typeLabel;
    [SerializeField]
	Text startDateLabel;
    [SerializeField]
	Text idLabel;
    [SerializeField]
	Text rankLabel;
    [SerializeField]
	Button registerButton;
    [SerializeField]
	Button unregisterButton;
    [SerializeField]
	Button playButton;
    [SerializeField]
	Button completeButton;

	public ActiveTournamentData CurrentTournament
	{
		get;
		set;
	}

	public virtual void UpdateView(ActiveTournamentData tournament)
	{
		CurrentTournament = tournament;

		idLabel.text = tournament.Uid;
		typeLabel.text = tournament.TournamentInfo.Type.ToString ();
		priceLabel.text = tournament.TournamentInfo.Price.ToString ();
        startDateLabel.text = tournament.TournamentInfo.EndDate.ToShortDateString();

		// Complete is hidden first and shown below only for ended tournaments. The play button is
		// not reset here, so for types other than Fast and Global it keeps whatever state it had.
		completeButton.gameObject.SetActive (false);

		if (TournamentsService.Instance.Manager.IsRegistered (tournament))
		{
			registerButton.gameObject.SetActive (false);
			int status = TournamentsService.Instance.Manager.GetTournamentStatus (tournament);
			switch (status)
			{
			case TournamentStatus.NotStarted:
			case TournamentStatus.Active:
				unregisterButton.gameObject.SetActive (true);
				break;
			case TournamentStatus.Ended:
				completeButton.gameObject.SetActive (true);
				unregisterButton.gameObject.SetActive (false);
				break;
			}
			
			// Not null, since IsRegistered found a matching session in the same list.
			TournamentSession session = TournamentsService.Instance.Manager.GetTournamentSession (tournament);
			rankLabel.text = session.Rank.ToString();
        }
        else 
		{
			// Register is shown again below only for a tournament that has not ended; an
			// unregistered player sees no rank, just "-".
			registerButton.gameObject.SetActive (false);
			unregisterButton.gameObject.SetActive (false);

			int status = TournamentsService.Instance.Manager.GetTournamentStatus (tournament);
			switch (status)
			{
			case TournamentStatus.NotStarted:
			case TournamentStatus.Active:
				registerButton.gameObject.SetActive (true);
				break;
			case TournamentStatus.Ended:
				completeButton.gameObject.SetActive (true);
				unregisterButton.gameObject.SetActive (false);
				registerButton.gameObject.SetActive (false);
				break;
			}

			rankLabel.text = "-";
		}

		// Applied last so that it overrides the status choices: Fast rows show only Play, and
		// Global rows never show Play.
		switch (tournament.TournamentInfo.Type)
		{
		case TournamentType.Fast:
			registerButton.gameObject.SetActive (false);
			unregisterButton.gameObject.SetActive (false);
			completeButton.gameObject.SetActive (false);
			playButton.gameObject.SetActive (true);
			break;
		case TournamentType.Global:
			playButton.gameObject.SetActive (false);
			break;

		default:
			break;
		}
    }
}
