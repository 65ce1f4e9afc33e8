using UnityEngine.Networking;

/// <summary>
/// High-level service for managing tournaments within game.
/// </summary>
public class TournamentsService : IWService<TournamentsService, ITournamentsManager>
{
    
}
