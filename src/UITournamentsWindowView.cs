/*
 * Rebuilds the tournament list by cloning a hidden template row for each tournament in the window
 * model.
 */
using UnityEngine;

public class UITournamentsWindowView : IWUIWindowView
{
    [SerializeField]
	UITournamentInfoView tournamentInfoViewTemplate;
    [SerializeField]
	Transform tournamentContainer;

    // Override methods
    public override void UpdateView (IWWindowModel model)
    {
        base.UpdateView (model);

		UITournamentsWindowModel tournamentModel = model as UITournamentsWindowModel;

		UpdateTournamentTable ();
    }

    // Private methods
    void UpdateTournamentTable ()
    {
		UITournamentsWindowModel tournamentModel = Model as UITournamentsWindowModel;

        // The template stays hidden; each clone is activated on its own.
        tournamentInfoViewTemplate.gameObject.SetActive (false);

        //Remove active tournaments view items
        foreach (Transform child in tournamentContainer) 
		{
            // Unity's Destroy takes effect at the end of the frame, so old rows stay in the
            // hierarchy until then.
            Destroy (child.gameObject);
        }

		if (tournamentModel.Tournaments != null) 
		{
			foreach (ActiveTournamentData tournament in tournamentModel.Tournaments)
			{
				UITournamentInfoView infoView = Instantiate (tournamentInfoViewTemplate);
				infoView.gameObject.SetActive (true);
				infoView.transform.SetParent (tournamentContainer);
				// Resets the scale after reparenting, because SetParent keeps world scale and
				// would otherwise change the row's local scale.
				infoView.transform.localScale = Vector3.one;

				infoView.UpdateView (tournament);
			}
		}
    }
}
