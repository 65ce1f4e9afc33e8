/// <summary>
/// The status numbers that ITournamentsManager.GetTournamentStatus returns, by the tournament's dates
/// against now.
/// </summary>
public static class TournamentStatus
{
    public const int NotStarted = 0;
    public const int Active = 1;
    public const int Ended = 2;
}
