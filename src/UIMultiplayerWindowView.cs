/// <summary>
/// Multiplayer menu view that adds nothing beyond the base view's update.
/// </summary>
public class UIMultiplayerWindowView : IWUIWindowView
{
	public override void UpdateView(IWWindowModel model)
	{
		base.UpdateView(model);
		UIMultiplayerWindowModel uIMultiplayerWindowModel = model as UIMultiplayerWindowModel;
	}
}
