/// <summary>
/// Empty model for the tournament detail window, holding no state.
/// </summary>
public class UITournamentDetailWindowModel : IWWindowModel
{
}
