/*
 * Drives the duel window's matchmaking flow. On show it creates a network session, subscribes to
 * its events and starts it. Each state change then triggers an automatic search, a delayed accept
 * of a ready battle, or a switch to the battle window once the battle is active. The session lives
 * in the window model, which also carries the events the view listens to, so every state change
 * and description update is passed on to the view. A cancel flag keeps automatic searching from
 * restarting after the player cancels.
 */
using System.Linq;

using UnityEngine;

public class UIDuelWindowController : IWWindowController
{
    /// <summary>
    /// Set when the player cancels a search or closes the window during matchmaking. It is read
    /// when the session returns to ReadyForMatchmaking to decide whether to search again.
    /// </summary>
    private bool isSearchCancelled;

    public UIDuelWindowController()
    {
    }

    public override IWWindowModel CreateModel()
    {
        var windowModel = new UIDuelWindowModel();
        return windowModel;
    }

    public override void ShowWindow(IWUIWindow window, IWWindowModel windowModel)
    {
        base.ShowWindow(window, windowModel);

        var networkManager = FindObjectOfType<PUNNetworkManager>();
        IWService<NetworkService, INetworkManager>.Instance.SetManager(networkManager);

        var session = NetworkSession.Create(networkManager, GamePlayControllerAdapter.Instance);
        // Handlers are attached before StartSession so any state change raised while starting is
        // already seen.
        session.OnSessionStateUpdateEvent += OnUpdateNetworkSessionState;
        session.OnSessionStateChanged += OnSessionStateChangedHandler;

        var windowModelCasted = Model as UIDuelWindowModel;
        windowModelCasted.ActiveNetworkSession = session;

        // Cleared on every show so the first ReadyForMatchmaking state starts a search with no
        // input.
        isSearchCancelled = false;
        session.StartSession();

        if (UIProfileStatsController.runtime != null)
        {
            UIProfileStatsController.runtime.SetAllPanelButtonsLocked(true);
        }

        UIController.runtime.AddBackButtonCallback(OnCloseButtonEvent);
    }

    public override void CloseWindow(IWUIWindow window)
    {
        base.CloseWindow(window);

        if (UIProfileStatsController.runtime != null)
        {
            UIProfileStatsController.runtime.SetAllPanelButtonsLocked(false);
        }

        var windowModelCasted = Model as UIDuelWindowModel;
        // Detaching stops these handlers, which read this controller's model, from running after
        // the window is closed.
        windowModelCasted.ActiveNetworkSession.OnSessionStateUpdateEvent -= OnUpdateNetworkSessionState;
        windowModelCasted.ActiveNetworkSession.OnSessionStateChanged -= OnSessionStateChangedHandler;
    }

    public override void UpdateWindow(IWUIWindow window)
    {
        base.UpdateWindow(window);
    }

    public void OnSearchButtonEvent()
    {
        var windowModelCasted = Model as UIDuelWindowModel;

        var userProfile = IWService<UserSessionService, IUserSessionManager>.Instance.Manager.CurrentUserProfile as KnightsUserProfile;

        isSearchCancelled = false;

        // The rating passed in is the summed item rating of the worn cloth, shield and sword.
        windowModelCasted.ActiveNetworkSession.ToMatchmakingState(CalculatePlayerRating(), 2);
    }

    public void OnCancelSearchButtonEvent()
    {
        var windowModelCasted = Model as UIDuelWindowModel;
        isSearchCancelled = true;
        windowModelCasted.ActiveNetworkSession.ToReadyForMatchmakingState();
    }

    public void OnCloseButtonEvent()
    {
        var windowModelCasted = Model as UIDuelWindowModel;
        // Leaving matchmaking with the flag set keeps the resulting ReadyForMatchmaking state from
        // starting a new search while the window closes.
        if (windowModelCasted.ActiveNetworkSession.CurrentState.SessionType == NetworkSessionStateType.Matchmaking)
        {
            isSearchCancelled = true;
            windowModelCasted.ActiveNetworkSession.ToReadyForMatchmakingState();
        }

        IWUIManager.Instance.CloseWindow(Window);
        UIController.runtime.OnExitDuel();

        windowModelCasted.ActiveNetworkSession.StopSession();

        AudioControllerWrapper.runtime.PlaySound(
            "UIButtonClick",
            false,
            false);
    }

    public void OnReadyButtonEvent()
    {
        var windowModelCasted = Model as UIDuelWindowModel;

        // The state is checked again because this also runs two seconds after BattleReady was
        // reached, when the session may have moved on; in that case nothing is accepted.
        if (windowModelCasted.ActiveNetworkSession.CurrentState.SessionType == NetworkSessionStateType.BattleReady)
        {
            var battleReadyState = windowModelCasted.ActiveNetworkSession.CurrentState as IBattleReadyState;
            
            if (battleReadyState != null)
            {
                battleReadyState.AcceptGame();

                var windowViewCasted = WindowView as UIDuelWindowView;
                windowViewCasted.ToBattleAccepted();
            }
        }
    }

    private void OnSessionStateChangedHandler()
    {
        var windowModelCasted = Model as UIDuelWindowModel;

        switch (windowModelCasted.ActiveNetworkSession.CurrentState.SessionType)
        {
            case NetworkSessionStateType.ReadyForMatchmaking:
                // Searching starts as soon as the session is ready for matchmaking, with no button
                // press, unless the player cancelled the search.
                if (!isSearchCancelled)
                {
                    OnSearchButtonEvent();
                }
                break;

            case NetworkSessionStateType.BattleReady:
                // Accepts the battle automatically two seconds later, through the same path as the
                // ready button.
                CoroutineRunner.Instance.ExecuteAfterDelay(OnReadyButtonEvent, 2f);
                break;

            case NetworkSessionStateType.BattleActive:
                IWUIManager.Instance.CloseWindow(Window);
                IWUIManager.Instance.ShowWindow("BattleWindow");
                UIController.runtime.StartMultiplayerBattle();

                CameraController.runtime.IsEnabled = false;

                break;
        }

        // Forwarded after the controller's own handling, so the view updates its label for the
        // same state.
        if (windowModelCasted.OnNetworkSessionStateChanged != null)
        {
            windowModelCasted.OnNetworkSessionStateChanged();
        }
    }

    private void OnUpdateNetworkSessionState(INetworkSessionState sessionState)
    {
        var windowModelCasted = Model as UIDuelWindowModel;

        if (windowModelCasted.OnUpdateMatchmakingInfo != null)
        {
            windowModelCasted.OnUpdateMatchmakingInfo(sessionState.GetDescription());
        }
    }

    private float CalculatePlayerRating()
	{
		// Only cloth, shield and sword count. For example, a worn sword with itemMultiplyer 5 and
		// itemSpeed 0.3 adds 5 + 0.3 * 10 = 8.
		BaseItem[] items = GlobalDataKeeper.runtime.selectedProfile.itemsWeared;
		float rating = 0f;
		
		foreach (var item in items)
		{
            if (item.ItemType == ItemType.Cloth ||
                item.ItemType == ItemType.Shield ||
                item.ItemType == ItemType.Sword)
            {
                rating += GetItemRating(item);
            }
        }

		return rating;
	}

    private float GetItemRating(BaseItem item)
    {
        float rating = 0f;
        // For cloth, the rating comes from its pack. Each pack item that is a helmet or cloth
        // replaces the previous value rather than adding to it, so the last such item in
        // itemsInPack order decides. Other items use their own multiplier plus ten times their
        // speed.
        if (item.ItemType == ItemType.Cloth)
        {
            foreach (var itemInPackId in item.itemsInPack)
            {
                var itemInPack =
                    GlobalDataKeeper.runtime.items.FirstOrDefault(i => i.id == itemInPackId);

                if (itemInPack.ItemType == ItemType.Helmet ||
                    itemInPack.ItemType == ItemType.Cloth)
                {
                    rating = itemInPack.itemMultiplyer + itemInPack.itemSpeed * 10f;
                }
            }
        }
        else
        {
            rating = item.itemMultiplyer + item.itemSpeed * 10f;
        }

        return rating;
    }
}
