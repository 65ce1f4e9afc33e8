using UnityEngine;

/// <summary>
/// Marks the level's gameplay effects object; LevelControllerNew hands it to EffectsController.
/// </summary>
public class GameplayEffectsContainer : MonoBehaviour
{
}
