/// <summary>
/// Loading window view that adds nothing beyond the base view's update.
/// </summary>
public class UILoadingWindowView : IWUIWindowView
{
	public override void UpdateView(IWWindowModel model)
	{
		base.UpdateView(model);
		UILoadingWindowModel uILoadingWindowModel = model as UILoadingWindowModel;
	}
}
