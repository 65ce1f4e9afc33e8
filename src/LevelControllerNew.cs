/*
 * Sets up a fight scene and connects its fighters to the shared gameplay singletons. Awake
 * registers the static instance, hands the log and panel parents to GlobalDataKeeper, and either
 * adopts the fighters carried over by the persistent ML_SavedInfoHelper or starts loading the
 * selected profile and first enemy itself. Start wires those fighters into GameplayController,
 * SelectCharacters, FightTestEditor and EffectsController. Update waits until both characters
 * report loaded, then initialises the fight once, and one second in removes the preloader scene.
 * Returning to the menu goes through a loading panel whose callback runs Exit before loading the
 * Preloader scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SceneLoader;

public class LevelControllerNew : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; the static LoadMainMenu reaches the live controller through it.
	/// </summary>
	public static LevelControllerNew runtime;

	public Transform creationPointsParent;
	public List<GameObject> creationPoints;
	public GamePlayFighters fighters;
	public LoadingPanelController loading;
	public GamePlayUI gpInterface;
	public UICamera cameraUI;
	public DayNightController dayNight;
	public GameObject dcp;
	public Transform logWindowParent;
	public Transform dcpPlay_parent;
    private GameObject creationPoint;
	public UnlockProgressHelper unlockHelper;
    private bool isFightersInited = false;
    public bool isReloading = false;
    public GameObject root2D;

	void Awake()
	{
		if(AudioControllerWrapper.runtime != null) AudioControllerWrapper.runtime.shouldChangeMusic = true;
		
		if(root2D != null)	root2D.SetActive(true);
		
		GlobalDataKeeper.runtime.SetLogWindowParent(logWindowParent);
		GlobalDataKeeper.runtime.SetDCPParent(dcpPlay_parent);
		// In read-only mode the dcp object is removed before anything else can use it.
		if(dcp != null && GlobalDataKeeper.runtime.readonlyMode) DestroyImmediate(dcp);
		
		runtime = this;
		
		// When the persistent helper exists, the scene's own fighters object is destroyed and
		// replaced by the helper's fighters, so every later reference uses the carried-over
		// instance.
		if(ML_SavedInfoHelper.runtime != null)
		{
			DestroyImmediate(fighters.gameObject);
			fighters = ML_SavedInfoHelper.runtime.fighters.GetComponent<GamePlayFighters>();
		}
		else if(!GlobalDataKeeper.runtime.gameStartedFromMenu)
		{
            // Scene opened without the menu: load the selected profile and the first enemy
            // directly; the enemies list must not be empty.
            GlobalDataKeeper.runtime.loading.Init();
            fighters.profile.profile = GlobalDataKeeper.runtime.selectedProfile;
            fighters.profile.StartLoading_panel(false);
            fighters.enemy.enemy = GlobalDataKeeper.runtime.enemies[0];
            fighters.enemy.StartLoading_panel(false);
        }

        // Sky setup is delayed two seconds and uses the first mset.Sky found as the global sky.
        CoroutineRunner.Instance.ExecuteAfterDelay(() =>
        {
            var skyManager = mset.SkyManager.Get();
            skyManager.GlobalSky = FindObjectOfType<mset.Sky>();
            skyManager.GameApplySkies(true);
        }, 2f);
    }
	
	public int PointIndexByName(string name)
	{
		int result = 0;
		// FindIndex overwrites the initial 0, so the result is -1 when nothing matches; matching
		// is by substring, so "A" finds a point named "PointA2".
		result = creationPoints.FindIndex(point => point.name.Contains(name));
		return result;
	}
	
	public void Start()
	{
		// Read-only mode removes every object tagged "Dev".
		if(GlobalDataKeeper.runtime.readonlyMode == true)
		{
			GameObject[] devObjects = GameObject.FindGameObjectsWithTag ("Dev");
			for(int counter = 0; counter < devObjects.Length; counter ++)
			{
				DestroyImmediate(devObjects[counter]);
			}
		}
		// With no saved level, a menu-started game disables this controller and skips all setup;
		// being disabled, Update will not run either.
		if(ML_SavedInfoHelper.runtime == null || ML_SavedInfoHelper.runtime.level == null)
		{
			if(GlobalDataKeeper.runtime.gameStartedFromMenu)
			{
				this.enabled = false;
				return;
			}
		}

		if(ML_SavedInfoHelper.runtime != null)
		{
			CamerasController.runtime.SetPoints(creationPoints);
			CamerasController.runtime.ActivatePoint(ML_SavedInfoHelper.runtime.level.GetFightPointName());
		}

        GameplayController.runtime.gpInterface = gpInterface;
        GlobalDataKeeper.runtime.loading = loading;
        if(GlobalDataKeeper.runtime.gameStartedFromMenu)
        {
            GlobalDataKeeper.runtime.InitLoading();
        }

        SelectCharacters.runtime.enemy = fighters.enemy;
        SelectCharacters.runtime.profile = fighters.profile;
        FightTestEditor.runtime.enemy = fighters.enemy;
        FightTestEditor.runtime.player = fighters.profile;
        GameplayController.runtime.fighters = fighters;

        // Cleared so Update performs the one-time initialisation once both characters finish
        // loading.
        isFightersInited = false;

        if (GlobalDataKeeper.runtime.isFromGame)
        {
            GameplayController.runtime.fighters.Init(true);
        }

        GlobalDataKeeper.runtime.InitGameplay();

        // Outside a reload, the global loading panel is hidden, then shown again if a preloader is
        // present; Update hides it when its one-second timer expires.
        if(!isReloading)
        {
            GlobalDataKeeper.runtime.SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global, false);
            if(SL_Preloader.runtime != null)
                GlobalDataKeeper.runtime.SetLoading(true, null, LoadingPanelController.LoadingPanelType.Global, false);
        }
        
        GameplayController.runtime.gpInterface.ft_fight.value = true;
 
        // A level that does not use the BF panel is advanced automatically by pressing continue.
        if (ML_SavedInfoHelper.runtime != null && ML_SavedInfoHelper.runtime.level.useBFPanel == false)
            FightTestEditor.runtime.ClickContinue();

        if (unlockHelper == null)
        {
            unlockHelper = gameObject.AddComponent<UnlockProgressHelper>();
        }

        if (gpInterface.optionsEditor != null)
        {
            gpInterface.optionsEditor.Enable();
        }

        // The effects controller gets a one-entry array holding this scene's fighter effects
        // container.
        EffectsController.runtime.fightersEfects = new FightersEffectsContainer[1];
        EffectsController.runtime.fightersEfects[0] = fighters.GetComponent<FightersEffectsContainer>();
        EffectsController.runtime.gameplayEffects = FindObjectOfType(typeof(GameplayEffectsContainer)) as GameplayEffectsContainer;
    
        if(GameplayController.runtime.isPvP)
        {
            PvPPanel.runtime.PanelEntered();
        }
    }
	
	public void InitFighters()
	{
		GameplayController.runtime.fighters.Init(true);
	}
	
	/// <summary>
	/// Returns true when no creation point's name equals str exactly, false when one does.
	/// </summary>
	public bool Compare(string str)
	{
		return creationPoints.FirstOrDefault(a => a.name == str) == null;
	}

    /// <summary>
    /// One-second timer measured from the first Update.
    /// </summary>
    private float timeToClear = 1f;
    private float curTime = 0;
    
	void Update()
	{	
        // Runs only once per load: CharactersLoaded sets the flag that blocks later frames.
        if(!isFightersInited && fighters.enemy.isLoaded && fighters.profile.isLoaded )
        {
            CharactersLoaded();
            GameplayController.runtime.fighters.Init(true);
        }

        // curTime accumulates frame time; on the frame it first reaches 1 s, the preloader scene
        // is destroyed and loading hidden, and afterwards the whole block is skipped. At 60 fps
        // that is roughly the 60th frame.
        if(curTime < timeToClear)
        {
            curTime += Time.deltaTime;
            if(curTime >= timeToClear && SL_Preloader.runtime != null)
            {
                SL_Preloader.runtime.DestroyScene();
                GlobalDataKeeper.runtime.SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global, false);
            }
        }

	}
	
	// return to menu button callback
	public static void openMainMenu()
	{
        if(ML_SavedInfoHelper.runtime == null)
        {
            // Only a warning; the return to menu continues regardless.
            Debug.LogWarning("Scene was loaded directly (not through main menu)!");
        }

        SL_Preloader.SetMainScene();

        GlobalDataKeeper.runtime.isFromGame = true;
        // LoadMainMenu runs as the loading panel's callback, so the scene switch happens behind
        // the panel.
        GlobalDataKeeper.runtime.SetLoading(true, new System.Action(LoadMainMenu), LoadingPanelController.LoadingPanelType.Global, false);
	}

    public static void LoadMainMenu()
    {
        // Exit runs first so both characters and fighter objects are destroyed before the scene
        // changes.
        runtime.Exit();

        Application.LoadLevel("Preloader");
    }

    public void Exit()
    {
        GlobalDataKeeper.runtime.SetLogWindowParent(null);
        GlobalDataKeeper.runtime.SetDCPParent(null);
        GlobalDataKeeper.runtime.isFromGame = true;
		// Character models are deleted through their loaders before the owning profile and enemy
		// objects are destroyed.
		GameplayController.runtime.fighters.fighter1.GetComponent<CharacterLoader>().DeleteCharacter(true);
		GameplayController.runtime.fighters.fighter2.GetComponent<CharacterLoader>().DeleteCharacter(true);
		DestroyImmediate(GameplayController.runtime.fighters.profile.gameObject);
		DestroyImmediate(GameplayController.runtime.fighters.enemy.gameObject);
    }

    /// <summary>
    /// Each fighter is stopped, cleared, reassigned and restarted in that order. The enemy is
    /// looked up by the saved level's enemyName; with no match the first enemy is used and its name
    /// written back to the level so both agree. Needs ML_SavedInfoHelper.runtime and its level to
    /// be set.
    /// </summary>
    public void ReloadCharacters()
    {
        GameplayController.runtime.fighters.profile.StopLoading();
        GameplayController.runtime.fighters.profile.DeleteCharacter(true);
        GameplayController.runtime.fighters.profile.profile = GlobalDataKeeper.runtime.selectedProfile;
        GameplayController.runtime.fighters.profile.StartLoading_panel(false);

        GameplayController.runtime.fighters.enemy.StopLoading();
        GameplayController.runtime.fighters.enemy.DeleteCharacter(true);
        GameplayController.runtime.fighters.enemy.enemy = GlobalDataKeeper.runtime.enemies.FirstOrDefault(a => a.enemyName == ML_SavedInfoHelper.runtime.level.enemyName);
        
        if (GameplayController.runtime.fighters.enemy.enemy == null)
        {
            GameplayController.runtime.fighters.enemy.enemy = GlobalDataKeeper.runtime.enemies[0];
            ML_SavedInfoHelper.runtime.level.enemyName = GameplayController.runtime.fighters.enemy.enemy.enemyName;
        }
        
        GameplayController.runtime.fighters.enemy.StartLoading_panel(false);
    }

    public void CharactersLoaded()
    {
        isFightersInited = true;
        // Cleared so the fight does not restart automatically after loading.
        GameplayController.runtime.autoRestart = false;
    }
}

/// <summary>
/// Plain holder pairing a scene name with names of its points.
/// </summary>
public class ScenePoints
{
    public string sceneName;
    public List<string> pointNames = new List<string>();
}

/// <summary>
/// Keeps the selected level alive across scene loads as a single persistent instance.
/// </summary>
public class ML_SavedInfoHelper : MonoBehaviour
{
	public static ML_SavedInfoHelper runtime;

    public Transform fighters;

    public delegate void SelectedTournChangedDelegate(Tournament selectedTornament);
    public delegate void SelectedLevChangedDelegate(Level selectedLevel);

    public System.Action<Level> EventLevelChanged;

    public Tournament tournament
    {
        get
        {
            // Null when there is no level or it has no parent; otherwise the parent is cast to
            // Tournament.
            return level == null ? null : level.parent == null ? null : (Tournament )level.parent;
        }
    }

    
    private Level _level;

    public Level level
    {
        get
        {
            return _level;
        }
        set
        {
            // Listeners are notified on every assignment, including null or an unchanged level.
            _level = value;
            if (EventLevelChanged != null)
                EventLevelChanged(_level);
        }
    }
    
    void Awake ()
    {
        // A later duplicate destroys itself immediately, so the first instance stays.
        if( runtime != null)
        {
            DestroyImmediate(gameObject); 
        }
        else
        {
            // Detached to the scene root before DontDestroyOnLoad, which applies to root objects.
            transform.parent = null;
            DontDestroyOnLoad(gameObject);
            
            runtime = this;
            
            if( runtime != this)
            {
                Destroy(gameObject);
                return;
            }
        }
    }
}
