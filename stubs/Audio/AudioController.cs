// Stand-in for the audio toolkit's AudioController facade and AudioObject (that audio toolkit is not on these machines): music state only, no sound.
using UnityEngine;

public static class AudioController
{
    static AudioObject s_currentMusic;
    static bool s_musicPaused;

    /// <summary>The music that is playing (or paused), or null when none.</summary>
    public static AudioObject GetCurrentMusic() { return s_currentMusic; }
    public static bool IsMusicPaused() { return s_musicPaused; }
}

/// <summary>One playing sound or music track.</summary>
public class AudioObject : MonoBehaviour
{
}
