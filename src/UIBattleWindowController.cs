using UnityEngine;

/// <summary>
/// The window of a running battle, opened by the duel window once the battle is active. It watches
/// the session; at the battle's end (IBattleEndState) it credits the duel's awards to a winner,
/// updates the player's tournament sessions, stops the session, gives the camera its control back
/// and shows the result window.
/// </summary>
public class UIBattleWindowController : IWWindowController
{
	public override IWWindowModel CreateModel()
	{
		UIBattleWindowModel result = new UIBattleWindowModel();
		return result;
	}

	public override void ShowWindow(IWUIWindow window, IWWindowModel windowModel)
	{
		base.ShowWindow(window, windowModel);

		UIBattleWindowModel model = Model as UIBattleWindowModel;
		model.ActiveNetworkSession = Object.FindObjectOfType<NetworkSession>();
		model.ActiveNetworkSession.OnSessionStateChanged += OnSessionStateChangedHandler;
	}

	public override void CloseWindow(IWUIWindow window)
	{
		base.CloseWindow(window);

		UIBattleWindowModel model = Model as UIBattleWindowModel;
		model.ActiveNetworkSession.OnSessionStateChanged -= OnSessionStateChangedHandler;
	}

	private void OnSessionStateChangedHandler()
	{
		UIBattleWindowModel model = Model as UIBattleWindowModel;
		INetworkSessionState state = model.ActiveNetworkSession.CurrentState;
		if (state == null || state.SessionType != (int)NetworkSessionType.BattleEnd)
		{
			return;
		}

		bool isWinner = ((IBattleEndState)state).IsWinner;
		IWUIManager.Instance.CloseWindow(Window);
		// The fight finishes its end (the after-fight panel and sets, which tell a bot battle by
		// its session) before the session stops.
		CoroutineRunner.Instance.ExecuteAfterDelay(() => EndBattle(model.ActiveNetworkSession, isWinner), 0f);
	}

	private void EndBattle(NetworkSession session, bool isWinner)
	{
		if (isWinner)
		{
			CreditAwards();
		}
		IWService<TournamentsService, ITournamentsManager>.Instance.Manager.UpdateTournamentSessions(isWinner, null);

		session.StopSession();
		CameraController.runtime.IsEnabled = true;

		IWUIManager.Instance.ShowWindow("ResultWindow");
		UIResultWindowController resultWindow = Object.FindObjectOfType<UIResultWindowController>();
		(resultWindow.Model as UIResultWindowModel).IsWinner = isWinner;
		resultWindow.UpdateWindow(resultWindow.Window);
	}

	/// <summary>
	/// The winner gets the duel's awards; the profile is saved as after the stake
	/// (BotBattleReadyState), in the cloud too for a registered profile.
	/// </summary>
	private void CreditAwards()
	{
		TournamentInfo duel = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament;
		BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
		foreach (var award in duel.Awards)
		{
			switch (award.Key)
			{
				case TournamentInfo.AwardType.Silver:
					profile.silverCount += award.Value;
					break;
				case TournamentInfo.AwardType.Gold:
					profile.goldCount += award.Value;
					break;
				case TournamentInfo.AwardType.Medals:
					profile.medalsCount += award.Value;
					break;
			}
		}

		GlobalDataKeeper.runtime.SaveSelectedInventory();
		if (profile.IsRegistered)
		{
			IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(null, (string error) =>
			{
				Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
			});
		}

		UIProfileStatsController.runtime.UpdateStats();
	}
}
