/*
 * Tournament service that fetches tournament info by type, holds current tournaments and the
 * user's sessions, and registers or unregisters the user. It also updates session rank or win
 * results and answers status, registration and prize-rating queries. Most methods hand results or
 * a string to callbacks, and TournamentsInfoFetched reports whether info has been loaded.
 */
using Parse;
using System;
using System.Collections.Generic;

public interface ITournamentsManager
{
    List<ActiveTournamentData> CurrentTournaments { get; }
    List<TournamentSession> CurrentTournamentsSessions { get; }
    bool TournamentsInfoFetched { get; }
    TournamentInfo ActiveTournament { get; set; }

    /// <summary>
    /// forceReload defaults to false, and failures reach onFail as a string.
    /// </summary>
    void GetTournamentsInfo(TournamentType tournamentType, Action<List<TournamentInfo>> onComplete, Action<string> onFail, bool forceReload = false);
    void DownloadTournamentsInfo();
    void GetActiveTournaments(Action<List<ActiveTournamentData>> onComplete);
    void RegisterInTournament(ActiveTournamentData tournament, Action<string> onComplete);
    void UnregisterInTournament(ActiveTournamentData tournament, Action<string> onComplete);
    void UpdateTournamentSession(ActiveTournamentData tournament, int rank, Action<string> onComplete);
    void UpdateTournamentSessions(bool isWinner, Action<string> onComplete);
    void GetUserTournamentSessions(Action<List<TournamentSession>> onComplete);
    void GetUsersSessionInTournament(ActiveTournamentData tournament, Action<List<TournamentSession>> onComplete);
    void ReloadTournamentsData(Action onComplete);
    TournamentSession GetTournamentSession(ActiveTournamentData tournament);
    bool IsRegistered(ActiveTournamentData tournament);
    /// <summary>
    /// Status comes back as a plain int rather than TournamentStatusType.
    /// </summary>
    int GetTournamentStatus(ActiveTournamentData tournament);
    float GetTournamentPrizeRating(TournamentInfo tournament);
}
