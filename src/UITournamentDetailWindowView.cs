/// <summary>
/// Tournament detail view that adds nothing beyond the base view's update.
/// </summary>
public class UITournamentDetailWindowView : IWUIWindowView
{
	public override void UpdateView(IWWindowModel model)
	{
		base.UpdateView(model);
		UITournamentDetailWindowModel uITournamentDetailWindowModel = model as UITournamentDetailWindowModel;
	}
}
