using UnityEngine;

/// <summary>
/// The colliders of a fighter's body, referenced by its BloodEffect.
/// </summary>
public class BodyColliders : MonoBehaviour
{
}
