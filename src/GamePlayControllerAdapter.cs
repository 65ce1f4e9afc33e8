/*
 * Bridges the scene's fight controller to the network layer. When enabled it finds the
 * FightController and re-raises each of its events through its own settable Action properties.
 * Incoming commands and reads of unit ids and health are forwarded back to that controller. A
 * fight event thus travels from controller to adapter to the subscribed session state, and every
 * member reaches through fightController, so the adapter works only after OnEnable has found one.
 */
using System;
using UnityEngine;

public class GamePlayControllerAdapter : MonoBehaviour, IGamePlayControllerAdapter
{
    private FightController fightController;

    /// <summary>
    /// Searches the scene on every access and creates an adapter on a new GameObject only when none
    /// exists. Adding the component runs OnEnable at once, which needs a FightController already
    /// present.
    /// </summary>
    public static IGamePlayControllerAdapter Instance
    {
        get
        {
            var controller = FindObjectOfType<GamePlayControllerAdapter>();
            if (controller == null)
            {
                controller = new GameObject("gameplay.adapter").AddComponent<GamePlayControllerAdapter>();
            }

            return controller;
        }
    }

    /// <summary>
    /// The controller is fetched once here and reused by OnDisable to remove the same
    /// subscriptions.
    /// </summary>
    private void OnEnable()
    {
        fightController = FindObjectOfType<FightController>();
        fightController.OnSetDamageEvent += OnSetDamageEventHandler;
        fightController.OnAttackEvent += OnAttackEventHandler;
        fightController.OnDeadEvent += OnDeadEventHandler;
        fightController.OnUpdateAnimationEvent += OnUpdateAnimationEventHandler;
        fightController.OnBlockEvent += OnBlockEventHandler;
        fightController.OnUpdateUIHealthEvent += OnUpdateUIHealthEventHandler;
        fightController.OnSurrenderEvent += OnSurrenderEventHandler;
    }

    private void OnDisable()
    {
        fightController.OnSetDamageEvent -= OnSetDamageEventHandler;
        fightController.OnAttackEvent -= OnAttackEventHandler;
        fightController.OnDeadEvent -= OnDeadEventHandler;
        fightController.OnUpdateAnimationEvent -= OnUpdateAnimationEventHandler;
        fightController.OnBlockEvent -= OnBlockEventHandler;
        fightController.OnUpdateUIHealthEvent -= OnUpdateUIHealthEventHandler;
        fightController.OnSurrenderEvent -= OnSurrenderEventHandler;
    }

    private void OnDeadEventHandler(int unitId)
    {
        if (OnDeadEvent != null)
        {
            OnDeadEvent(unitId);
        }
    }

    private void OnUpdateAnimationEventHandler(int unitId, string animationType)
    {
        if (OnUpdateAnimationEvent != null)
        {
            OnUpdateAnimationEvent(unitId, animationType);
        }
    }

    private void OnUpdateUIHealthEventHandler(UnitController unitController, float health)
    {
        if (OnUpdateUIHealthEvent != null)
        {
            OnUpdateUIHealthEvent(unitController, health);
        }
    }

    /// <summary>
    /// Surrender goes through SafeInvoke instead of the explicit null check the other relays use.
    /// </summary>
    private void OnSurrenderEventHandler()
    {
        OnSurrenderEvent.SafeInvoke();
    }

    private void OnAttackEventHandler(int unitId, float health, string attackType)
    {
        if (OnAttackEvent != null)
        {
            OnAttackEvent(unitId, health, attackType);
        }
    }

    private void OnBlockEventHandler(int unitId, int isblock)
    {
        if (OnBlockEvent != null)
        {
            OnBlockEvent(unitId, isblock);
        }
    }

    private void OnSetDamageEventHandler(int unitId, float health)
    {
        if (OnSetDamageEvent != null)
        {
            OnSetDamageEvent(unitId, health);
        }
    }

    public bool IsSessionStarted
    {
        get { return fightController.IsSessionStarted; }
    }

    public void StartSession()
    {
        fightController.StartSession();
    }

    public void StopSession()
    {
        fightController.StopSession();
    }

    public void SetAnimation(int unitId, string animationType)
    {
        fightController.SetAnimation(unitId, animationType);
    }

    public void UpdateUIHealth(int unitId, float health)
    {
        fightController.UpdateUIHealth(unitId, health);
    }

    /// <summary>
    /// The health value goes to the controller's damage setter as the value to set; remote damage
    /// events and forced zero health both arrive this way.
    /// </summary>
    public void SetHealthForUnit(int unitId, float health)
    {
        fightController.SetDamageForUnit(unitId, health);
    }

    public void SetAttackForUnit(int unitId, float health, string attackType)
    {
        fightController.SetAttackForUnit(unitId, health, attackType);
    }

    public void RestoreHealthState(float playerHealth, float enemyHealth)
    {
        fightController.RestoreFightState(playerHealth, enemyHealth);
    }

    public void RestoreUnitsIds(int playerUnitId, int enemyUnitId)
    {
        fightController.ResetUnitsIds(playerUnitId, enemyUnitId);
    }

    public void SetBlockForUnit(int unitId, int isblock)
    {
        fightController.SetBlockForUnit(unitId, isblock);
    }

    /// <summary>
    /// Settable Action properties: assigning with = replaces all existing handlers, so listeners
    /// attach with += and detach with -=.
    /// </summary>
    public Action<int, float> OnSetDamageEvent { get; set; }
    public Action<int, int> OnBlockEvent { get; set; }
    public Action<int, float, string> OnAttackEvent { get; set; }
    public Action<int> OnDeadEvent { get; set; }
    public Action<int, string> OnUpdateAnimationEvent { get; set; }
    public Action<UnitController, float> OnUpdateUIHealthEvent { get; set; }
    public Action OnSurrenderEvent { get; set; }

    public int PlayerUnitId
    {
        get { return fightController.PlayerUnit.UnitUID; }
        set { fightController.PlayerUnit.UnitUID = value; }
    }

    /// <summary>
    /// The enemy is reached through PlayerUnit.EnemyUnit, so it exists only once the player unit
    /// has an enemy.
    /// </summary>
    public int EnemyUnitId
    {
        get { return fightController.PlayerUnit.EnemyUnit.UnitUID; }
        set { fightController.PlayerUnit.EnemyUnit.UnitUID = value; }
    }

    /// <summary>
    /// Read live from the units; these are the values the resynchronization health event sends.
    /// </summary>
    public float CurrentPlayerHealth
    {
        get { return fightController.PlayerUnit.CurrentHealth; }
    }

    public float CurrentEnemyHealth
    {
        get { return fightController.PlayerUnit.EnemyUnit.CurrentHealth; }
    }
}
