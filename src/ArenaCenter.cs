using UnityEngine;

/// <summary>
/// Marks the middle of the arena; its right axis is the side the PvP camera frames the fighters
/// from.
/// </summary>
public class ArenaCenter : MonoBehaviour
{
    public static ArenaCenter runtime;

    void Awake()
    {
        runtime = this;
    }
}
