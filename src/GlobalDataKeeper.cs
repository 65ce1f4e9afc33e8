using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Keeps the game's data for every scene: the config (build settings, campaign, enemies, items,
/// playlists) and the player's profiles, loaded from the two databases on start. It lives on from
/// scene to scene; a second keeper in a reloaded scene removes itself. It also drives the loading
/// panel of the current scene and hands its shown / hidden moments to whoever waits for them.
/// </summary>
public class GlobalDataKeeper : MonoBehaviour
{
    public static GlobalDataKeeper runtime;

    /// <summary>
    /// Config opened straight from the bundled copy (see SQLSaver.OpenDB); backup keeps a restored
    /// persistent config from being replaced by the bundled one; dbKey is the bases' key (none).
    /// </summary>
    public bool readonlyMode = false;
    public bool backup = false;
    public string dbKey = string.Empty;

    /// <summary>
    /// The loading panel of the current scene (it registers itself in Init) and the canvas shown
    /// with its global kind.
    /// </summary>
    public LoadingPanelController loading;
    public GameObject loadingCanvas;

    public AudioControllerWrapper audioControllerWrapper;

    /// <summary>
    /// The developer's log window and the play panel of the developer control panel (DCP). They
    /// live under the keeper from scene to scene and are shown under the scene's own spot while a
    /// level runs (see SetLogWindowParent, SetDCPParent).
    /// </summary>
    public Transform logWindow;
    public Transform dcpPlay;

    /// <summary>
    /// The fight tuning taken from the menu's GameplayController as a level is started, and given
    /// to the level scene's one (InitGameplay).
    /// </summary>
    public GameplayInfo gpInfo = new GameplayInfo();

    #region Data

    public BuildConfig buildConfig = new BuildConfig();
    public BuildConfig curConfig = new BuildConfig();

    /// <summary>
    /// The campaign: its root levels and tournaments, and every level and tournament by id.
    /// </summary>
    public List<BaseLevelStructure> levelsRoot = new List<BaseLevelStructure>();
    public Dictionary<string, BaseLevelStructure> levelsDict = new Dictionary<string, BaseLevelStructure>();

    public List<BaseItem> items = new List<BaseItem>();
    public string fullVersionItemID = string.Empty;
    public BaseItem chosenItem;

    public List<BaseEnemy> enemies = new List<BaseEnemy>();
    public List<AnimationSet> animSet = new List<AnimationSet>();
    /// <summary>
    /// The animation events by clip name and by set name, which PlayAnimSet fires as a clip or a
    /// set plays (the config's AnimationEventsContainer table).
    /// </summary>
    public Dictionary<string, List<AnimationEventsContainer>> eventsContainersDict = new Dictionary<string, List<AnimationEventsContainer>>();
    public Dictionary<string, List<AnimationEventsContainer>> setEventsContainersDict = new Dictionary<string, List<AnimationEventsContainer>>();
    public EnemySortingType enemySortType;
    /// <summary>
    /// The survival mode's enemies and locations, from the config (empty lists until it is read).
    /// </summary>
    public SurvivalModeSettings SurvivalModeSettings
    {
        get
        {
            if (m_survivalModeSettings == null)
            {
                m_survivalModeSettings = new SurvivalModeSettings();
                m_survivalModeSettings.Init();
            }
            return m_survivalModeSettings;
        }
    }
    private SurvivalModeSettings m_survivalModeSettings;
    /// <summary>
    /// Whether the head shows under a helmet, by helmet name (filled as helmets are met).
    /// </summary>
    public Dictionary<string, bool> helmetHeads = new Dictionary<string, bool>();

    public List<AudioPlaylist> audioPlaylists = new List<AudioPlaylist>();

    /// <summary>
    /// The camera point names of each scene, for the level location settings (scene data: the menu's
    /// map points as "Main" and each fight scene's points).
    /// </summary>
    public List<ScenePoints> scenePoints = new List<ScenePoints>();

    /// <summary>
    /// The profiles, the one playing, and the one a new profile is made from.
    /// </summary>
    public List<BaseProfile> players = new List<BaseProfile>();
    public BaseProfile selectedProfile;
    public BaseProfile defaultProfile;

    #endregion

    #region State

    /// <summary>
    /// dbConfigLoaded: the config is in and is not read again. wasLoadingDBs: the bases are being
    /// (re)loaded; loadingDBsEnded is called once when that is over.
    /// </summary>
    public bool dbConfigLoaded = false;
    public bool wasLoadingDBs = false;
    public bool correctAfterDownload = false;

    public bool gameStartedFromMenu = false;
    public bool isFromGame = false;
    public bool secondWin = false;
    public bool wasTournamentWon = false;
    public bool isLoadShop = false;
    public bool isLoadInventory = false;
    public bool panelsInited = false;

    /// <summary>
    /// When set, the steps waiting for the panel to hide run under a freshly shown panel.
    /// </summary>
    public bool shouldSetLoadingInBeforeHiding = false;

    /// <summary>
    /// One-shot: each is called once at its moment and then cleared, so callers add to it each
    /// time they wait.
    /// </summary>
    public Action loadingPanelShown;
    public Action loadingPanelHided;
    public Action loadingPanelBeforeHiding;
    public Action loadingDBsEnded;

    #endregion

    public static string GetPersistentDataPath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// The keeper wakes before the scene's other scripts (it is first in the script execution
    /// order), so the config and the profiles are in before any panel reads them in its Awake.
    /// </summary>
    void Awake()
    {
        if (runtime != null && runtime != this)
        {
            Destroy(gameObject);
            return;
        }
        runtime = this;
        DontDestroyOnLoad(gameObject);
        LoadData();
        if (loading != null)
        {
            InitLoading();
        }
    }

    /// <summary>
    /// The scene comes in under the loading panel, shown here; the scene's controller releases
    /// it once its own loading has ended (MenuControllerEditor.EndLoading, LevelControllerNew).
    /// </summary>
    void Start()
    {
        if (runtime != this)
        {
            return;
        }
        SetLoading(true, null, LoadingPanelController.LoadingPanelType.Global);
    }

    /// <summary>
    /// Reads the config (once) and the profiles; loadingDBsEnded is called when they are in.
    /// </summary>
    void LoadData()
    {
        wasLoadingDBs = true;
        if (!dbConfigLoaded)
        {
            LoadConfig();
            dbConfigLoaded = true;
        }
        LoadProfileData();
        wasLoadingDBs = false;

        Action ended = loadingDBsEnded;
        loadingDBsEnded = null;
        if (ended != null)
        {
            ended();
        }
    }

    /// <summary>
    /// Reads the bases again and releases the loading panel the caller showed for it.
    /// </summary>
    void LoadDBs()
    {
        LoadData();
        SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global);
    }

    void LoadConfig()
    {
        SQLSaver.OpenDB(SQLSaver.DBPath_config);

        SQLSaver_Knights.load(out buildConfig);
        curConfig = new BuildConfig(buildConfig);

        SQLSaver_Knights.load(out audioPlaylists);

        EnemyData enemyData;
        SQLSaver_Knights.load(out enemyData);
        animSet = enemyData.animSet.ToList();
        enemies = enemyData.enemies.ToList();
        SQLSaver_Knights.load(out eventsContainersDict, out setEventsContainersDict);

        ItemData itemData;
        SQLSaver_Knights.load(out itemData);
        items = itemData.items.ToList();
        fullVersionItemID = itemData.fullVersionItemID;

        SQLSaver_Knights.load(out levelsRoot, out levelsDict);
        SQLSaver_Knights.loadDefaultProfile(out defaultProfile);
        // Its items found in the catalogue, as PlayerEditor.AddPlayer and MapLevelsPanel copy them.
        defaultProfile.itemsBought = FindItems(defaultProfile.itemsBoughtNames);
        defaultProfile.itemsWeared = FindItems(defaultProfile.itemsWearedNames);
        SQLSaver_Knights.load(out m_survivalModeSettings);

        SQLSaver.CloseDB();
    }

    /// <summary>
    /// Reads the profiles from the profile base, finds their items in the catalogue and brings
    /// their progress in line with the campaign. The profile selected before stays selected (by
    /// name), else the first one is. A base with no profile gets one made from defaultProfile.
    /// The player's own settings (curConfig) are taken from the base once SaveCurConfig has
    /// written them there; until then they are the build's.
    /// </summary>
    public void LoadProfileData()
    {
        string selectedName = (selectedProfile != null) ? selectedProfile.playerName : null;

        // A damaged profile base is replaced by its backup (made after each battle), else by a new one.
        string basePath = GetPersistentDataPath() + "/" + SQLSaver.DBPath_player;
        string backupPath = GetPersistentDataPath() + "/" + SQLSaver.DBPath_player_backup;
        if (File.Exists(basePath) && !SQLSaver.ValidateDBFile(basePath))
        {
            if (File.Exists(backupPath) && SQLSaver.ValidateDBFile(backupPath))
            {
                File.Copy(backupPath, basePath, true);
            }
            else
            {
                SQLSaver.removeDB(SQLSaver.DBPath_player);
            }
        }

        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        PlayerData data;
        SQLSaver_Knights.load(out data);
        players = data.players.ToList();

        BuildConfig savedConfig;
        if (SQLSaver_Knights.loadCurConfig(out savedConfig))
        {
            curConfig = savedConfig;
        }
        // The player's sound settings take effect as the profile loads.
        SetAllVolume(curConfig.curVolume, true);
        SetMusicEnabled(curConfig.isMusicVolume);
        SetSoundEnabled(curConfig.isSoundVolume);

        bool created = false;
        if (players.Count == 0)
        {
            players.Add(CreateDefaultProfile());
            created = true;
        }

        for (int i = 0; i < players.Count; i++)
        {
            BaseProfile profile = players[i];
            profile.itemsBought = FindItems(profile.itemsBoughtNames);
            profile.itemsBoughtNames = profile.itemsBought.Select(a => a.itemName).ToArray();
            profile.itemsBoughtTypes = profile.itemsBought.Select(a => a.type).ToArray();
            profile.itemsBoughtMults = profile.itemsBought.Select(a => a.itemMultiplyer).ToArray();
            profile.itemsWeared = FindItems(profile.itemsWearedNames);
            profile.itemsWearedNames = profile.itemsWeared.Select(a => a.itemName).ToArray();
            profile.CheckGameProgress();
        }

        if (created)
        {
            SavePlayers();
        }
        SQLSaver.CloseDB();

        selectedProfile = players.FirstOrDefault(a => a.playerName == selectedName) ?? players[0];
    }

    /// <summary>
    /// A new profile made from defaultProfile: at the campaign's first level, with its items found
    /// in the catalogue and its progress in line with the campaign.
    /// </summary>
    BaseProfile CreateDefaultProfile()
    {
        BaseProfile profile = new BaseProfile(defaultProfile);
        if (!string.IsNullOrEmpty(buildConfig.firstLevelID))
        {
            profile.gameProgress.currentLevel = buildConfig.firstLevelID;
        }
        profile.itemsBought = FindItems(profile.itemsBoughtNames);
        profile.itemsBoughtNames = profile.itemsBought.Select(a => a.itemName).ToArray();
        profile.itemsBoughtTypes = profile.itemsBought.Select(a => a.type).ToArray();
        profile.itemsBoughtMults = profile.itemsBought.Select(a => a.itemMultiplyer).ToArray();
        profile.itemsWeared = FindItems(profile.itemsWearedNames);
        profile.itemsWearedNames = profile.itemsWeared.Select(a => a.itemName).ToArray();
        profile.CheckGameProgress();
        return profile;
    }

    BaseItem[] FindItems(string[] names)
    {
        if (names == null)
        {
            return new BaseItem[0];
        }
        List<BaseItem> found = new List<BaseItem>();
        for (int i = 0; i < names.Length; i++)
        {
            BaseItem item = items.FirstOrDefault(a => a.itemName == names[i]);
            if (item != null)
            {
                found.Add(item);
            }
        }
        return found.ToArray();
    }

    #region Saving

    /// <summary>
    /// Writes every profile to the profile base, which the caller has open.
    /// </summary>
    public void SavePlayers()
    {
        SQLSaver_Knights.save(new PlayerData(players));
    }

    /// <summary>
    /// Writes every profile to the profile base, opening it for the write.
    /// </summary>
    public void SaveDB2()
    {
        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        SavePlayers();
        SQLSaver.CloseDB();
    }

    /// <summary>
    /// Writes the selected profile's money, items and shop info (not its progress).
    /// </summary>
    public void SaveSelectedInventory()
    {
        SaveInventory(selectedProfile);
    }

    /// <summary>
    /// Writes the profile's money, items and shop info (not its progress).
    /// </summary>
    public void SaveInventory(BaseProfile profile)
    {
        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        SQLSaver_Knights.saveProfile(profile, false);
        SQLSaver.CloseDB();
    }

    /// <summary>
    /// Writes only which items the profile wears; the rest of its stored row is left as it is.
    /// </summary>
    public void SaveWeared(BaseProfile profile)
    {
        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        SQLSaver_Knights.saveWeared(profile);
        SQLSaver.CloseDB();
    }

    /// <summary>
    /// Writes the selected profile's run and fight counters, which its progress tree holds.
    /// </summary>
    public void SaveProfileStatistic()
    {
        SaveDB2Light();
    }

    /// <summary>
    /// Writes the player's own settings (curConfig) and the selected profile (which holds the
    /// full-version flag) to the profile base.
    /// </summary>
    public void SaveCurConfig()
    {
        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        SQLSaver_Knights.saveCurConfig(curConfig);
        if (selectedProfile != null)
        {
            SQLSaver_Knights.saveProfile(selectedProfile, false);
        }
        SQLSaver.CloseDB();
    }

    /// <summary>
    /// Writes the build's settings (buildConfig) to the config base, which the caller has open.
    /// </summary>
    public void SaveBuildConfig()
    {
        SQLSaver_Knights.save(buildConfig);
    }

    /// <summary>
    /// Writes the animation sets and the enemies to the config base, which the caller has open.
    /// </summary>
    public void SaveEnemies()
    {
        SQLSaver_Knights.save(new EnemyData(animSet, enemies));
    }

    /// <summary>
    /// Writes the selected profile with its progress; the other profiles are not touched.
    /// </summary>
    public void SaveDB2Light()
    {
        if (selectedProfile == null)
        {
            return;
        }
        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        SQLSaver_Knights.saveProfile(selectedProfile, true);
        SQLSaver.CloseDB();
    }

    /// <summary>
    /// Sends the profile base to the cloud with the player's account. When no account is signed in
    /// yet in this run (a scene with no sign-in window), the account the player registered is
    /// signed in first with its stored login, as the duels do.
    /// </summary>
    public void Btn_UploadDBPlayer()
    {
        IUserSessionManager session = IWService<UserSessionService, IUserSessionManager>.Instance.Manager;
        Action upload = () => session.SaveUserProgress(
            () => Debug.Log("Player database uploaded"),
            error => Debug.LogError("Failed to upload the player database. Reason: " + error));
        PersistentDataManager data = SingletonGameObject<PersistentDataManager>.Instance;
        string login, password;
        if (session.CurrentUserProfile == null && data.TryGetValue("localPlayer_Login", out login) && data.TryGetValue("localPlayer_Password", out password))
        {
            session.LoginUser(login, password, (profile, error) => upload());
            return;
        }
        upload();
    }

    /// <summary>
    /// Replaces the profile base with the one saved in the cloud (for the stored Facebook id) and
    /// loads the profiles again, as on start: loadingDBsEnded runs and the loading panel is
    /// released. When nothing could be downloaded the profiles are loaded from the base as it is.
    /// The load waits for the next frame, so the caller can add its steps to loadingDBsEnded and
    /// the loading panel's moments after this call even when the answer comes at once.
    /// </summary>
    public void Btn_DownloadDBPlayer()
    {
        IWService<UserSessionService, IUserSessionManager>.Instance.Manager.RestoreUserProgressByFacebookId(
            () => Invoke("LoadDBs", 0f),
            error =>
            {
                Debug.LogError("Failed to download the player database. Reason: " + error);
                Invoke("LoadDBs", 0f);
            });
    }

    #endregion

    #region Profiles

    /// <summary>
    /// True when no profile has this name (a ListUtility.Compare for new names).
    /// </summary>
    public bool Compare(string name)
    {
        return players.FirstOrDefault(a => a.playerName == name) == null;
    }

    /// <summary>
    /// Adds a profile made from defaultProfile, named after it (with a number when the name is
    /// taken), selects it and writes it to the profile base.
    /// </summary>
    public void AddNewProfile()
    {
        BaseProfile profile = CreateDefaultProfile();
        profile.playerName = ListUtility.GetNewName(Compare, defaultProfile.playerName);
        players.Add(profile);
        selectedProfile = profile;
        SaveDB2Light();
    }

    /// <summary>
    /// Starts the selected profile over from defaultProfile, keeping its account (name,
    /// password, registration, login screen and free coins time), writes it and loads its
    /// character in the menu again under the loading panel.
    /// </summary>
    public void ResetCurrentProfile()
    {
        BaseProfile old = selectedProfile;
        BaseProfile profile = CreateDefaultProfile();
        profile.playerName = old.playerName;
        profile.playerPassword = old.playerPassword;
        profile.IsRegistered = old.IsRegistered;
        profile.LoginScreenShownAtLeastOnce = old.LoginScreenShownAtLeastOnce;
        profile.LastFreeCoinsPickupDate = old.LastFreeCoinsPickupDate;

        players[players.IndexOf(old)] = profile;
        selectedProfile = profile;
        SaveDB2Light();

        PrepareProfileCharacter().StartLoading_panel(false);
    }

    /// <summary>
    /// Loads the menu's character of the selected profile again (after the profiles were
    /// reloaded); callback runs once the character is loaded.
    /// </summary>
    public void ReloadProfileCharacter(Action callback)
    {
        CharacterLoader loader = PrepareProfileCharacter();
        Action<CharacterLoader> onLoaded = null;
        onLoaded = a =>
        {
            loader.EventCharacterLoaded -= onLoaded;
            callback.SafeInvoke();
        };
        loader.EventCharacterLoaded += onLoaded;
        loader.StartLoading();
    }

    /// <summary>
    /// The menu's player character, its load stopped and its model removed, set to the selected
    /// profile.
    /// </summary>
    CharacterLoader PrepareProfileCharacter()
    {
        CharacterLoader loader = MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>();
        loader.StopLoading();
        loader.DeleteCharacter(true);
        loader.profile = selectedProfile;
        return loader;
    }

    /// <summary>
    /// The campaign levels the selected profile has won for the first time.
    /// </summary>
    public int GetSelectedProfileChallengeWinsCount()
    {
        return selectedProfile.gameProgress.winFirstCount;
    }

    #endregion

    #region User names

    /// <summary>
    /// A stored user name is the name the player chose followed by a generated suffix ("#" and
    /// four digits, e.g. "Arthur#0427"), which keeps names unique on the server.
    /// </summary>
    static readonly Regex UsernameSuffix = new Regex("#[0-9]{4}$");

    public static bool DoesUsernameContainSuffix(string username)
    {
        return UsernameSuffix.IsMatch(username);
    }

    /// <summary>
    /// The name without its suffix, for showing; a name without one is returned as it is.
    /// </summary>
    public static string GetUsernameWithoutSuffix(string username)
    {
        return UsernameSuffix.Replace(username, string.Empty);
    }

    /// <summary>
    /// The name with a newly generated suffix, in place of the one it had.
    /// </summary>
    public static string GetUsernameWithGeneratedSuffix(string username)
    {
        return GetUsernameWithoutSuffix(username) + "#" + UnityEngine.Random.Range(0, 10000).ToString("D4");
    }

    #endregion

    #region Audio

    /// <summary>
    /// The volume of all audio; instantly skips the fade.
    /// </summary>
    public static void SetAllVolume(float volume, bool instantly)
    {
        runtime.audioControllerWrapper.ChangeAllVolumeTo(volume, -1f, instantly);
    }

    /// <summary>
    /// Music off brings its volume to nothing (music started later keeps that), on to full.
    /// </summary>
    public static void SetMusicEnabled(bool enabled)
    {
        runtime.audioControllerWrapper.ChangeOSTVolumeTo(enabled ? 1f : 0f, -1f, false);
    }

    /// <summary>
    /// Sound effects on or off: off brings their volume to nothing, so no sound plays.
    /// </summary>
    public static void SetSoundEnabled(bool enabled)
    {
        runtime.audioControllerWrapper.ChangeSFXVolumeTo(enabled ? 1f : 0f);
    }

    #endregion

    #region Level scene

    /// <summary>
    /// Gives the level scene's GameplayController the fight tuning taken in the menu (gpInfo),
    /// with the AI switches of its enemy fighter when the scene has fighters.
    /// </summary>
    public void InitGameplay()
    {
        GameplayController contr = GameplayController.runtime;

        contr.epsilonBlock = gpInfo.epsilonBlock;
        contr.timeToDetectBlock = gpInfo.timeToDetectBlock;

        contr.easyGesturesEnabled = gpInfo.easyGesturesEnabled;
        contr.easyGesturesStartingTime = gpInfo.easyGesturesStartingTime;
        contr.endGestureTouchRadius = gpInfo.endGestureTouchRadius;
        contr.endGestureTouchTime = gpInfo.endGestureTouchTime;

        contr.blockFollowPercent = gpInfo.blockFollowPercent;

        contr.maxSpeed = gpInfo.maxSpeed;
        contr.frequencyBaseTime = gpInfo.frequencyBaseTime;
        contr.isRecoverUsing = gpInfo.isRecoverUsing;
        contr.timeToRecover = gpInfo.timeToRecover;
        contr.priceToRecover = gpInfo.priceToRecover;
        contr.isNeedSilverForRecover = gpInfo.isNeedSilverForRecover;
        contr.lifePercentToRecover = gpInfo.lifePercentToRecover;
        contr.healthPotionValue = gpInfo.healthPotionValue;
        contr.energyPotionValue = gpInfo.energyPotionValue;
        contr.maxDamageIdle = gpInfo.maxDamageIdle;
        contr.maxDamageBlock = gpInfo.maxDamageBlock;
        contr.k_Block = gpInfo.k_Block;
        contr.k_BlockAttack = gpInfo.k_BlockAttack;
        contr.isGetPrizes = gpInfo.isGetPrizes;
        contr.isAFUsing = gpInfo.isAFUsing;
        contr.isBFUsing = gpInfo.isBFUsing;
        contr.isComputeAI = gpInfo.isComputeAI;
        contr.isFightTimed = gpInfo.isFightTimed;
        contr.fightTimeLimit = gpInfo.fightTime;
        contr.shouldAnalyzeProfile = gpInfo.shouldAnalyzeProfile;
        if (contr.fighters != null)
        {
            contr.fighters.enemyFighter.ai.isRTAI_active = gpInfo.isAIActive;
            contr.fighters.enemyFighter.ai.isRTAI_passive = gpInfo.isAIPassive;
            contr.fighters.enemyFighter.ai.isBFCorrectEnemyTweaks = gpInfo.isBFCorrectEnemyTweaks;
        }
        contr.autoRestart = gpInfo.isAutorestarting;
        contr.showNotifications = gpInfo.showNotifications;
        contr.gameplaySpeed = gpInfo.gamePlaySpeed;
        contr.koef_Common = gpInfo.koef_Common;
    }

    /// <summary>
    /// Shows the log window under the scene's spot for it; null takes it back under the keeper,
    /// which outlives the scene.
    /// </summary>
    public void SetLogWindowParent(Transform parent)
    {
        SetParentOrKeeper(logWindow, parent);
    }

    /// <summary>
    /// As SetLogWindowParent, for the DCP's play panel.
    /// </summary>
    public void SetDCPParent(Transform parent)
    {
        SetParentOrKeeper(dcpPlay, parent);
    }

    void SetParentOrKeeper(Transform child, Transform parent)
    {
        if (child == null)
        {
            return;
        }
        child.SetParent(parent != null ? parent : transform, false);
    }

    #endregion

    #region Loading panel

    /// <summary>
    /// Takes the shown / hidden moments of the current loading panel.
    /// </summary>
    public void InitLoading()
    {
        loading.loadingPanelShown = OnLoadingPanelShown;
        loading.loadingPanelHided = OnLoadingPanelHided;
    }

    void OnLoadingPanelShown()
    {
        Action shown = loadingPanelShown;
        loadingPanelShown = null;
        if (shown != null)
        {
            shown();
        }
    }

    void OnLoadingPanelHided()
    {
        if (loadingCanvas != null)
        {
            loadingCanvas.SetActive(false);
        }
        Action hided = loadingPanelHided;
        loadingPanelHided = null;
        if (hided != null)
        {
            hided();
        }
    }

    public void ShowLoadingCavas()
    {
        if (loadingCanvas != null)
        {
            loadingCanvas.SetActive(true);
        }
    }

    /// <summary>
    /// True when steps wait to run before the panel hides.
    /// </summary>
    public bool CheckBeforeLoading()
    {
        return loadingPanelBeforeHiding != null;
    }

    /// <summary>
    /// Drops the steps waiting for the panel to be shown.
    /// </summary>
    public void ClearShown()
    {
        loadingPanelShown = null;
    }

    /// <summary>
    /// Drops the steps waiting for the panel to hide, also those of a run under way that have not
    /// run yet (a step that leaves for a level drops the menu's steps after it).
    /// </summary>
    public void ClearBeforeHiding()
    {
        loadingPanelBeforeHiding = null;
        beforeHidingCleared = true;
    }

    bool beforeHidingCleared;

    /// <summary>
    /// Runs the steps waiting for the panel to hide, once, in order, until one clears them.
    /// </summary>
    public void BeforeHiding()
    {
        Action before = loadingPanelBeforeHiding;
        loadingPanelBeforeHiding = null;
        if (before == null)
        {
            return;
        }
        beforeHidingCleared = false;
        foreach (Action step in before.GetInvocationList())
        {
            if (beforeHidingCleared)
            {
                break;
            }
            step();
        }
    }

    /// <summary>
    /// Shows (isLoading) or releases the loading panel. On showing, the callback runs once the
    /// panel is up (at once if it already is); on releasing, once the panel has hidden.
    /// </summary>
    public void SetLoading(bool isLoading, Action callback = null, LoadingPanelController.LoadingPanelType panelType = LoadingPanelController.LoadingPanelType.Global, bool frompvp = false)
    {
        if (isLoading)
        {
            bool alreadyShown = loading.isLoadingPanelShown && loading.isShowing;
            if (callback != null && !alreadyShown)
            {
                loadingPanelShown += callback;
            }
            loading.SetLoading(true, panelType, frompvp);
            if (callback != null && alreadyShown)
            {
                callback();
            }
        }
        else
        {
            if (callback != null)
            {
                loadingPanelHided += callback;
            }
            loading.SetLoading(false, panelType, frompvp);
        }
    }

    /// <summary>
    /// As SetLoading with the global panel, or with the PvP panel when not globalLoadingPanel.
    /// </summary>
    public void SetLoading(bool isLoading, Action callback, bool globalLoadingPanel)
    {
        SetLoading(isLoading, callback, globalLoadingPanel ? LoadingPanelController.LoadingPanelType.Global : LoadingPanelController.LoadingPanelType.PvP);
    }

    #endregion
}
