using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's access to the audio toolkit: UI sounds, the music track, the playlist the music is
/// taken from, and the volumes. A crossfade or fade of -1 stands for the default length from the
/// audio options.
/// </summary>
public class AudioControllerWrapper : MonoBehaviour
{
    public static AudioControllerWrapper runtime;

    /// <summary>
    /// Set when a level loads and cleared when the tutorial starts from the map.
    /// </summary>
    public bool shouldChangeMusic;

    /// <summary>
    /// The playlist music clips are taken from. Its clips are the audio IDs of the toolkit's
    /// playlist of the same name.
    /// </summary>
    public AudioPlaylist currentPlaylist;

    [SerializeField]
    private AudioOptions m_options;

    /// <summary>
    /// With looping, the next clip after the last is the first (and the one before the first is
    /// the last); without, the playlist plays through once and the music stops at its end.
    /// </summary>
    private bool m_loopPlaylist;

    private Coroutine m_allVolumeFade;
    private Coroutine m_ostVolumeFade;

    /// <summary>
    /// The kept data keeper's wrapper stays the runtime: a reloaded scene's spare keeper removes
    /// itself, and its wrapper with it.
    /// </summary>
    void Awake()
    {
        if (runtime != null && runtime != this)
        {
            return;
        }
        runtime = this;
    }

    /// <summary>
    /// Plays a sound by its audio ID. With stopPrevious, copies of the same sound that still play
    /// are stopped first.
    /// </summary>
    public void PlaySound(string soundName, bool loop = false, bool stopPrevious = false)
    {
        // Sound effects switched off (no volume) play nothing.
        if (m_options.sfxVolume <= 0f)
        {
            return;
        }

        if (stopPrevious)
        {
            AudioController.Stop(soundName);
        }

        AudioController.Play(soundName, loop);
    }

    public void PlayMusicClip(string clipName, float crossfade)
    {
        AudioObject music = AudioController.PlayMusic(clipName, GetCrossfade(crossfade));
        music.volume = m_options.ostVolume;
    }

    public void StopMusic(float fadeOut)
    {
        AudioController.StopMusic(GetCrossfade(fadeOut));
    }

    public void PauseCurrentMusicClip(float fadeOut)
    {
        AudioController.PauseMusic(GetCrossfade(fadeOut));
    }

    /// <summary>
    /// Takes the music from the config's playlist of that name (or the toolkit's, for a name the
    /// config does not list). The music playing goes on until a clip is chosen.
    /// </summary>
    public void SetCurrentPlaylist(string playlistName, bool loop)
    {
        AudioPlaylist playlist = GlobalDataKeeper.runtime.audioPlaylists.FirstOrDefault(pl => pl.name == playlistName);
        if (playlist == null)
        {
            playlist = new AudioPlaylist();
            playlist.name = playlistName;
        }

        SetCurrentPlaylist(playlist, loop);
    }

    public void SetCurrentPlaylist(AudioPlaylist playlist, bool loop)
    {
        currentPlaylist = playlist;
        m_loopPlaylist = loop;
    }

    /// <summary>
    /// Plays a clip of the current playlist picked at random. An empty playlist leaves the music
    /// as it is.
    /// </summary>
    public void PlayRandomMusicClip(float crossfade)
    {
        string[] clips = GetPlaylistClips();
        if (clips.Length == 0)
        {
            return;
        }

        PlayMusicClip(clips[UnityEngine.Random.Range(0, clips.Length)], crossfade);
    }

    /// <summary>
    /// Plays the clip after the current one in the playlist (the first when the music is not one
    /// of its clips), or a random one.
    /// </summary>
    public void PlayNextMusicClip(bool random, float crossfade)
    {
        PlayNeighbourMusicClip(1, random, crossfade);
    }

    /// <summary>
    /// Plays the clip before the current one in the playlist (the last when the music is not one
    /// of its clips), or a random one.
    /// </summary>
    public void PlayPrevMusicClip(bool random, float crossfade)
    {
        PlayNeighbourMusicClip(-1, random, crossfade);
    }

    /// <summary>
    /// Plays the current clip again from its start; with play false it is left paused there. With
    /// no music, the playlist starts (at a random clip, or its first).
    /// </summary>
    public void RestartCurrentMusicClip(bool random, bool play, float crossfade)
    {
        AudioObject music = AudioController.GetCurrentMusic();
        if (music == null)
        {
            if (play)
            {
                StartPlaylist(random, crossfade);
            }
            return;
        }

        PlayMusicClip(music.audioID, crossfade);
        if (!play)
        {
            AudioController.PauseMusic(0f);
        }
    }

    /// <summary>
    /// Goes on with the paused clip. With no music, the playlist starts (at a random clip, or its
    /// first).
    /// </summary>
    public void UnpauseCurrentMusicClip(bool random, float crossfade)
    {
        if (AudioController.GetCurrentMusic() == null)
        {
            StartPlaylist(random, crossfade);
            return;
        }

        AudioController.UnpauseMusic(GetCrossfade(crossfade));
    }

    /// <summary>
    /// Pauses the clip that plays, or goes on with a paused one (starting the playlist when there
    /// is no music).
    /// </summary>
    public void PauseUnpauseCurrentMusicClip(bool random, float crossfade)
    {
        if (AudioController.GetCurrentMusic() != null && !AudioController.IsMusicPaused())
        {
            PauseCurrentMusicClip(crossfade);
        }
        else
        {
            UnpauseCurrentMusicClip(random, crossfade);
        }
    }

    /// <summary>
    /// Brings the volume of all audio to the value over the crossfade, or at once.
    /// </summary>
    public void ChangeAllVolumeTo(float volume, float crossfade, bool instantly)
    {
        if (m_allVolumeFade != null)
        {
            StopCoroutine(m_allVolumeFade);
            m_allVolumeFade = null;
        }

        if (instantly)
        {
            AudioController.SetGlobalVolume(volume);
        }
        else
        {
            m_allVolumeFade = StartCoroutine(FadeVolume(AudioController.GetGlobalVolume(), volume, GetVolumeCrossfade(crossfade), AudioController.SetGlobalVolume));
        }
    }

    /// <summary>
    /// Brings the music (OST) volume to the value over the crossfade, or at once. Clips played
    /// later keep it.
    /// </summary>
    public void ChangeOSTVolumeTo(float volume, float crossfade, bool instantly)
    {
        if (m_ostVolumeFade != null)
        {
            StopCoroutine(m_ostVolumeFade);
            m_ostVolumeFade = null;
        }

        if (instantly)
        {
            SetOSTVolume(volume);
        }
        else
        {
            m_ostVolumeFade = StartCoroutine(FadeVolume(m_options.ostVolume, volume, GetVolumeCrossfade(crossfade), SetOSTVolume));
        }
    }

    /// <summary>
    /// The volume of the sound effects that PlaySound plays; 0 switches them off.
    /// </summary>
    public void ChangeSFXVolumeTo(float volume)
    {
        m_options.sfxVolume = volume;
    }

    private void SetOSTVolume(float volume)
    {
        m_options.ostVolume = volume;

        AudioObject music = AudioController.GetCurrentMusic();
        if (music != null)
        {
            music.volume = volume;
        }
    }

    private IEnumerator FadeVolume(float from, float to, float length, Action<float> setVolume)
    {
        for (float time = 0f; time < length; time += Time.deltaTime)
        {
            setVolume(Mathf.Lerp(from, to, time / length));
            yield return null;
        }

        setVolume(to);
    }

    /// <summary>
    /// step 1 is the next clip, -1 the previous one.
    /// </summary>
    private void PlayNeighbourMusicClip(int step, bool random, float crossfade)
    {
        if (random)
        {
            PlayRandomMusicClip(crossfade);
            return;
        }

        string[] clips = GetPlaylistClips();
        if (clips.Length == 0)
        {
            return;
        }

        AudioObject music = AudioController.GetCurrentMusic();
        int index = music == null ? -1 : Array.IndexOf(clips, music.audioID);
        if (index == -1)
        {
            index = step > 0 ? 0 : clips.Length - 1;
        }
        else
        {
            index += step;
            if (index < 0 || index >= clips.Length)
            {
                if (!m_loopPlaylist)
                {
                    StopMusic(crossfade);
                    return;
                }

                index = (index + clips.Length) % clips.Length;
            }
        }

        PlayMusicClip(clips[index], crossfade);
    }

    private void StartPlaylist(bool random, float crossfade)
    {
        if (random)
        {
            PlayRandomMusicClip(crossfade);
            return;
        }

        string[] clips = GetPlaylistClips();
        if (clips.Length > 0)
        {
            PlayMusicClip(clips[0], crossfade);
        }
    }

    /// <summary>
    /// The audio IDs of the current playlist; none when the toolkit has no playlist of its name.
    /// </summary>
    private string[] GetPlaylistClips()
    {
        string[] clips = AudioController.GetMusicPlaylist(currentPlaylist.name);
        return clips ?? new string[0];
    }

    private float GetCrossfade(float crossfade)
    {
        return crossfade < 0f ? m_options.defaultCrossfadeOSTChange : crossfade;
    }

    private float GetVolumeCrossfade(float crossfade)
    {
        return crossfade < 0f ? m_options.defaultCrossfadeOSTVolume : crossfade;
    }
}
