/*
 * Redraws each configured step view with its index and the model's completed-step count.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITournamentWindowView : IWUIWindowView
{
	[SerializeField]
	List<TournamentStepView> stepViews;

	public override void UpdateView (IWWindowModel model)
	{
		base.UpdateView (model);

		// A model of another type leaves mdl null, and the loop then throws
		// NullReferenceException.
		UITournamentWindowModel mdl = model as UITournamentWindowModel;

		for (int i=0; i<stepViews.Count; i++) 
		{
			TournamentStepView stepView = stepViews [i];
			stepView.UpdateView (i, mdl.CurrentCompleteStep);
		}
	}
}
