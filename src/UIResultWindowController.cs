/*
 * Controller for the result window: on show it finds the scene's network session and fight
 * controller, stores both in the model and refreshes the view.
 */
using UnityEngine;

public class UIResultWindowController : IWWindowController
{
	public override IWWindowModel CreateModel()
	{
		UIResultWindowModel result = new UIResultWindowModel();
		return result;
	}

	public override void UpdateWindow(IWUIWindow window)
	{
		base.UpdateWindow(window);
	}

	public override void ShowWindow(IWUIWindow window, IWWindowModel windowModel)
	{
		base.ShowWindow(window, windowModel);

		UIResultWindowModel model = Model as UIResultWindowModel;
		model.ActiveNetworkSession = Object.FindObjectOfType<NetworkSession>();
		model.CurrentFightController = Object.FindObjectOfType<FightController>();
		// The refresh runs after the lookups, so the view sees the stored references.
		UpdateWindow(Window);
	}

	public override void CloseWindow(IWUIWindow window)
	{
		base.CloseWindow(window);
	}

    public void OnMainMenuButtonEvent()
    {
        Debug.LogError("Not supposed to work");
    }
}
