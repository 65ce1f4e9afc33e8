/// <summary>
/// Controls the local tournament window. While it is shown, it follows the tournament manager's
/// step, win and lose events: it refreshes on each step change, and on a win or loss it stops the
/// tournament and closes. Starting a step opens the duel window. Closing the tournament stops it
/// and resets its step to zero before calling UIController's tournament-exit handler.
/// </summary>
public class UITournamentWindowController : IWWindowController
{
    public UITournamentWindowController()
    {
    }

    public override IWWindowModel CreateModel()
    {
        var windowModel = new UITournamentWindowModel();

        return windowModel;
    }

    public override void UpdateWindow(IWUIWindow window)
    {
        var windowModelCasted = Model as UITournamentWindowModel;
        
        // The step is copied into the model before base.UpdateWindow so the refresh shows the
        // current value.
        windowModelCasted.CurrentCompleteStep = LocalTournamentManager.Instance.CurrentStep;
        
        base.UpdateWindow(window);
    }

    public override void ShowWindow(IWUIWindow window, IWWindowModel windowModel)
    {
        base.ShowWindow(window, windowModel);

        LocalTournamentManager.Instance.OnUpdateCurrentStepEvent += OnUpdateCurrentStepEventHandler;
		LocalTournamentManager.Instance.OnWinTournamentEvent += OnWinTournamentEventHandler;
		LocalTournamentManager.Instance.OnLoseTournamentEvent += OnLoseTournamentEventHandler;

        // Refreshes once at show time, since step events only arrive on later changes.
        UpdateWindow(Window);
    }

    public override void CloseWindow(IWUIWindow window)
    {
        base.CloseWindow(window);

		// Handlers are detached on close so later tournament events don't refresh or close this
		// window again.
		LocalTournamentManager.Instance.OnUpdateCurrentStepEvent -= OnUpdateCurrentStepEventHandler;
        LocalTournamentManager.Instance.OnWinTournamentEvent -= OnWinTournamentEventHandler;
        LocalTournamentManager.Instance.OnLoseTournamentEvent -= OnLoseTournamentEventHandler;
    }

    public void StartTournamentStep()
    {
        LocalTournamentManager.Instance.StartTournament();

        IWUIManager.Instance.CloseWindow(Window);
        IWUIManager.Instance.ShowWindow("DuelWindow");
    }

    public void CloseTournamentButtonEvent()
    {
        LocalTournamentManager.Instance.StopTournament();

        LocalTournamentManager.Instance.CurrentStep = 0;

        IWUIManager.Instance.CloseWindow(Window);

		UIController.runtime.OnExitTOurnament();
    }

    private void OnUpdateCurrentStepEventHandler()
    {
        UpdateWindow(Window);
    }

    private void OnWinTournamentEventHandler()
    {
		LocalTournamentManager.Instance.StopTournament();
        IWUIManager.Instance.CloseWindow(Window);
    }

    private void OnLoseTournamentEventHandler()
    {
		LocalTournamentManager.Instance.StopTournament();
        IWUIManager.Instance.CloseWindow(Window);
    }
}
