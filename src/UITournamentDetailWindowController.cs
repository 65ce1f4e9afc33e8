/// <summary>
/// Controller for the tournament detail window: it creates an empty model and leaves updating to
/// the base controller.
/// </summary>
public class UITournamentDetailWindowController : IWWindowController
{
	public override IWWindowModel CreateModel()
	{
		UITournamentDetailWindowModel uITournamentDetailWindowModel = new UITournamentDetailWindowModel();
		return uITournamentDetailWindowModel;
	}

	public override void UpdateWindow(IWUIWindow window)
	{
		base.UpdateWindow(window);
	}
}
