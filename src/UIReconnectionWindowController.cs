/*
 * Drives the reconnection window. On show it finds or creates a network session, and outside bot
 * duels it subscribes to the session's events and restarts the session on the profile's last room
 * id. A session state change closes the window, and also opens the battle window when the session
 * type is 5. Per-update state is forwarded through the model's callback to the view. Closing
 * unsubscribes both handlers before the base close runs.
 */
using System;
using Parse;

public class UIReconnectionWindowController : IWWindowController
{
	public override IWWindowModel CreateModel()
	{
		UIReconnectionWindowModel result = new UIReconnectionWindowModel();
		return result;
	}

	public override void UpdateWindow(IWUIWindow window)
	{
		base.UpdateWindow(window);
	}

    public override void ShowWindow(IWUIWindow window, IWWindowModel windowModel)
    {
        base.ShowWindow(window, windowModel);

        UIReconnectionWindowModel model = Model as UIReconnectionWindowModel;
        model.ActiveNetworkSession = UnityEngine.Object.FindObjectOfType<NetworkSession>();

        // A session found in the scene is reused only while IsActiveSession is true; otherwise a
        // new one is created on the network service's manager.
        if (model.ActiveNetworkSession == null || !model.ActiveNetworkSession.IsActiveSession)
        {
            INetworkManager netManager = (IWService<NetworkService, INetworkManager>.Instance).Manager;
            NetworkSession networkSession = NetworkSession.Create(netManager, GamePlayControllerAdapter.Instance);
            model.ActiveNetworkSession = networkSession;
        }

        // In a bot duel the session is neither subscribed to nor restarted, and the view polls the
        // bot state's countdown instead.
        if (GameplayController.runtime.CurrentGameMode != GameplayController.GameMode.BotDuel)
        {
            model.ActiveNetworkSession.OnSessionStateChanged += OnSessionStateChangedHandler;
            model.ActiveNetworkSession.OnSessionStateUpdateEvent += OnUpdateNetworkSessionState;
            model.CurrentFightController = UnityEngine.Object.FindObjectOfType<FightController>();

            KnightsUserProfile loggedProfile = IWService<UserSessionService, IUserSessionManager>.Instance.Manager.CurrentUserProfile as KnightsUserProfile;
            model.ActiveNetworkSession.RestartSession(loggedProfile.LastRoomId);
        }
        UpdateWindow(Window);
    }

    public override void CloseWindow(IWUIWindow window)
    {
        UIReconnectionWindowModel model = Model as UIReconnectionWindowModel;
        // Removing a handler that was never added, as happens after a bot duel, does nothing for
        // C# events.
        model.ActiveNetworkSession.OnSessionStateChanged -= OnSessionStateChangedHandler;
        model.ActiveNetworkSession.OnSessionStateUpdateEvent -= OnUpdateNetworkSessionState;

        base.CloseWindow(window);
    }

    private void OnSessionStateChangedHandler()
	{
        UIReconnectionWindowModel model = Model as UIReconnectionWindowModel;
        // A null state closes the window without opening another one.
        if (model.ActiveNetworkSession.CurrentState == null)
        {
            IWUIManager.Instance.CloseWindow(Window);
        }
        else if (model.ActiveNetworkSession.CurrentState.SessionType == 5)
        {
            IWUIManager.Instance.CloseWindow(Window);
            IWUIManager.Instance.ShowWindow("BattleWindow");
        }
    }

    private void OnUpdateNetworkSessionState(INetworkSessionState sessionState)
    {
        UIReconnectionWindowModel model = Model as UIReconnectionWindowModel;
        model.OnNetworkSessionStateUpdated.SafeInvoke(sessionState);
    }
}
