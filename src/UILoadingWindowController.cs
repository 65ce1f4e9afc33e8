/// <summary>
/// Controller for the loading window: it creates the empty model and leaves updating to the base
/// controller.
/// </summary>
public class UILoadingWindowController : IWWindowController
{
	public override IWWindowModel CreateModel()
	{
		UILoadingWindowModel uILoadingWindowModel = new UILoadingWindowModel();
		return uILoadingWindowModel;
	}

	public override void UpdateWindow(IWUIWindow window)
	{
		base.UpdateWindow(window);
	}
}
