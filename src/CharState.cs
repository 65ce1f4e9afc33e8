/// <summary>
/// A fighter's state for the damage math: idle, blocking, attacking, or attacking from a block.
/// </summary>
public enum CharState
{
    Idle,
    Block,
    Attack,
    AttackBlock
}
