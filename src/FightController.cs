using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The fight's side of a network duel (through GamePlayControllerAdapter and BattleProcessState).
/// While the session runs it reports what the local player's unit (fighters.fighter1) does: the
/// set it plays (OnAttackEvent for attacks, else OnUpdateAnimationEvent), its health
/// (OnSetDamageEvent), its death (OnDeadEvent), and, on the master client, both healths for the
/// health bars (OnUpdateUIHealthEvent). What arrives from the opponent is applied to its unit
/// (fighters.fighter2) through the Set... methods.
/// </summary>
public class FightController : MonoBehaviour
{
    public static FightController instance;

    public Action<int, float> OnSetDamageEvent;
    public Action<int, float, string> OnAttackEvent;
    public Action<int> OnDeadEvent;
    public Action<int, string> OnUpdateAnimationEvent;
    public Action<int, int> OnBlockEvent;
    public Action<UnitController, float> OnUpdateUIHealthEvent;
    public Action OnSurrenderEvent;

    public bool IsSessionStarted { get; private set; }

    private UnitController m_playerUnit;
    private string m_lastSetName;
    private float m_lastHealth;
    private float m_lastEnemyHealth;
    private bool m_isDeadSent;

    /// <summary>
    /// The local player's unit, bound to fighters.fighter1 (and its EnemyUnit to fighter2) on first
    /// use.
    /// </summary>
    public UnitController PlayerUnit
    {
        get
        {
            if (m_playerUnit == null)
            {
                BindUnits();
            }
            return m_playerUnit;
        }
    }

    void Awake()
    {
        instance = this;
    }

    private void BindUnits()
    {
        GamePlayFighters fighters = GameplayController.runtime.fighters;
        m_playerUnit = UnitOf(fighters.fighter1);
        UnitController enemyUnit = UnitOf(fighters.fighter2);
        m_playerUnit.EnemyUnit = enemyUnit;
        enemyUnit.EnemyUnit = m_playerUnit;
    }

    private UnitController UnitOf(Fighter fighter)
    {
        UnitController unit = fighter.GetComponent<UnitController>();
        if (unit == null)
        {
            unit = fighter.gameObject.AddComponent<UnitController>();
        }
        unit.fighter = fighter;
        unit.controller = this;
        return unit;
    }

    private UnitController UnitById(int unitId)
    {
        if (PlayerUnit.UnitUID == unitId)
        {
            return PlayerUnit;
        }
        if (PlayerUnit.EnemyUnit.UnitUID == unitId)
        {
            return PlayerUnit.EnemyUnit;
        }
        return null;
    }

    public void StartSession()
    {
        BindUnits();
        IsSessionStarted = true;
        m_lastSetName = null;
        m_lastHealth = PlayerUnit.CurrentHealth;
        m_lastEnemyHealth = PlayerUnit.EnemyUnit.CurrentHealth;
        m_isDeadSent = false;
    }

    public void StopSession()
    {
        IsSessionStarted = false;
    }

    void Update()
    {
        if (!IsSessionStarted || GameplayController.runtime == null)
        {
            return;
        }

        UnitController player = PlayerUnit;
        AnimationSet set = player.fighter.GetCurrentSet();
        if (set != null && set.setName != m_lastSetName)
        {
            m_lastSetName = set.setName;
            if (set.animType == (int)AnimTypes.A1 || set.animType == (int)AnimTypes.A2)
            {
                if (OnAttackEvent != null)
                {
                    OnAttackEvent(player.UnitUID, player.CurrentHealth, set.setName);
                }
            }
            else if (OnUpdateAnimationEvent != null)
            {
                OnUpdateAnimationEvent(player.UnitUID, set.setName);
            }
        }

        if (player.CurrentHealth != m_lastHealth)
        {
            m_lastHealth = player.CurrentHealth;
            if (OnSetDamageEvent != null)
            {
                OnSetDamageEvent(player.UnitUID, m_lastHealth);
            }
            if (OnUpdateUIHealthEvent != null)
            {
                OnUpdateUIHealthEvent(player, m_lastHealth);
            }
        }
        if (player.EnemyUnit.CurrentHealth != m_lastEnemyHealth)
        {
            m_lastEnemyHealth = player.EnemyUnit.CurrentHealth;
            if (OnUpdateUIHealthEvent != null)
            {
                OnUpdateUIHealthEvent(player.EnemyUnit, m_lastEnemyHealth);
            }
        }

        if (m_lastHealth <= 0f && !m_isDeadSent)
        {
            m_isDeadSent = true;
            if (OnDeadEvent != null)
            {
                OnDeadEvent(player.UnitUID);
            }
        }
    }

    /// <summary>
    /// The unit's health as its own side sent it.
    /// </summary>
    public void SetDamageForUnit(int unitId, float health)
    {
        UnitController unit = UnitById(unitId);
        if (unit == null)
        {
            return;
        }
        SetHealth(unit, health);
    }

    /// <summary>
    /// The unit attacked with the set named attackType, at the health its side sent.
    /// </summary>
    public void SetAttackForUnit(int unitId, float health, string attackType)
    {
        UnitController unit = UnitById(unitId);
        if (unit == null)
        {
            return;
        }
        SetHealth(unit, health);
        PlaySet(unit, attackType);
    }

    /// <summary>
    /// The opponent's unit plays the set its side played.
    /// </summary>
    public void SetAnimation(int unitId, string animationType)
    {
        UnitController unit = UnitById(unitId);
        if (unit == null || unit == PlayerUnit)
        {
            return;
        }
        PlaySet(unit, animationType);
    }

    /// <summary>
    /// The opponent's unit holds (1) or releases (0) its block.
    /// </summary>
    public void SetBlockForUnit(int unitId, int isblock)
    {
        UnitController unit = UnitById(unitId);
        if (unit == null || unit == PlayerUnit)
        {
            return;
        }
        FightTestEditor.runtime.BlockEnemyPvP(isblock == 1);
    }

    /// <summary>
    /// The master client's health of the unit for the health bars.
    /// </summary>
    public void UpdateUIHealth(int unitId, float health)
    {
        UnitController unit = UnitById(unitId);
        if (unit == null)
        {
            return;
        }
        SetHealth(unit, health);
    }

    /// <summary>
    /// Both healths back after a reconnection.
    /// </summary>
    public void RestoreFightState(float playerHealth, float enemyHealth)
    {
        SetHealth(PlayerUnit, playerHealth);
        SetHealth(PlayerUnit.EnemyUnit, enemyHealth);
    }

    public void ResetUnitsIds(int playerUnitId, int enemyUnitId)
    {
        PlayerUnit.UnitUID = playerUnitId;
        PlayerUnit.EnemyUnit.UnitUID = enemyUnitId;
    }

    private void SetHealth(UnitController unit, float health)
    {
        unit.fighter.curHealth = health;
        if (unit == PlayerUnit)
        {
            m_lastHealth = health;
        }
        else
        {
            m_lastEnemyHealth = health;
        }
        GameplayController.runtime.LifebarUpdate(unit.fighter.gameObject);
    }

    private void PlaySet(UnitController unit, string setName)
    {
        AnimationSet set = GlobalDataKeeper.runtime.animSet.FirstOrDefault(a => a.setName == setName);
        if (set == null)
        {
            return;
        }
        if (unit == PlayerUnit.EnemyUnit)
        {
            FightTestEditor.runtime.SetAnimationEnemyPvP(set);
        }
        else
        {
            unit.fighter.PlaySet(set, true);
        }
    }
}
