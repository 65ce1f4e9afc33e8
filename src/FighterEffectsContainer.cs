using UnityEngine;

/// <summary>
/// The effects that belong to one fighter; sits beside its CharacterLoader.
/// </summary>
public class FighterEffectsContainer : MonoBehaviour
{
    /// <summary>The trail on the fighter's sword, set by EffectsController.CreateSwordTrail.</summary>
    [System.NonSerialized]
    public MeleeWeaponTrail swordTrailEffect;
}
