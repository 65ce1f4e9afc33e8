using UnityEngine;

/// <summary>
/// The game's access to the audio toolkit: UI sounds and the music track. A crossfade or fade of
/// -1 stands for the default length from the audio options.
/// </summary>
public class AudioControllerWrapper : MonoBehaviour
{
    public static AudioControllerWrapper runtime;

    /// <summary>
    /// Set when a level loads and cleared when the tutorial starts from the map.
    /// </summary>
    public bool shouldChangeMusic;

    [SerializeField]
    private AudioOptions m_options;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Plays a sound by its audio ID. With stopPrevious, copies of the same sound that still play
    /// are stopped first.
    /// </summary>
    public void PlaySound(string soundName, bool loop = false, bool stopPrevious = false)
    {
        if (stopPrevious)
        {
            AudioController.Stop(soundName);
        }

        AudioController.Play(soundName, loop);
    }

    public void PlayMusicClip(string clipName, float crossfade)
    {
        AudioController.PlayMusic(clipName, GetCrossfade(crossfade));
    }

    public void StopMusic(float fadeOut)
    {
        AudioController.StopMusic(GetCrossfade(fadeOut));
    }

    public void PauseCurrentMusicClip(float fadeOut)
    {
        AudioController.PauseMusic(GetCrossfade(fadeOut));
    }

    private float GetCrossfade(float crossfade)
    {
        return crossfade < 0f ? m_options.defaultCrossfadeOSTChange : crossfade;
    }
}
