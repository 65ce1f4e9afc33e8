/*
 * Keeps the options panel's audio controls and the stored audio settings in GlobalDataKeeper in
 * step, using buildConfig when isGameConfigChange is set and curConfig otherwise. Enable fills
 * both the NGUI controls and the Unity UI controls from the chosen config. The control handlers
 * write changes back into that config and pass them to GlobalDataKeeper's audio setters. Disabling
 * the component saves curConfig. The same component also serves the profile reset button, the
 * player database upload and download buttons, and saving of the build options.
 */
using Parser;
using UnityEngine;

public class OptionsEditor : MonoBehaviour
{
	public bool isGameConfigChange;

	public UISlider sliderAudio;

	public UIToggle toggleAudio;

	public UIToggle toggleSound;

	public UIToggle toggleMusic;

	/// <summary>
	/// -1 means no volume has been read yet, and Enable replaces it with 1.
	/// </summary>
	private float curVolume = -1f;

	private bool isVolume = true;

	private bool isSoundVolume = true;

	private bool isMusicVolume = true;

	public bool isLoading;

	private bool changeVolInstantly;

	/// <summary>
	/// After the first Enable, OnEnable skips Enable while GlobalDataKeeper is in read-only mode.
	/// </summary>
	private bool wasEnabled;

	public UnityEngine.UI.Slider volumeSlider;

	public UnityEngine.UI.Toggle sfxToggle;

	public UnityEngine.UI.Toggle musicToggle;

	public UnityEngine.UI.Toggle effectsToggle;

	/// <summary>
	/// While true, the toggle handlers leave the config untouched but still apply the setting
	/// through GlobalDataKeeper.
	/// </summary>
	private bool audioVolumeChanged;

	private void OnEnable()
	{
		// The first enable always runs Enable, and later enables run it only outside read-only
		// mode.
		if (!wasEnabled || !GlobalDataKeeper.runtime.readonlyMode)
		{
			Enable();
		}
	}

	private void OnDisable()
	{
		// This saves curConfig even when the panel is editing buildConfig.
		GlobalDataKeeper.runtime.SaveCurConfig();
	}

	public void Enable()
	{
		wasEnabled = true;
		if (curVolume == -1f)
		{
			curVolume = 1f;
		}
		// Any SetVolume or SetVolumeNew call made while this flag is raised passes true to
		// SetAllVolume. At every other time the handlers pass false.
		changeVolInstantly = true;
		UpdateInfo();
		if (isLoading)
		{
			MenuControllerEditor.runtime.EndLoading();
		}
		changeVolInstantly = false;
	}

	public void UpdateInfo()
	{
		UIToggle.current = null;
		if (!isGameConfigChange)
		{
			if (sliderAudio != null)
			{
				sliderAudio.value = GlobalDataKeeper.runtime.curConfig.curVolume;
			}
			if (toggleAudio != null)
			{
				toggleAudio.startsActive = GlobalDataKeeper.runtime.curConfig.isVolume;
				toggleAudio.value = GlobalDataKeeper.runtime.curConfig.isVolume;
			}
			if (toggleSound != null)
			{
				// The NGUI sound and music toggles show on only when the master switch is on as
				// well. For example, with isVolume false and isSoundVolume true, toggleSound shows
				// off.
				toggleSound.startsActive = GlobalDataKeeper.runtime.curConfig.isSoundVolume && GlobalDataKeeper.runtime.curConfig.isVolume;
				toggleSound.value = GlobalDataKeeper.runtime.curConfig.isSoundVolume && GlobalDataKeeper.runtime.curConfig.isVolume;
			}
			if (toggleMusic != null)
			{
				toggleMusic.startsActive = GlobalDataKeeper.runtime.curConfig.isMusicVolume && GlobalDataKeeper.runtime.curConfig.isVolume;
				toggleMusic.value = GlobalDataKeeper.runtime.curConfig.isMusicVolume && GlobalDataKeeper.runtime.curConfig.isVolume;
			}
			// The Unity UI controls show the same settings.
			if (volumeSlider != null)
			{
				volumeSlider.value = GlobalDataKeeper.runtime.curConfig.curVolume;
			}
			if (sfxToggle != null)
			{
				// Unlike the NGUI toggles, these show the raw flags without the master switch.
				sfxToggle.isOn = GlobalDataKeeper.runtime.curConfig.isSoundVolume;
			}
			if (musicToggle != null)
			{
				musicToggle.isOn = GlobalDataKeeper.runtime.curConfig.isMusicVolume;
			}
		}
		else
		{
			// The build config branch sets only value, not startsActive, and leaves the Unity UI
			// controls unchanged.
			if (sliderAudio != null)
			{
				sliderAudio.value = GlobalDataKeeper.runtime.buildConfig.curVolume;
			}
			if (toggleAudio != null)
			{
				toggleAudio.value = GlobalDataKeeper.runtime.buildConfig.isVolume;
			}
			if (toggleSound != null)
			{
				toggleSound.value = GlobalDataKeeper.runtime.buildConfig.isSoundVolume && GlobalDataKeeper.runtime.buildConfig.isVolume;
			}
			if (toggleMusic != null)
			{
				toggleMusic.value = GlobalDataKeeper.runtime.buildConfig.isMusicVolume && GlobalDataKeeper.runtime.buildConfig.isVolume;
			}
		}
    }

    public void SetVolume()
	{
		// The value is read from UIProgressBar.current, so this only works as an NGUI slider
		// callback.
		curVolume = UIProgressBar.current.value;
		GlobalDataKeeper.SetAllVolume(UIProgressBar.current.value, changeVolInstantly);
		if (isGameConfigChange)
		{
			GlobalDataKeeper.runtime.buildConfig.curVolume = curVolume;
		}
		else
		{
			GlobalDataKeeper.runtime.curConfig.curVolume = curVolume;
		}
	}

	public void SetVolumeNew()
	{
		// This is the Unity UI slider counterpart of SetVolume and reads volumeSlider directly.
		curVolume = volumeSlider.value;
		GlobalDataKeeper.SetAllVolume(curVolume, changeVolInstantly);
		if (isGameConfigChange)
		{
			GlobalDataKeeper.runtime.buildConfig.curVolume = curVolume;
		}
		else
		{
			GlobalDataKeeper.runtime.curConfig.curVolume = curVolume;
		}
	}

	public void ChangeVolume()
	{
	}

	public void ChangeSoundVolume()
	{
	}

	public void ChangeSoundVolumeNew()
	{
		// The stored flag follows the Unity toggle, and the sound setting is applied whether or
		// not the config was written.
		isSoundVolume = sfxToggle.isOn;
		if (!audioVolumeChanged)
		{
			if (isGameConfigChange)
			{
				GlobalDataKeeper.runtime.buildConfig.isSoundVolume = isSoundVolume;
			}
			else
			{
				GlobalDataKeeper.runtime.curConfig.isSoundVolume = isSoundVolume;
			}
		}
		GlobalDataKeeper.SetSoundEnabled(sfxToggle.isOn);
	}

	public void ChangeMusicVolume()
	{
        // With the master switch off, a music toggle turned on is forced back off and nothing is
        // stored.
        if (!toggleAudio.value && UIToggle.current.value)
		{
			UIToggle.current.value = false;
			return;
		}
		isMusicVolume = UIToggle.current.value;
		bool shouldApply = true;
		// The music setting is not applied again when curConfig already holds the same value, but
		// the config is still written below.
		if (GlobalDataKeeper.runtime.curConfig.isMusicVolume == isMusicVolume && !audioVolumeChanged)
		{
			shouldApply = false;
		}
		if (!audioVolumeChanged)
		{
			if (isGameConfigChange)
			{
				GlobalDataKeeper.runtime.buildConfig.isMusicVolume = isMusicVolume;
			}
			else
			{
				GlobalDataKeeper.runtime.curConfig.isMusicVolume = isMusicVolume;
			}
		}
		if (!shouldApply)
		{
			return;
		}
		GlobalDataKeeper.SetMusicEnabled(isMusicVolume);
    }

    public void ChangeMusicVolumeNew()
	{
		isMusicVolume = musicToggle.isOn;
		if (!audioVolumeChanged)
		{
			if (isGameConfigChange)
			{
				GlobalDataKeeper.runtime.buildConfig.isMusicVolume = isMusicVolume;
			}
			else
			{
				GlobalDataKeeper.runtime.curConfig.isMusicVolume = isMusicVolume;
			}
		}
		GlobalDataKeeper.SetMusicEnabled(musicToggle.isOn);
	}

	public void ResetCurrentProfile()
	{
		// The play profile loader is marked as a panel before the profile is reset, and the map
		// panel's level choice is then cleared.
		MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>().isPanel = true;
		GlobalDataKeeper.runtime.ResetCurrentProfile();
		if (MapLevelsPanel.runtime != null)
		{
			MapLevelsPanel.runtime.closeChoosing = false;
			MapLevelsPanel.runtime.chosenLevel = null;
			ML_SavedInfoHelper.runtime.level = null;
			MapLevelsPanel.runtime.chooseCur = false;
		}
	}

	public void UploadDB2()
	{
		GlobalDataKeeper.runtime.SaveDB2();
		GlobalDataKeeper.runtime.Btn_UploadDBPlayer();
	}

	public void DownloadDB2()
	{
		// The flags and the global loading panel are set before the download is started.
		GlobalDataKeeper.runtime.wasLoadingDBs = true;
		GlobalDataKeeper.runtime.dbConfigLoaded = true;
		GlobalDataKeeper.runtime.SetLoading(true, null, LoadingPanelController.LoadingPanelType.Global);
		GlobalDataKeeper.runtime.Btn_DownloadDBPlayer();
		if (GlobalDataKeeper.runtime.correctAfterDownload)
		{
			// Profile checking is attached to the moment just before the loading panel hides, and
			// only when correction after download is enabled.
			GlobalDataKeeper.runtime.loadingPanelBeforeHiding += DatabaseCheck.CheckProfiles;
		}
		if (MapLevelsPanel.runtime != null)
		{
			MapLevelsPanel.runtime.closeChoosing = false;
			MapLevelsPanel.runtime.chosenLevel = null;
			ML_SavedInfoHelper.runtime.level = null;
			MapLevelsPanel.runtime.chooseCur = false;
			MapLevelsPanel.runtime.shouldLoadEnemy = true;
			MapLevelsPanel.runtime.shouldLoadProfile = true;
			// When the databases finish loading, the map panel is re-enabled, and in developer
			// mode the character selection is filled.
			GlobalDataKeeper.runtime.loadingDBsEnded += MapLevelsPanel.runtime.Enable;
			if (MenuControllerEditor.runtime.isDeveloper)
			{
				GlobalDataKeeper.runtime.loadingDBsEnded += SelectCharacters.runtime.StartFill;
			}
			// Once the loading panel hides, these handlers rebuild the fight and map state from
			// the downloaded data.
			GlobalDataKeeper.runtime.loadingPanelHided += AnimationEventsEditor.runtime.InitSlowmo;
			if (FightTestTuning.runtime != null)
			{
				if (!MenuControllerEditor.runtime.isDeveloper)
				{
					GlobalDataKeeper.runtime.loadingPanelHided += FightTestTuning.runtime.Enable;
				}
				GlobalDataKeeper.runtime.loadingPanelHided += FightTestTuning.runtime.SetOpponents;
			}
			GlobalDataKeeper.runtime.loadingPanelHided += GameplayController.runtime.EnableFight;
			GlobalDataKeeper.runtime.loadingPanelHided += GameplayController.runtime.Init;
			GlobalDataKeeper.runtime.loadingPanelHided += MapLevelsPanel.runtime.CheckLocks;
			AnimationEventsEditor.runtime.needToRefill = true;
		}
		if (MenuControllerEditor.runtime != null)
		{
			GlobalDataKeeper.runtime.loadingPanelHided += MenuControllerEditor.runtime.SetBuildInfo;
		}
	}

	public void SaveOptions()
	{
		// SaveBuildConfig runs between opening and closing the config database.
		SQLSaver.OpenDB(SQLSaver.DBPath_config);
		GlobalDataKeeper.runtime.SaveBuildConfig();
		SQLSaver.CloseDB();
	}
}
