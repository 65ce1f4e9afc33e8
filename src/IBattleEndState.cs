/// <summary>
/// The end of a fight: the id of the winning client, and whether that is the local one.
/// </summary>
public interface IBattleEndState
{
    int WinnerId { get; }

    bool IsWinner { get; }
}
