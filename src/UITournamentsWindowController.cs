/*
 * Runs a tournament list window whose model holds the tournaments manager's current list. Showing
 * the window reloads that data. Register, unregister and the initial load each open
 * "LoadingWindow" before an asynchronous manager call, then close it and refresh the window in the
 * callback. Refreshing copies the manager's current tournaments into the model before the base
 * class redraws.
 */
using System.Collections.Generic;

public class UITournamentsWindowController : IWWindowController
{
    public UITournamentsWindowController() : base() { }

    public override IWWindowModel CreateModel()
    {
        var createModel = new UITournamentsWindowModel();

        return createModel;
    }

    public override void UpdateWindow(IWUIWindow window)
    {
        var infoModel = Model as UITournamentsWindowModel;

        // The cast relies on Model coming from CreateModel. The list is read again on every
        // refresh, so the window shows whatever the manager last loaded.
        infoModel.Tournaments = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.CurrentTournaments;

        base.UpdateWindow(window);
    }

    public override void ShowWindow(IWUIWindow window, IWWindowModel windowModel)
    {
        base.ShowWindow(window, windowModel);

        // The base show runs first, so the window draws with the existing data and redraws once
        // the reload callback fires.
        LoadTournaments();
    }

    void LoadTournaments()
    {
        IWUIManager.Instance.ShowWindow("LoadingWindow");
        IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ReloadTournamentsData(() =>
        {
            IWUIManager.Instance.CloseWindow("LoadingWindow");
            UpdateWindow(Window);
        });
    }

    public void OnCloseWindowButtonEvent()
    {
        IWUIManager.Instance.CloseWindow(Window);
        UIController.runtime.OnExitTOurnament();
    }

    public void RegisterButtonEvent(UITournamentInfoView tournamentView)
    {
        IWUIManager.Instance.ShowWindow("LoadingWindow");
        IWService<TournamentsService, ITournamentsManager>.Instance.Manager.RegisterInTournament(tournamentView.CurrentTournament, (string objectId) =>
        {
            // After registering, the user's sessions in that tournament are fetched before the
            // loading window closes. The list passed to this callback goes unused, and the refresh
            // reads the manager's state instead.
            IWService<TournamentsService, ITournamentsManager>.Instance.Manager.GetUsersSessionInTournament(tournamentView.CurrentTournament, (List<TournamentSession> objs) =>
            {
                IWUIManager.Instance.CloseWindow("LoadingWindow");
                UpdateWindow(Window);
            });
        });
    }

    public void UnRegisterButtonEvent(UITournamentInfoView tournamentView)
    {
        IWUIManager.Instance.ShowWindow("LoadingWindow");
        IWService<TournamentsService, ITournamentsManager>.Instance.Manager.UnregisterInTournament(tournamentView.CurrentTournament, (string objectId) =>
        {
            IWUIManager.Instance.CloseWindow("LoadingWindow");
            UpdateWindow(Window);
        });
    }

    public void PlayTournamentButtonEvent(UITournamentInfoView tournamentView)
    {
        // Only fast tournaments open the tournament window; for any other type the button does
        // nothing.
        if (tournamentView.CurrentTournament.TournamentInfo.Type == TournamentType.Fast)
        {
            // Its steps are fought as duels of this tournament (stake and awards).
            IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament = tournamentView.CurrentTournament.TournamentInfo;
            IWUIManager.Instance.CloseWindow(Window);
            IWUIManager.Instance.ShowWindow("TournamentWindow");
        }

    }

}
