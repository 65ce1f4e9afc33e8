/// <summary>
/// The action types of a moment event (eventType 0), as PlayAnimSet.DoEvent dispatches them.
/// Block, Attack and Idle share their numbers with the same actions of EventOperatingRange, and
/// DmgCalc 3 and DmgDo 4 are the damage actions AnimationEvents logs for the opponent.
/// </summary>
public enum EventCommands
{
    Block = 0,
    Attack = 1,
    Idle = 2,
    DmgCalc = 3,
    DmgDo = 4,
    DmgDoN = 5,
    UpdLifebar = 6,
    OpDamaged = 7,
    ForceD1ToD2 = 8,
    PlayInputBlckState = 9,
    StartAttackReaction = 10,
    RestrictControlAll = 11,
    RestrictControlA = 12,
    RestrictControlB = 13,
    SFX_Attack = 14,
    SFX_SwordAttack = 15,
    SFX_SwordWhoosh = 16,
    SFX_Damage = 17,
    SFX_Other = 18,
    DoMHAction = 19,
    DoMHAttack = 20,
    DoMHBlock = 21,
    DoMHReaction = 22,
    Camera3DShake = 23,
    Camera3DFlash = 24,
    BloodEffect = 25,
    ScreenDamage = 26,
    ScreenBlood = 27,
    ScreenColored = 28,
    HitEffect = 29
}
