using UnityEngine;

/// <summary>
/// The level's music set-up: each audio preset of a level is kept for one moment of the fight,
/// named by AudioType.
/// </summary>
public class LevelAudioEditor : MonoBehaviour
{
    /// <summary>
    /// When a level's preset plays: during the fight, after the first win, after a loss.
    /// </summary>
    public enum AudioType
    {
        InFight,
        WinFirst,
        Loose
    }
}
