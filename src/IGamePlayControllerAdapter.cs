/*
 * Contract between battle logic and a gameplay controller that identifies units by integer ids.
 * Setter methods push block, health, attack and animation changes, and event properties tell
 * listeners of damage, attacks, blocks, deaths, animation, UI health and surrender. StartSession
 * and StopSession bracket a session, which IsSessionStarted reports, while the Restore methods
 * reapply saved health values and unit ids.
 */
using UnityEngine;
using System;

public interface IGamePlayControllerAdapter
{
    Action<int, float> OnSetDamageEvent { get; set; }
    Action<int, float, string> OnAttackEvent { get; set; }
    Action<int, int> OnBlockEvent { get; set; }
    Action<int> OnDeadEvent { get; set; }
    Action<int, string> OnUpdateAnimationEvent { get; set; }
    Action<UnitController, float> OnUpdateUIHealthEvent { get; set; }
    Action OnSurrenderEvent { get; set; }

    int PlayerUnitId { get; set; }
    int EnemyUnitId { get; set; }

    float CurrentPlayerHealth { get; }
    float CurrentEnemyHealth { get; }

    bool IsSessionStarted { get; }

    void StartSession();
    void StopSession();

    void SetBlockForUnit(int unitId, int isblock);
    void SetHealthForUnit(int unitId, float health);
    void SetAttackForUnit(int unitId, float health, string attackType);
    void RestoreHealthState(float playerHealth, float enemyHealth);

    void RestoreUnitsIds(int playerUnitId, int enemyUnitId);

    void SetAnimation(int unitId, string animationType);
    void UpdateUIHealth(int unitId, float health);
}
