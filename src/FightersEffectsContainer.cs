using UnityEngine;

/// <summary>
/// Marks the fighters' object of a level; LevelControllerNew hands it to EffectsController.
/// </summary>
public class FightersEffectsContainer : MonoBehaviour
{
}
