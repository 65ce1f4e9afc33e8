/*
 * Runs the multiplayer menu: each mode button closes this window and opens the window named for
 * that mode. Showing the menu also opens the reconnection window when the logged-in profile still
 * records a last room id.
 */
using Parse;
using UnityEngine;

public class UIMultiplayerWindowController : IWWindowController
{
	public override IWWindowModel CreateModel()
	{
		UIMultiplayerWindowModel uIMultiplayerWindowModel = new UIMultiplayerWindowModel();
		return uIMultiplayerWindowModel;
	}

	public override void UpdateWindow(IWUIWindow window)
	{
		base.UpdateWindow(window);
	}

	public override void ShowWindow(IWUIWindow window, IWWindowModel windowModel)
	{
		base.ShowWindow(window, windowModel);

        // Assumes the current profile is a KnightsUserProfile, because the as-cast yields null for
        // any other type.
        KnightsUserProfile loggedProfile = IWService<UserSessionService, IUserSessionManager>.Instance.Manager.CurrentUserProfile as KnightsUserProfile;
        if (!string.IsNullOrEmpty(loggedProfile.LastRoomId))
        {
            // The menu is not closed here, so the reconnection window is shown on top of it.
            IWUIManager.Instance.ShowWindow("ReconnectionWindow");
        }
    }

    public void OnDuelModeButtonEvent()
	{
		IWUIManager.Instance.CloseWindow(Window);
		IWUIManager.Instance.ShowWindow("DuelWindow");
	}

	public void CloseMultiplayer()
	{
		IWUIManager.Instance.CloseWindow(Window);
	}

	public void OnTournamentModeButtonEvent()
	{
		IWUIManager.Instance.CloseWindow(Window);
		IWUIManager.Instance.ShowWindow("TournamentWindow");
	}

	public void OnTournamentsButtonEvent()
	{
		IWUIManager.Instance.CloseWindow(Window);
		IWUIManager.Instance.ShowWindow("TournamentsWindow");
	}
}
