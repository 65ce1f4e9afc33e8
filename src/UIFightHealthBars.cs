using UnityEngine;

/// <summary>
/// The fight canvas's two health bars: the enemy's and the player's.
/// </summary>
public class UIFightHealthBars : MonoBehaviour
{
    public UIFightHealthBar Enemy;
    public UIFightHealthBar Player;
}
