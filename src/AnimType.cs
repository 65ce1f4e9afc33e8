/// <summary>
/// How a set starting in PlayAnimSet treats the set already running: a Base set (animType 0, the
/// idle sets) does not cut into a running set unless that set is a Move.
/// </summary>
public enum AnimType
{
    Base = 0,
    Move = 1
}
