using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One side of a fight. Lives on the same object as its CharacterLoader (animation events reach it
/// through obj.GetComponent&lt;Fighter&gt;()) and holds the fighting values the controllers read and
/// write: health and energy (0 to 100), the damage last calculated for it, its attack and armour,
/// and its state. A plain Fighter is a player side built from a profile's bought and worn items,
/// as in PvP; EnemyFighter and ProfileFighter take their values from their own stats.
/// </summary>
public class Fighter : MonoBehaviour
{
    private const float c_maxHealth = 100f;
    private const float c_maxEnergy = 100f;

    public CharacterLoader character;

    /// <summary>
    /// The animation player of the loaded model. Taken in InitAnimatons, since the model and its
    /// PlayAnimSet only exist once the CharacterLoader has generated them.
    /// </summary>
    [System.NonSerialized]
    public PlayAnimSet anim;

    [System.NonSerialized]
    public Fighter opponent;

    [System.NonSerialized]
    public FighterStatistic statistic = new FighterStatistic();

    public float curHealth = c_maxHealth;
    public float curEnergy = c_maxEnergy;
    /// <summary>
    /// Damage calculated for this fighter by the opponent's current attack, before it is applied.
    /// </summary>
    public float curDamage;

    public float attack;
    public float armour;
    public float shieldArmour;

    /// <summary>
    /// Set by the AI: a forced attack of fighter2 is hit as if idle (see GamePlayMath.CountDamage).
    /// </summary>
    public bool isAIForced;

    /// <summary>
    /// Equipment or enemy rating, filled by GameplayController.RatingCalculate.
    /// </summary>
    public float Rating;

    public string Name { get; set; }
    public string FacebookAvatarURL { get; set; }
    public bool IsPremiumAccount { get; set; }

    private CharState m_state = CharState.Idle;

    /// <summary>The controls that the fighter's running sets restrict (the RestrictControl events).</summary>
    private readonly HashSet<RestrictTypes> m_restricted = new HashSet<RestrictTypes>();

    public CharState State
    {
        get { return m_state; }
    }

    public float curHealth_perc
    {
        get { return curHealth / c_maxHealth; }
    }

    public float curEnergy_perc
    {
        get { return curEnergy / c_maxEnergy; }
    }

    /// <summary>
    /// Full set-up once the character is loaded: stats, animations, opponent, fighting values and
    /// an enemy's AI.
    /// Health is not restored here (RefreshFighting does that), so survival fights keep it.
    /// </summary>
    public void Init()
    {
        InitStats();
        InitAnimatons();
        opponent = GameplayController.runtime.fighters.GetOpponent(this);
        Reinit(false);
        // An enemy side is taken over by its AI, as GamePlayFighters.Init does when it skips the stats;
        // a duel against a player has none.
        EnemyFighter enemyFighter = this as EnemyFighter;
        if (enemyFighter != null && enemyFighter.ai != null && !GameplayController.runtime.IsPvPAndNotBotSession)
        {
            enemyFighter.ai.Init(enemyFighter);
        }
    }

    /// <summary>
    /// Reads the fighter's own stats from its character. A plain Fighter has none beyond the
    /// profile items that CountParams reads.
    /// </summary>
    public virtual void InitStats()
    {
    }

    public void InitAnimatons()
    {
        anim = character.playSet;
        SetState(character.isBlock ? CharState.Block : CharState.Idle);
    }

    /// <summary>
    /// Recounts attack and armour from the stats. With shouldRefresh health, energy and state are
    /// restored as well.
    /// </summary>
    public void Reinit(bool shouldRefresh)
    {
        CountParams();
        if (shouldRefresh)
        {
            RefreshFighting();
        }
    }

    /// <summary>
    /// Player values come from the worn items: armour is the mean of cloth and helmet, the shield
    /// gives the shield armour and the sword the attack (the same mapping a multiplayer bot copies
    /// from a player's pack).
    /// </summary>
    protected virtual void CountParams()
    {
        BaseProfile profile = character.profile;
        if (profile == null)
            return;

        armour = (ItemMultiplyer(profile.getItemCloth()) + ItemMultiplyer(profile.getItemHelmet())) / 2f;
        shieldArmour = ItemMultiplyer(profile.getItemShield());
        attack = ItemMultiplyer(profile.getItemSword());
    }

    protected static float ItemMultiplyer(BaseItem item)
    {
        return item != null ? item.itemMultiplyer : 0f;
    }

    /// <summary>
    /// Recounts the damage coefficients after attack or armour changed.
    /// </summary>
    public void MathReinit()
    {
        GameplayController.runtime.math.CountFightersParams();
    }

    public void SetState(CharState state)
    {
        m_state = state;
    }

    public AnimationSet GetCurrentSet()
    {
        return anim != null ? anim.CurrentSet : null;
    }

    /// <summary>
    /// Plays a random set of the given type from the sets this fighter may use. Returns false when
    /// there is none or the animation player refuses it.
    /// </summary>
    public bool PlaySet(AnimTypes type, bool ignoreRestrict = false)
    {
        List<AnimationSet> sets = GetSets(type);
        if (sets.Count == 0)
            return false;

        return PlaySet(sets[Random.Range(0, sets.Count)], ignoreRestrict);
    }

    /// <summary>
    /// A restricted set is refused unless ignoreRestrict (the AI's restriction-ignoring attacks, the
    /// hit reactions); the animation player's own check (CharacterLoader.CanPlaySet) still applies.
    /// </summary>
    public bool PlaySet(AnimationSet set, bool ignoreRestrict)
    {
        if (set == null || anim == null || (!ignoreRestrict && IsRestricted(set)))
            return false;

        anim.CurrentSet = set;
        return anim.CurrentSet == set;
    }

    public void SetRestrict(RestrictTypes type, bool isRestricted)
    {
        if (isRestricted)
            m_restricted.Add(type);
        else
            m_restricted.Remove(type);
    }

    /// <summary>
    /// All restricts every set, A the attacks (A1, A2) and B the block.
    /// </summary>
    private bool IsRestricted(AnimationSet set)
    {
        bool isAttack = set.animType == (int)AnimTypes.A1 || set.animType == (int)AnimTypes.A2;
        return m_restricted.Contains(RestrictTypes.All) || (isAttack && m_restricted.Contains(RestrictTypes.A))
            || (set.animType == (int)AnimTypes.Block && m_restricted.Contains(RestrictTypes.B));
    }

    /// <summary>
    /// Attacks (A1, A2) come from the fighter's abilities, picked by stance; every other type from
    /// the shared sets of the fighter's weapon mode.
    /// </summary>
    protected virtual List<AnimationSet> GetSets(AnimTypes type)
    {
        if (type == AnimTypes.A1 || type == AnimTypes.A2)
        {
            List<AnimationSet> attacks = new List<AnimationSet>();
            foreach (Ability ability in GetAttackAbilities())
            {
                AnimationSet set = character.isBlock ? ability.RandomBlockSet : ability.RandomIdleSet;
                if (set != null && set.animType == (int)type)
                    attacks.Add(set);
            }
            return attacks;
        }

        int modeTag = ModeTag;
        return GlobalDataKeeper.runtime.animSet.Where(a => a.animType == (int)type && a.modeTag == modeTag).ToList();
    }

    protected virtual int ModeTag
    {
        get { return 1; }
    }

    /// <summary>
    /// The bought ability items (type 6) that are not heals.
    /// </summary>
    protected virtual IEnumerable<Ability> GetAttackAbilities()
    {
        if (character.profile == null)
            return Enumerable.Empty<Ability>();

        return character.profile.itemsBought
            .Where(a => a != null && a.type == 6 && a.ability != null && !a.ability.isHealth)
            .Select(a => a.ability);
    }

    /// <summary>
    /// Before the countdown: back to idle with no forced attack or pending damage, playing the
    /// before-fight set.
    /// </summary>
    public void PrepareFight()
    {
        curDamage = 0;
        isAIForced = false;
        m_restricted.Clear();
        SetState(character.isBlock ? CharState.Block : CharState.Idle);
        PlaySet(AnimTypes.Before, true);
    }

    public virtual void StartFight()
    {
        if (anim != null)
            anim.SetPause(false);
    }

    public virtual void StopFight()
    {
        curDamage = 0;
        isAIForced = false;
        if (anim != null)
            anim.SetPause(false);
    }

    public void PauseFighting(bool isPaused)
    {
        if (anim != null)
            anim.SetPause(isPaused);
    }

    /// <summary>
    /// Full health and energy for a new fight.
    /// </summary>
    public void RefreshFighting()
    {
        curHealth = c_maxHealth;
        curEnergy = c_maxEnergy;
        curDamage = 0;
        isAIForced = false;
        SetState(CharState.Idle);
    }
}
