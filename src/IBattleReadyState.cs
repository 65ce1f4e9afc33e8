/// <summary>
/// The session stage before a fight, against a player or a bot: the local player accepts the game,
/// then reports ready once both characters are loaded.
/// </summary>
public interface IBattleReadyState
{
    void AcceptGame();

    void Ready();
}
