/*
 * Switches background music playlists when scenes load, a game starts, is won or is lost, and menu
 * panels are shown, by handing playlists to the global audio controller wrapper. Handlers are
 * attached in OnEnable and removed in OnDisable, and Start plays the main menu music as if the
 * main scene had begun loading. Menu playlists are found by their configured names, while fight,
 * win and loss playlists come from the current level's audio presets, resolved by playlist id.
 */
using UnityEngine;
using System.Linq;

public class OSTManager : MonoBehaviour {

    /// <summary>
    /// PlayMainMenuPlaylist compares this with each AudioPlaylist name; when no playlist carries
    /// it, that call does nothing.
    /// </summary>
    [HideInInspector, SerializeField] string m_mainMenuPlaylistName = string.Empty;
    public string MainMenuPlaylistName {
        get { return m_mainMenuPlaylistName; }
        set { m_mainMenuPlaylistName = value; }
    }

    [HideInInspector, SerializeField] string m_multiplayerMenuPlaylistName = string.Empty;
    public string MultiplayerMenuPlaylistName {
        get { return m_multiplayerMenuPlaylistName; }
        set { m_multiplayerMenuPlaylistName = value; }
    }

    /// <summary>
    /// Assigned in Awake without a check, so if several managers exist the last one to awake is
    /// held.
    /// </summary>
    public static OSTManager Instance { get; private set; }

    #region Unity callbacks

    void Awake() {
        Instance = this;
    }

    void OnEnable() {
        SL_Preloader.EventLevelLoadingStarted += OnLevelLoadingStarted;
        SL_Preloader.EventLevelLoadingFinished += OnLevelLoadingFinished;

        // GameplayController.runtime is dereferenced here, so it must already be set when this
        // component is enabled.
        GameplayController.runtime.EventGameStarted += OnGameStarted;
        GameplayController.runtime.EventGameWon += OnGameWon;
        GameplayController.runtime.EventGameLost += OnGameLost;

        UIPanelBase.EventEnabled += OnUIPanelEnabled;
        UIPanelBase.EventDisabled += OnUIPanelDisabled;
    }

    void OnDisable() {
        SL_Preloader.EventLevelLoadingStarted -= OnLevelLoadingStarted;
        SL_Preloader.EventLevelLoadingFinished -= OnLevelLoadingFinished;

        GameplayController.runtime.EventGameStarted -= OnGameStarted;
        GameplayController.runtime.EventGameWon -= OnGameWon;
        GameplayController.runtime.EventGameLost -= OnGameLost;

        UIPanelBase.EventEnabled -= OnUIPanelEnabled;
        UIPanelBase.EventDisabled -= OnUIPanelDisabled;
    }

    void Start() {
        OnLevelLoadingStarted("MainScene", null);
    }

    #endregion

    #region Playing logic

    /// <summary>
    /// Two lookups must both succeed: the current level's preset for this type, then the global
    /// playlist with that preset's id; a miss at either step leaves the current music playing.
    /// </summary>
    void SetPlaylistByType(LevelAudioEditor.AudioType type, bool changeTrackImmediately, bool enableLooping) {
        AudioPreset audio = ML_SavedInfoHelper.runtime.level.GetPlaylistByType(type);
        if (audio != null) {
            AudioPlaylist playlist = GlobalDataKeeper.runtime.audioPlaylists.FirstOrDefault(a => a.id == audio.playListID);
            if (playlist != null) {
                PlayPlaylist(playlist, changeTrackImmediately, enableLooping);
            }
        }
    }

    /// <summary>
    /// When changeTrackImmediately is false the playlist is only set on the wrapper and no clip is
    /// requested here.
    /// </summary>
    void PlayPlaylist(AudioPlaylist playlist, bool changeTrackImmediately, bool enableLooping) {
        GlobalDataKeeper.runtime.audioControllerWrapper.SetCurrentPlaylist(playlist, enableLooping);
        if (changeTrackImmediately) {
            GlobalDataKeeper.runtime.audioControllerWrapper.PlayRandomMusicClip(-1.0f);
        }
    }

    public void PlayMainMenuPlaylist() {
        AudioPlaylist playlist = GlobalDataKeeper.runtime.audioPlaylists.FirstOrDefault(pl => pl.name == MainMenuPlaylistName);
        if (playlist != null) {
            PlayPlaylist(playlist, true, true);
        }
    }

    public void PlayMultiplayerMenuPlaylist() {
        AudioPlaylist playlist = GlobalDataKeeper.runtime.audioPlaylists.FirstOrDefault(pl => pl.name == MultiplayerMenuPlaylistName);
        if (playlist != null) {
            PlayPlaylist(playlist, true, true);
        }
    }

    #endregion

    #region Event handling

    void OnBeforeGameStart() {
        GlobalDataKeeper.runtime.audioControllerWrapper.StopMusic(2.0f);
    }

    void OnGameStarted() {
        // Music is stopped before the fight playlist is set; the fight playlist loops while the
        // win and loss playlists do not.
        GlobalDataKeeper.runtime.audioControllerWrapper.StopMusic(1.0f);
        SetPlaylistByType(LevelAudioEditor.AudioType.InFight, true, true);
    }

    void OnGameWon() {
        SetPlaylistByType(LevelAudioEditor.AudioType.WinFirst, true, false);
    }
    
    void OnGameLost() {
        SetPlaylistByType(LevelAudioEditor.AudioType.Loose, true, false);
    }

    void OnLevelLoadingStarted(string sceneName, Level level) {
        // Only MainScene triggers music; Developer and any other scene name lead to no action, and
        // the level argument is not read.
        switch (sceneName) {
            case "MainScene":
                PlayMainMenuPlaylist();
                break;

            case "Developer":
                break;
        }
    }

    void OnLevelLoadingFinished(string sceneName, Level level) {
        switch (sceneName) {
            case "MainScene":
                break;

            case "Developer":
                break;
        }
    }

    void OnUIPanelEnabled(UIPanelBase panel) {
        // A new random clip is requested each time a main menu or multiplayer panel is enabled,
        // even if that playlist is already current; other panel types are ignored.
        switch (panel.Type) {
            case UIPanelType.MainMenu:
                PlayMainMenuPlaylist();
                break;

            case UIPanelType.Multiplayer:
                PlayMultiplayerMenuPlaylist();
                break;
        }
    }

    void OnUIPanelDisabled(UIPanelBase panel) {
        switch (panel.Type) {
            case UIPanelType.MainMenu:
                break;

            case UIPanelType.Multiplayer:
                break;
        }
    }

    #endregion
}
