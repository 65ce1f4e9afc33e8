using UnityEngine;

/// <summary>
/// What one fighter did in the current fight, for the AI's rules (which compare the two fighters)
/// and the profile analysis. Attacks are counted from the attack sets (A1, A2) the fighter's
/// animation player starts; an attack counts as successful when the opponent's health dropped
/// before the fighter's next set began. Frequencies are per GameplayController.frequencyBaseTime
/// seconds of fight time, ratios are percents.
/// </summary>
public class FighterStatistic
{
    private Fighter m_fighter;

    private int m_blocks;
    private float m_blockStartTime;
    private float m_blockTime;

    private int m_attacks1;
    private int m_attacks2;
    private int m_blockAttacks;
    private int m_successfullAttacks1;
    private int m_successfullAttacks2;
    private int m_successfullBlockAttacks;

    private AnimationSet m_lastAttack;
    private bool m_isLastAttackFromBlock;
    private float m_opponentHealthAtAttack;

    /// <summary>
    /// Starts counting anew for fighter, whose animations must be initialized.
    /// </summary>
    public void InitStatistic(Fighter fighter)
    {
        m_fighter = fighter;
        m_blocks = 0;
        m_blockTime = 0;
        m_attacks1 = m_attacks2 = m_blockAttacks = 0;
        m_successfullAttacks1 = m_successfullAttacks2 = m_successfullBlockAttacks = 0;
        m_lastAttack = null;

        fighter.anim.animSetStarted -= OnSetStarted;
        fighter.anim.animSetStarted += OnSetStarted;
    }

    public void AddBlock()
    {
        m_blocks++;
        m_blockStartTime = Time.time;
    }

    public void AddFinishBlockTime()
    {
        m_blockTime += Time.time - m_blockStartTime;
    }

    public float AttackFrequency
    {
        get { return PerBaseTime(m_attacks1 + m_attacks2); }
    }

    public float SuccessfullAttacksFrequency
    {
        get { return PerBaseTime(m_successfullAttacks1 + m_successfullAttacks2); }
    }

    public float BlockAttackFrequency
    {
        get { return PerBaseTime(m_blockAttacks); }
    }

    public float SuccessfullBlockAttackFrequency
    {
        get { return PerBaseTime(m_successfullBlockAttacks); }
    }

    public float A1Ratio
    {
        get { return Percent(m_attacks1, m_attacks1 + m_attacks2); }
    }

    public float A2Ratio
    {
        get { return Percent(m_attacks2, m_attacks1 + m_attacks2); }
    }

    public float SuccessfullA1Ratio
    {
        get { return Percent(m_successfullAttacks1, m_attacks1); }
    }

    public float SuccessfullA2Ratio
    {
        get { return Percent(m_successfullAttacks2, m_attacks2); }
    }

    private void OnSetStarted(AnimationSet set)
    {
        CheckLastAttack();

        if (set.animType != (int)AnimTypes.A1 && set.animType != (int)AnimTypes.A2)
            return;

        if (set.animType == (int)AnimTypes.A1)
            m_attacks1++;
        else
            m_attacks2++;

        m_isLastAttackFromBlock = m_fighter.character.isBlock;
        if (m_isLastAttackFromBlock)
            m_blockAttacks++;

        m_lastAttack = set;
        m_opponentHealthAtAttack = m_fighter.opponent != null ? m_fighter.opponent.curHealth : 0;
    }

    private void CheckLastAttack()
    {
        if (m_lastAttack == null)
            return;

        if (m_fighter.opponent != null && m_fighter.opponent.curHealth < m_opponentHealthAtAttack)
        {
            if (m_lastAttack.animType == (int)AnimTypes.A1)
                m_successfullAttacks1++;
            else
                m_successfullAttacks2++;

            if (m_isLastAttackFromBlock)
                m_successfullBlockAttacks++;
        }
        m_lastAttack = null;
    }

    private static float PerBaseTime(int count)
    {
        float fightTime = GameplayController.runtime.currentFightTime;
        return fightTime > 0 ? count / fightTime * GameplayController.runtime.frequencyBaseTime : 0;
    }

    private static float Percent(int part, int whole)
    {
        return whole > 0 ? part * 100f / whole : 0;
    }
}
