/// <summary>
/// The buttons an ability is bound to, stored as numbers ("1,3" is X and Z). A1 alone marks an
/// external ability that has no button of its own.
/// </summary>
public enum AbilityButton
{
    A1 = 0,
    X = 1,
    Y = 2,
    Z = 3
}
