/// <summary>
/// The action types of a time event (eventType 1), as PlayAnimSet.DoEvent dispatches them to
/// AnimationEvents at the range's Start and Finish.
/// </summary>
public enum EventOperatingRange
{
    Block = 0,
    Attack = 1,
    Idle = 2,
    VFXSword = 3,
    RestrictControlAll = 4,
    RestrictControlA = 5,
    RestrictControlB = 6,
    AIForce = 7,
    OpForceD2 = 8,
    SlowMotion = 9,
    Camera3DShake = 10,
    Camera3DFlash = 11
}
