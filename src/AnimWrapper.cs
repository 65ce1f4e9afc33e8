using UnityEngine;

/// <summary>
/// Holds, on its own object's Animation, every clip a knight can play; CharacterGenerator copies
/// them onto each character it builds.
/// </summary>
public class AnimWrapper : MonoBehaviour
{
    public static AnimWrapper instance;

    void Awake()
    {
        instance = this;
    }
}
