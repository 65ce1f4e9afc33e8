/// <summary>
/// Names for the unlock rule's condition values (LevelUnlockRule keeps them as RuleCondition):
/// NoLimitation is the NONE value, a group of requirements that does not apply.
/// </summary>
public static class FullUnlockOnlyConditionType
{
    public const RuleCondition NoLimitation = RuleCondition.NONE;
}
