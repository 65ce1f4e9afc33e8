// Stand-in for the audio toolkit's AudioController facade, AudioObject and Playlist (that audio toolkit is not on these machines): music, playlist and volume state only, no sound; what plays is logged with Debug.Log.
using UnityEngine;

public static class AudioController
{
    static AudioObject s_currentMusic;
    static bool s_musicPaused;
    static float s_globalVolume = 1f;

    /// <summary>The named music playlists, as the toolkit's controller in a scene holds them.</summary>
    public static Playlist[] musicPlaylists = new Playlist[0];

    /// <summary>A copy of the audio IDs of the named playlist, or null when there is no playlist of that name.</summary>
    public static string[] GetMusicPlaylist(string playlistName)
    {
        foreach (Playlist playlist in musicPlaylists)
        {
            if (playlist.name == playlistName) return (string[])playlist.playlistItems.Clone();
        }
        return null;
    }

    public static float GetGlobalVolume() { return s_globalVolume; }
    public static void SetGlobalVolume(float volume) { s_globalVolume = volume; }

    /// <summary>The music that is playing (or paused), or null when none.</summary>
    public static AudioObject GetCurrentMusic() { return s_currentMusic; }
    public static bool IsMusicPaused() { return s_musicPaused; }

    /// <summary>Plays a sound once, or looped; sounds keep no state here.</summary>
    public static void Play(string audioID, bool loop)
    {
        Debug.Log("Audio: play sound " + audioID + (loop ? " (looped)" : ""));
    }

    /// <summary>Stops every playing copy of a sound.</summary>
    public static void Stop(string audioID)
    {
        Debug.Log("Audio: stop sound " + audioID);
    }

    /// <summary>Replaces the current music, fading over crossfade seconds. The music object lives across scene loads.</summary>
    public static AudioObject PlayMusic(string audioID, float crossfade)
    {
        if (s_currentMusic != null) Object.Destroy(s_currentMusic.gameObject);
        GameObject music = new GameObject(audioID);
        Object.DontDestroyOnLoad(music);
        s_currentMusic = music.AddComponent<AudioObject>();
        s_musicPaused = false;
        Debug.Log("Audio: play music " + audioID + " (crossfade " + crossfade + " s)");
        return s_currentMusic;
    }

    public static void StopMusic(float fadeOut)
    {
        if (s_currentMusic == null) return;
        Debug.Log("Audio: stop music " + s_currentMusic.name + " (fade " + fadeOut + " s)");
        Object.Destroy(s_currentMusic.gameObject);
        s_currentMusic = null;
        s_musicPaused = false;
    }

    public static void PauseMusic(float fadeOut)
    {
        if (s_currentMusic == null) return;
        Debug.Log("Audio: pause music " + s_currentMusic.name + " (fade " + fadeOut + " s)");
        s_musicPaused = true;
    }

    public static void UnpauseMusic(float fadeIn)
    {
        if (s_currentMusic == null || !s_musicPaused) return;
        Debug.Log("Audio: unpause music " + s_currentMusic.name + " (fade " + fadeIn + " s)");
        s_musicPaused = false;
    }
}

/// <summary>A named list of music audio IDs.</summary>
[System.Serializable]
public class Playlist
{
    public string name = "";
    public string[] playlistItems = new string[0];
}

/// <summary>One playing sound or music track.</summary>
public class AudioObject : MonoBehaviour
{
    public string audioID { get { return gameObject.name; } }
    public float volume = 1f;
}
