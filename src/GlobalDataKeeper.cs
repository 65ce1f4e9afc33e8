using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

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
    public EnemySortingType enemySortType;
    /// <summary>
    /// Whether the head shows under a helmet, by helmet name (filled as helmets are met).
    /// </summary>
    public Dictionary<string, bool> helmetHeads = new Dictionary<string, bool>();

    public List<AudioPlaylist> audioPlaylists = new List<AudioPlaylist>();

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

    void Awake()
    {
        if (runtime != null && runtime != this)
        {
            Destroy(gameObject);
            return;
        }
        runtime = this;
        DontDestroyOnLoad(gameObject);
        if (loading != null)
        {
            InitLoading();
        }
    }

    /// <summary>
    /// The bases are read once the loading panel is up; it hides when they are in.
    /// </summary>
    void Start()
    {
        if (runtime != this)
        {
            return;
        }
        SetLoading(true, LoadDBs, LoadingPanelController.LoadingPanelType.Global);
    }

    void LoadDBs()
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

        ItemData itemData;
        SQLSaver_Knights.load(out itemData);
        items = itemData.items.ToList();
        fullVersionItemID = itemData.fullVersionItemID;

        SQLSaver_Knights.load(out levelsRoot, out levelsDict);
        SQLSaver_Knights.loadDefaultProfile(out defaultProfile);

        SQLSaver.CloseDB();
    }

    /// <summary>
    /// Reads the profiles from the profile base, finds their items in the catalogue and brings
    /// their progress in line with the campaign. The profile selected before stays selected (by
    /// name), else the first one is. A base with no profile gets one made from defaultProfile.
    /// </summary>
    public void LoadProfileData()
    {
        string selectedName = (selectedProfile != null) ? selectedProfile.playerName : null;

        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        PlayerData data;
        SQLSaver_Knights.load(out data);
        players = data.players.ToList();

        bool created = false;
        if (players.Count == 0)
        {
            BaseProfile profile = new BaseProfile(defaultProfile);
            if (!string.IsNullOrEmpty(buildConfig.firstLevelID))
            {
                profile.gameProgress.currentLevel = buildConfig.firstLevelID;
            }
            players.Add(profile);
            created = true;
        }

        for (int i = 0; i < players.Count; i++)
        {
            BaseProfile profile = players[i];
            profile.itemsBought = FindItems(profile.itemsBoughtNames);
            profile.itemsBoughtNames = profile.itemsBought.Select(a => a.itemName).ToArray();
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
    /// Writes the selected profile's money, items and shop info (not its progress).
    /// </summary>
    public void SaveSelectedInventory()
    {
        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        SQLSaver_Knights.saveProfile(selectedProfile, false);
        SQLSaver.CloseDB();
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

    #endregion

    /// <summary>
    /// The campaign levels the selected profile has won for the first time.
    /// </summary>
    public int GetSelectedProfileChallengeWinsCount()
    {
        return selectedProfile.gameProgress.winFirstCount;
    }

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
    /// Runs the steps waiting for the panel to hide, once.
    /// </summary>
    public void BeforeHiding()
    {
        Action before = loadingPanelBeforeHiding;
        loadingPanelBeforeHiding = null;
        if (before != null)
        {
            before();
        }
    }

    /// <summary>
    /// Shows (isLoading) or releases the loading panel. On showing, the callback runs once the
    /// panel is up (at once if it already is); on releasing, once the panel has hidden.
    /// </summary>
    public void SetLoading(bool isLoading, Action callback, LoadingPanelController.LoadingPanelType panelType, bool frompvp = false)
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

    #endregion
}
