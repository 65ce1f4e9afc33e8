using UnityEngine;

/// <summary>
/// One side of a network duel, on the fighter it stands for: its unit id (the client id of the
/// player who drives it), the opposite unit and its health. The local player's unit sends its
/// block through the FightController.
/// </summary>
public class UnitController : MonoBehaviour
{
    public int UnitUID { get; set; }
    public UnitController EnemyUnit { get; set; }

    [System.NonSerialized]
    public Fighter fighter;
    [System.NonSerialized]
    public FightController controller;

    public float CurrentHealth
    {
        get
        {
            return fighter.curHealth;
        }
    }

    /// <summary>
    /// The unit's block went on (1) or off (0): sent to the opponent as OnBlockEvent.
    /// </summary>
    public void SetBlock(int isBlock)
    {
        if (controller != null && controller.OnBlockEvent != null)
        {
            controller.OnBlockEvent(UnitUID, isBlock);
        }
    }
}
