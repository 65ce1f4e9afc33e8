using UnityEngine;

/// <summary>
/// One row of the enemies editor's roster: the enemy's name, its weapon mode ("1H" / "2H") and its
/// rating, written by EnemiesEditorController.
/// </summary>
public class EnEEnemyElement : MonoBehaviour
{
    public UILabel enemy_name;
    public UILabel enemy_mode;
    public UILabel enemy_rate;
}
