/// <summary>
/// The kind of an animation set, stored as AnimationSet.animType and compared cast to int.
/// Idle 0 and Block 1 are the stance sets; A1 5 and A2 6 the attacks (an enemy's own sets, the
/// ability sets), which alone must start from the stance they are made for and so are also named
/// Victory and Fail where that check is made (CharacterLoader.CanPlaySet); Before 9 is the entrance
/// a fighter plays before it is ready to fight. The attacks and the damage reactions (2, 3, 10, 11)
/// play at the fighter's attack speed (PlayAnimSet.SpeedModifyer).
/// </summary>
public enum AnimTypes
{
    Idle = 0,
    Block = 1,
    Damaged1I = 2,
    Damaged2I = 3,
    AfterWin = 4,
    A1 = 5,
    A2 = 6,
    AfterLoose1 = 7,
    AfterLoose2 = 8,
    Before = 9,
    Damaged1B = 10,
    Damaged2B = 11,
    Victory = A1,
    Fail = A2
}
