/// <summary>
/// The battle window shows nothing of its own: the fight screen and the fight canvas show the
/// battle.
/// </summary>
public class UIBattleWindowView : IWUIWindowView
{
	public override void UpdateView(IWWindowModel model)
	{
		base.UpdateView(model);
	}
}
