/// <summary>
/// Keeps one on/off flag per tuning parameter and lets callers read any flag by its Tweaks value
/// instead of by field name. The fields are public and callers write them directly; the class has
/// no setter, so GetBool is the only keyed access. Every flag starts false. The fields, the
/// constructor and the switch in GetBool all use the same grouping (base stats, block, attack,
/// reaction, restrict limits, missed hits, then the B and A variants), so a new flag needs a field
/// and a case kept in step.
/// </summary>
public class CorrectingParams
{
    /// <summary>
    /// Base stat flags. GetBool reads attack under Tweaks.AttackPower, the only one in this group
    /// whose enum name differs from the field name.
    /// </summary>
    public bool armour;
    public bool shieldArmour;
    public bool attack;
    public bool speed;

    /// <summary>
    /// Block flags, each read back under the Tweaks case with the same name.
    /// </summary>
    public bool blockRatio;
    public bool blockFrequency;
    public bool stayOnBlockMin;
    public bool stayOnBlockMax;

    public bool attackRatio;
    public bool attackFrequency;
    public bool attacksIgnoreRestrictRatio;
    public bool attacks1Ratio;
    public bool attacks2Ratio;
    public bool unbreakableAttacksRatio;

    /// <summary>
    /// Reaction flags. Three are read under shorter enum names: reactionAttack1Ratio under
    /// ReactionAttack1, reactionAttack2Ratio under ReactionAttack2, and reactionUseAIForceRatio
    /// under UseAIForce. Searching the switch by field name will not find these cases.
    /// </summary>
    public bool reactionRatio;
    public bool reactionIgnoreRestrictRatio;
    public bool reactionBlockRatio;
    public bool reactionAttackRatio;
    public bool reactionAttack1Ratio;
    public bool reactionAttack2Ratio;
    public bool reactionUseAIForceRatio;

    public bool restrictRatio;
    public bool maxSameAttacks;
    public bool maxAttacks1;
    public bool maxAttacks2;
    public bool maxBlockAttacks;
    public bool maxReactionAttacks;

    /// <summary>
    /// Missed-hit flags. The mh-prefixed ones map to MH-prefixed enum cases. For example,
    /// mhUseAIForce maps to Tweaks.MHUseAIForce, which is a different case from the reaction
    /// group's Tweaks.UseAIForce.
    /// </summary>
    public bool missedHitsRatio;
    public bool maxMissedHits;
    public bool mhBlockRatio;
    public bool mhAttackRatio;
    public bool mhReactionRatio;
    public bool mhUseAIForce;

    /// <summary>
    /// The mhb-prefixed flags go with MaxMissedHitsB and map to MHB-prefixed cases. maxMissedHitsA
    /// has no companion flags in this class.
    /// </summary>
    public bool maxMissedHitsB;
    public bool mhbAttackRatio;
    public bool mhbReactionRatio;
    public bool mhbUseAIForce;

    public bool maxMissedHitsA;

    /// <summary>
    /// Sets every flag to false, which is also the value C# gives bool fields by default. A new
    /// instance therefore reports false for every Tweaks value until a caller sets fields.
    /// </summary>
    public CorrectingParams()
    {
        armour = false;
        shieldArmour = false;
        attack = false;
        speed = false;

        blockRatio = false;
        blockFrequency = false;
        stayOnBlockMin = false;
        stayOnBlockMax = false;

        attackRatio = false;
        attackFrequency = false;
        attacksIgnoreRestrictRatio = false;
        attacks1Ratio = false;
        attacks2Ratio = false;
        unbreakableAttacksRatio = false;

        reactionRatio = false;
        reactionIgnoreRestrictRatio = false;
        reactionBlockRatio = false;
        reactionAttackRatio = false;
        reactionAttack1Ratio = false;
        reactionAttack2Ratio = false;
        reactionUseAIForceRatio = false;

        restrictRatio = false;
        maxSameAttacks = false;
        maxAttacks1 = false;
        maxAttacks2 = false;
        maxBlockAttacks = false;
        maxReactionAttacks = false;

        missedHitsRatio = false;
        maxMissedHits = false;
        mhBlockRatio = false;
        mhAttackRatio = false;
        mhReactionRatio = false;
        mhUseAIForce = false;

        maxMissedHitsB = false;
        mhbAttackRatio = false;
        mhbReactionRatio = false;
        mhbUseAIForce = false;

        maxMissedHitsA = false;
    }


    /// <summary>
    /// Returns the flag for tweakNum through a switch with one case per field. Any Tweaks value
    /// without a case, including an integer cast outside the enum, falls to default and returns
    /// false. A flag whose case is missing here therefore always reads as off. Example:
    /// GetBool(Tweaks.UseAIForce) returns reactionUseAIForceRatio.
    /// </summary>
    public bool GetBool(Tweaks tweakNum)
    {
        switch (tweakNum)
        {
            case Tweaks.Armour:
                return armour;
            case Tweaks.ShieldArmour:
                return shieldArmour;
            case Tweaks.AttackPower:
                return attack;
            case Tweaks.Speed:
                return speed;
            case Tweaks.BlockRatio:
                return blockRatio;
            case Tweaks.BlockFrequency:
                return blockFrequency;
            case Tweaks.StayOnBlockMin:
                return stayOnBlockMin;
            case Tweaks.StayOnBlockMax:
                return stayOnBlockMax;
            case Tweaks.AttackRatio:
                return attackRatio;
            case Tweaks.AttackFrequency:
                return attackFrequency;
            case Tweaks.AttacksIgnoreRestrictRatio:
                return attacksIgnoreRestrictRatio;
            case Tweaks.Attacks1Ratio:
                return attacks1Ratio;
            case Tweaks.Attacks2Ratio:
                return attacks2Ratio;
            case Tweaks.UnbreakableAttacksRatio:
                return unbreakableAttacksRatio;
            case Tweaks.ReactionRatio:
                return reactionRatio;
            case Tweaks.ReactionIgnoreRestrictRatio:
                return reactionIgnoreRestrictRatio;
            case Tweaks.ReactionBlockRatio:
                return reactionBlockRatio;
            case Tweaks.ReactionAttackRatio:
                return reactionAttackRatio;
            case Tweaks.ReactionAttack1:
                return reactionAttack1Ratio;
            case Tweaks.ReactionAttack2:
                return reactionAttack2Ratio;
            case Tweaks.UseAIForce:
                return reactionUseAIForceRatio;
            case Tweaks.RestrictRatio:
                return restrictRatio;
            case Tweaks.MaxSameAttacks:
                return maxSameAttacks;
            case Tweaks.MaxAttacks1:
                return maxAttacks1;
            case Tweaks.MaxAttacks2:
                return maxAttacks2;
            case Tweaks.MaxBlockAttacks:
                return maxBlockAttacks;
            case Tweaks.MaxReactionAttacks:
                return maxReactionAttacks;
            case Tweaks.MissedHitsRatio:
                return missedHitsRatio;
            case Tweaks.MaxMissedHits:
                return maxMissedHits;
            case Tweaks.MHBlockRatio:
                return mhBlockRatio;
            case Tweaks.MHAttackRatio:
                return mhAttackRatio;
            case Tweaks.MHReactionRatio:
                return mhReactionRatio;
            case Tweaks.MHUseAIForce:
                return mhUseAIForce;
            case Tweaks.MaxMissedHitsB:
                return maxMissedHitsB;
            case Tweaks.MHBAttackRatio:
                return mhbAttackRatio;
            case Tweaks.MHBReactionRatio:
                return mhbReactionRatio;
            case Tweaks.MHBUseAIForce:
                return mhbUseAIForce;
            case Tweaks.MaxMissedHitsA:
                return maxMissedHitsA;
            default:
                return false;
        }
    }
}
