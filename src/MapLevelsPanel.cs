/*
 * Drives the level-selection menu. It makes sure a profile exists, lists the levels and tournament
 * folders at one depth of the level tree in a grid, tracks the chosen entry, loads the matching
 * enemy model, and handles going into and coming back from fights. Awake creates a default profile
 * when none exists. Start calls Enable, which loads the profile, builds the panel through
 * SetPanel, ChooseCurrent and RefreshList, and then loads the enemy. RefreshList updates the grid
 * in place, while FillLevelsGrid rebuilds it and decides which item to select. Flags such as
 * chooseCur, chooseLast, manualFill, closeChoosing, shouldLoadProfile and shouldLoadEnemy are
 * one-shot switches that the next call reads and resets.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class MapLevelsPanel : MonoBehaviour {

	/// <summary>
	/// Static handle set in Awake; GoToLast, GoToNext and GoToPrev also read through it, so it must
	/// point at the live instance.
	/// </summary>
	public static MapLevelsPanel runtime;

	/// <summary>
	/// Static, so its value carries over to the next instance of this component. Start, Enable and
	/// ChooseLevel check it to skip list setup; StartTestFight sets it and ReturnFromFight clears
	/// it.
	/// </summary>
	public static bool isFight = false;

	public static List<BaseProgressElement> levelsToSave = new List<BaseProgressElement>();

	public static bool shouldSaveMPI = false;

	public GameObject fightPanel;
	
	public Transform levelsGrid;
	
	/// <summary>
	/// Instantiated once per visible entry. The level prefab needs ML_LevelItem and UIToggle
	/// components, the tournament prefab needs ML_FolderItem, and FillLevelsGrid also reads a
	/// UIToggle from whichever item it selects.
	/// </summary>
	public Transform tournamentPrefab;
	public Transform levelPrefab;
	
	/// <summary>
	/// ChooseLevel and ChooseTournament switch exactly one of these on to show the detail pane for
	/// a locked entry, a tournament or a level.
	/// </summary>
	public UIToggle locked;
	public UIToggle folder;
	public UIToggle level;

	public GameObject enterFolderButton;

	public UIToggle theEnd;

	public UIToggle buyFullToggle;

	/// <summary>
	/// Optional; when assigned, it must carry an UnlockProgressHelper, which CheckLocks and
	/// CheckLocksAndRefill call.
	/// </summary>
	public GameObject checkLocks;

	public UISlider progressSlider;

	public ProfileInfo info;
	
	public TypewriterEffect tournamentDescription;
	public TypewriterEffect levelDescription;

	public FightTestEditor fte;

	public bool autoChooseLevel;
	
	/// <summary>
	/// Set only in Start for non-developer builds. OnEnable builds the panel only once it is set,
	/// and CheckLocks uses it up to force a single chooseCur selection.
	/// </summary>
	private bool wasStarted = false;
	private bool shouldLoadLevel;

	public bool isActive = false;
	
	public BaseProgressElement curProgElem;
	
	public GameObject buttonPrevious;
	public GameObject buttonPlay;

	public LifeBarHelper enemyRating;
	public LifeBarHelper profileRating;

	public UILabel tournamentDesc;
	public UILabel levelDesc;

	public GameObject bossPanel;
	
	/// <summary>
	/// When true, FillLevelsGrid selects the entry whose id equals chosenLevel.id. ChooseCurrent,
	/// SaveCur and ExitFolder set it; RefreshList and FillLevelsGrid clear it at their end.
	/// </summary>
	public bool _chooseCur = true;
	
	public bool chooseCur {
		get {
			return _chooseCur;
		}
		set {
			_chooseCur = value;
		}
	}

	public bool fromPlay = false;

	/// <summary>
	/// Setting either flag to false makes the next Enable skip that load once; Enable then sets it
	/// back to true.
	/// </summary>
	public bool shouldLoadProfile = true;
	public bool shouldLoadEnemy = true;
	
	/// <summary>
	/// While true, FillLevelsGrid neither switches the item's toggle nor overwrites chosenLevel,
	/// and it may fall back to the first grid child. It is reset at the end of every FillLevelsGrid
	/// run.
	/// </summary>
	public bool manualFill;
	
	/// <summary>
	/// Makes FillLevelsGrid select the entry flagged isLast; it is cleared as soon as such an entry
	/// is found or the fill ends.
	/// </summary>
	public bool chooseLast;
	
	public BaseLevelStructure _chosenLevel;
	public BaseLevelStructure chosenLevel {
		get {
			return _chosenLevel;
		}
		set {
			_chosenLevel = value;
		}
	}
	
	/// <summary>
	/// The tournament that contains chosenLevel. It is null when nothing is chosen or the chosen
	/// entry sits at the root. The cast assumes every parent is a Tournament.
	/// </summary>
	public Tournament chosenParent {
		get {
			return chosenLevel == null ? null : chosenLevel.parent == null ? null : (Tournament)chosenLevel.parent;
		}
	}
	
	/// <summary>
	/// When set, LoadProfile hides the global loading panel right after starting the profile load;
	/// LoadEnemy and EnemyLoad only clear it.
	/// </summary>
	public bool shouldEndLoading;
	/// <summary>
	/// Set by SetTest. When a test fight ends, ReturnFromFight goes back to the list without
	/// advancing to the next level.
	/// </summary>
	public bool isTest = false;

	/// <summary>
	/// ChooseProfile runs here rather than in Start, so selectedProfile already exists when Start
	/// and OnEnable read it.
	/// </summary>
	void Awake() {
		runtime = this;
		ChooseProfile();
	}

	void Start () {
		// Only non-developer builds enable the panel here. In developer builds, OnEnable calls
		// SetPanel on its own.
		if (!MenuControllerEditor.runtime.isDeveloper) {
			wasStarted = true;
			Enable();

			// isFight is static, so if it is still true here, a fight was requested before this
			// instance started. The play toggle is opened and the fight begins at once.
			if (isFight) {
				MenuControllerEditor.runtime.playToggle.value = true;
				StartTestFight();
			}
		}

		// The "new" badges on the inventory and shop are turned on when the profile holds unseen
		// items; nothing here turns them off again.
		if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems != null
		    && GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Count > 0)
		{
			MenuPlayController.runtime.inventoryNew.SetActive(true);
		}
		if (GlobalDataKeeper.runtime.selectedProfile.newShopItems != null
		    && GlobalDataKeeper.runtime.selectedProfile.newShopItems.Count > 0)
		{
			MenuPlayController.runtime.shopNew.SetActive(true);
		}
	}

	/// <summary>
	/// Runs only when no profile exists. It clones the default profile, takes the starting level
	/// from the build config when one is given, and grants each hidden shield, cloth, helmet or
	/// sword item not already owned, matching by itemName. For example, if the default profile owns
	/// "A" and hidden items "A" and "B" exist, only "B" is appended.
	/// </summary>
	void ChooseProfile() {
		if (GlobalDataKeeper.runtime.players.Count == 0) {
			BaseProfile tmp = new BaseProfile(GlobalDataKeeper.runtime.defaultProfile);
			if (GlobalDataKeeper.runtime.buildConfig.firstLevelID != null
				&& GlobalDataKeeper.runtime.buildConfig.firstLevelID != string.Empty) {
				tmp.gameProgress.currentLevel = GlobalDataKeeper.runtime.buildConfig.firstLevelID;
			}

			List<BaseItem> bought = new List<BaseItem>();
			bought.AddRange(tmp.itemsBought);
			for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++) {
				BaseItem item = GlobalDataKeeper.runtime.items[i];
				if ((item.ItemType == ItemType.Shield || item.ItemType == ItemType.Cloth || 
					item.ItemType == ItemType.Helmet || item.ItemType == ItemType.Sword)
					&& item.isHidden) {
					bool add = true;
					for (int j = 0; j < bought.Count; j++) {
						if (bought[j].itemName == item.itemName) {
							add = false;
							break;
						}
					}
					if (add) {
						bought.Add(item);
					}
				}
			}
			// itemsBought is an array, so the list is built separately and then converted back.
			tmp.itemsBought = bought.ToArray();

			tmp.playerName = "ML_Profile";
			// The new profile starts with an empty progress list that CheckGameProgress fills. It
			// is then registered, selected and written out through SaveDB2.
			tmp.levelsProgress = new List<BaseProgressElement>();
			tmp.CheckGameProgress();
			GlobalDataKeeper.runtime.players.Add(tmp);
			GlobalDataKeeper.runtime.selectedProfile = tmp;
			GlobalDataKeeper.runtime.SaveDB2();
			if (!MenuControllerEditor.runtime.isDeveloper) {
				PlayerEditor.runtime.OnEnable();
			}
		}
	}

	/// <summary>
	/// The order matters. LoadProfile runs first, then SetPanel sets the saved level through
	/// ChooseCurrent, and then LoadEnemy reads that saved level to pick the enemy. SetPanel is
	/// skipped while a fight is running.
	/// </summary>
	public void Enable() {
		GlobalDataKeeper.runtime.selectedProfile.AddLog("ML panel entered");
		if (shouldLoadProfile) {
			LoadProfile();
		} else {
			shouldLoadProfile = true;
		}
		autoChooseLevel = true;
		if (!isFight) {
			SetPanel();
		}
		if (shouldLoadEnemy) {
			LoadEnemy();
		} else {
			shouldLoadEnemy = true;
		}
		if (MenuControllerEditor.runtime.isDeveloper) {
			MenuControllerEditor.runtime.EndLoading();
		}
		SetProgressSliderValue();
		// Assignment replaces any earlier handler, so profile progress changes refresh only this
		// panel's info block.
		GlobalDataKeeper.runtime.selectedProfile.onChangeProgress = SetProgressSliderValue;
		// When the profile's levelsListSelectLevel flag is off and the intro video has played, the
		// root toggle is switched on.
		if (!GlobalDataKeeper.runtime.selectedProfile.mpi.levelsListSelectLevel && MenuControllerEditor.wasVideoPlayed) {
			MenuControllerEditor.runtime.rootToggle.value = true;
		}
	}
	
	/// <summary>
	/// On first activation Unity runs OnEnable before Start, so wasStarted is still false then. In
	/// non-developer builds, Start's Enable call builds the panel, and later activations rebuild it
	/// here.
	/// </summary>
	void OnEnable() {
		isActive = true;
		if (wasStarted || (MenuControllerEditor.runtime.isDeveloper && !isFight)) {
			SetPanel();
		}
		// The ending screen is shown once, and the profile flag is cleared so it does not show
		// again.
		if (GlobalDataKeeper.runtime.selectedProfile.theEnd) {
			theEnd.value = true;
			GlobalDataKeeper.runtime.selectedProfile.theEnd = false;
		}
		if (GlobalDataKeeper.runtime.selectedProfile.liteVersionFinished
			&& !GlobalDataKeeper.runtime.selectedProfile.fullVersionBought) {
			buyFullToggle.startsActive = true;
		}
	}
	
	/// <summary>
	/// SaveCur sets closeChoosing, so the next ChooseCurrent keeps the entry the player left on
	/// instead of jumping to the last level.
	/// </summary>
	void OnDisable() {
		isActive = false;
		SaveCur();
	}
	
	/// <summary>
	/// Does nothing while the profile loader is still busy. Both branches start the panel load the
	/// same way; the branches differ only in whether the global loading panel is hidden afterwards.
	/// </summary>
	public void LoadProfile() {
		CharacterLoader loader = MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>();
		if (!loader.isLoading) {
			loader.DeleteCharacter(true);
			loader.profile = GlobalDataKeeper.runtime.selectedProfile;
			loader.StopLoading();
			if (MenuControllerEditor.runtime.isDeveloper || shouldEndLoading) {
				loader.StartLoading_panel(false);
				if (shouldEndLoading) {
					shouldEndLoading = false;
					GlobalDataKeeper.runtime.SetLoading(false, null);
				}
			} else {
				loader.StartLoading_panel(false);
			}
		}
	}
	
	/// <summary>
	/// Either presses play on the selected level or reopens the play and levels toggles.
	/// </summary>
	public void CheckTutorial() {
		if (shouldLoadLevel) {
			LoadLevel();
		} else {
			MenuControllerEditor.runtime.playToggle.value = true;
			MenuControllerEditor.runtime.levelsToggle.value = true;
		}
	}
	
	/// <summary>
	/// UIToggle.current is cleared at the end of every frame. ReparentFighters, CheckLocks and
	/// CheckLocksAndRefill treat null as "not called from a toggle change", so later calls outside
	/// toggle events always act.
	/// </summary>
	void LateUpdate() {
		if (UIToggle.current != null) {
			UIToggle.current = null;
		}
	}

	/// <summary>
	/// The cast requires chosenLevel to be a Level. optionCanBeNone is raised only around the value
	/// change so the grouped levels toggle can be switched off, then lowered again; Back uses the
	/// same pattern.
	/// </summary>
	public void StartTutorial() {
		if (chosenLevel != null) {
			ML_SavedInfoHelper.runtime.level = (Level)chosenLevel;
		}
		AudioControllerWrapper.runtime.shouldChangeMusic = false;
		MenuControllerEditor.runtime.levelsToggle.optionCanBeNone = true;
		MenuControllerEditor.runtime.levelsToggle.value = false;
		MenuControllerEditor.runtime.levelsToggle.optionCanBeNone = false;
		SL_StartButton.SetScene();
		GlobalDataKeeper.runtime.SetLoading(false, null);
	}
	
	public void SetTest() {
		isTest = true;
	}
	
	/// <summary>
	/// Records the saved level as the profile's last level and clears its "new" mark, letting the
	/// parent recompute its own mark. Levels without useBF panel skip the pre-fight panel through
	/// ClickContinue and go straight to the in-fight panel, provided a FightTestEditor exists.
	/// </summary>
	public void StartTestFight() {
		hideInFightObjects.ForEach(a=> a.SetActive(false));
		isFight = true;
		BaseProgressElement progElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);
		GlobalDataKeeper.runtime.selectedProfile.SetLastLevel(progElem.id);
		if (progElem.isNew) {
			progElem.isNew = false;
			if (progElem.parent != null) {
				progElem.parent.CheckNew();
			}
		}
		MenuControllerEditor.runtime.fightToggle.value = true;
		if (!ML_SavedInfoHelper.runtime.level.useBFPanel && FightTestEditor.runtime != null) {
			fightPanel.SetActive(true);
			GameplayController.runtime.gpInterface.bf_panelToggle.value = true;
			FightTestEditor.runtime.ClickContinue();
			GameplayController.runtime.gpInterface.if_panelToggle.value = true;
		} else {
			fightPanel.SetActive(true);
			GameplayController.runtime.gpInterface.bf_panelToggle.value = true;
		}
	}
	
	/// <summary>
	/// Raised by ChangeProgress; subscribers react to profile progress updates.
	/// </summary>
	public delegate void OnProgressChanged();
	public event OnProgressChanged progressHasChanged;
	
	/// <summary>
	/// PvP fights are handed to PvPPanel. A test fight just reopens the list. Otherwise the next
	/// level is computed, and when the saved level changed, its whole parent chain is unlocked, and
	/// the finished level is not marked backToMMAfterWin, the game goes straight to the next
	/// level's scene. In any other case the list is reopened.
	/// </summary>
	public void ReturnFromFight() {
		hideInFightObjects.ForEach(a=>a.SetActive(true));

		if (GameplayController.runtime.isPvP) {
			PvPPanel.runtime.ExitFight(false);
			return;
		}

		if (isTest) {
			isTest = false;
			isFight = false;
			UIToggle.current = null;
			MenuControllerEditor.runtime.levelsToggle.value = true;
			OnEnable();
		} else {
			fromPlay = true;
			isFight = false;
			GlobalDataKeeper.runtime.selectedProfile.FindNextLevel();
			Level curLevel = ML_SavedInfoHelper.runtime.level;
			// The saved level switches to the profile's nextLevel only when the fight was neither
			// lost nor passed and a next level id exists.
			if (!GameplayController.runtime.isCurrentLevelLost && !GameplayController.runtime.isCurrentLevelPassed
				&& GlobalDataKeeper.runtime.selectedProfile.gameProgress.nextLevel != string.Empty) {
				ML_SavedInfoHelper.runtime.level = (Level)GlobalDataKeeper.runtime.levelsDict[GlobalDataKeeper.runtime.selectedProfile.gameProgress.nextLevel];
			}

			chosenLevel = ML_SavedInfoHelper.runtime.level;

			// Walks from the level's progress element up through each parent. For example, for
			// level → tournament → root, one locked link sets the flag to false.
			bool isAllUnlocked = true;
			var tmpProgElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenLevel.id);
			while (tmpProgElem != null) {
				if (!tmpProgElem.unlocked) {
					isAllUnlocked = false;
					break;
				}
				tmpProgElem = tmpProgElem.parent;
			}

			if (curLevel != ML_SavedInfoHelper.runtime.level
			    && isAllUnlocked && !curLevel.backToMMAfterWin) {
				CheckLocks();

				GlobalDataKeeper.runtime.selectedProfile.SetLastLevel(curLevel.id);

				// This local shadows the field of the same name. Fighters are reloaded only when
				// the enemy name differs from the finished level's.
				bool shouldLoadEnemy = false;
				if (ML_SavedInfoHelper.runtime.level.enemyName != curLevel.enemyName) {
					shouldLoadEnemy = true;
					GameplayController.runtime.fighters.profile.DeleteCharacter(true);
					GameplayController.runtime.fighters.enemy.DeleteCharacter(true);
					GameplayController.runtime.fighters.profile.profile = GlobalDataKeeper.runtime.selectedProfile;
					GameplayController.runtime.fighters.enemy.enemy = GlobalDataKeeper.runtime.enemies.FirstOrDefault(a => a.enemyName == ML_SavedInfoHelper.runtime.level.enemyName);
					GameplayController.runtime.fighters.profile.StartLoading_panel(false);
					GameplayController.runtime.fighters.enemy.StartLoading_panel(false);
				}
				// When models are reloading, ReparentFighters, SaveProfileStatistic and SetScene
				// are queued on loadingPanelBeforeHiding in that order, so they run once the
				// loading panel goes away; otherwise they run immediately.
				if (shouldLoadEnemy) {
					GlobalDataKeeper.runtime.loadingPanelBeforeHiding += ReparentFighters;
					GlobalDataKeeper.runtime.loadingPanelBeforeHiding += GlobalDataKeeper.runtime.SaveProfileStatistic;
				} else {
					GlobalDataKeeper.runtime.SaveProfileStatistic();
					ReparentFighters();
				}
				if (shouldLoadEnemy) {
					GlobalDataKeeper.runtime.loadingPanelBeforeHiding += () => SL_StartButton.SetScene();
				} else {
					SL_StartButton.SetScene();
				}
			} else {
				// Clearing UIToggle.current lets ReparentFighters, reached through OnEnable and
				// SetPanel, move the camera as a non-toggle call.
				UIToggle.current = null;
				MenuControllerEditor.runtime.levelsToggle.value = true;
				OnEnable();
			}
		}
	}
	
	/// <summary>
	/// Matches the enemy by trimmed name. If no level is saved, tmpEnem keeps its previous value,
	/// and it falls back to the first enemy when it is still null. A different enemy triggers the
	/// global loading panel with EnemyLoadCoroutine as its callback; the same enemy only moves the
	/// camera.
	/// </summary>
	public void LoadEnemy() {
		chosenLevel = ML_SavedInfoHelper.runtime.level;
		if (ML_SavedInfoHelper.runtime.level != null) {
			tmpEnem = GlobalDataKeeper.runtime.enemies.FirstOrDefault(a => a.enemyName.Trim().Equals(ML_SavedInfoHelper.runtime.level.enemyName.Trim()));
		}
		if (tmpEnem == null) {
			tmpEnem = GlobalDataKeeper.runtime.enemies[0];
		}
		CharacterLoader loader = MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>();
		if (loader.enemy != tmpEnem) {
			GlobalDataKeeper.runtime.SetLoading(true, EnemyLoadCoroutine);
		} else {
			if (shouldEndLoading) {
				shouldEndLoading = false;
			}
			ReparentFighters();
		}
	}

	private bool wasChosen = false;

	/// <summary>
	/// Enemy picked by LoadEnemy; EnemyLoad reads it after the loading panel has started.
	/// </summary>
	BaseEnemy tmpEnem;

	public void EnemyLoadCoroutine() {
		StartCoroutine("EnemyLoad");
	}

	/// <summary>
	/// Waits until both character loaders are idle, then swaps the enemy model if it still differs.
	/// It forces the global loading panel type and queues ReparentFighters and
	/// FightTestEditor.SetEnable for when that panel hides.
	/// </summary>
	IEnumerator EnemyLoad() {
		while (MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>().isLoading 
			|| MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>().isLoading) {

			yield return null;
		}


		CharacterLoader charLoader = MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>();
		if (charLoader.enemy != tmpEnem) {
			charLoader.StopLoading();
			charLoader.DeleteCharacter(true);
			charLoader.enemy = tmpEnem;
			charLoader.shouldUseForceLoadingType = true;
			charLoader.forceLoadingType = LoadingPanelController.LoadingPanelType.Global;
			charLoader.StartLoading_panel(false);
			GlobalDataKeeper.runtime.loadingPanelBeforeHiding += ReparentFighters;
			GlobalDataKeeper.runtime.loadingPanelBeforeHiding += FightTestEditor.runtime.SetEnable;
		}
		if (shouldEndLoading) {
			shouldEndLoading = false;
		}

		var profRating = GlobalDataKeeper.runtime.selectedProfile.GetRating();
		var enemRating = MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>().enemy.GetRating();

		// The stronger side's bar is full and the weaker side shows the ratio. For example,
		// profile 80 and enemy 100 give enemy 1 and profile 0.8. Equal ratings take the else
		// branch, and both bars become 1.
		if (profRating > enemRating) {
			profileRating.Value = 1f;
			enemyRating.Value = (float)enemRating / (float)profRating;
		} else {
			enemyRating.Value = 1f;
			profileRating.Value = (float)profRating / (float)enemRating;
		}

		GlobalDataKeeper.runtime.SetLoading(false, null);
		yield break;
	}
	
	/// <summary>
	/// Acts only outside toggle callbacks or when the firing toggle turned on, so deselecting an
	/// item does not move the camera. It activates the camera point for the chosen level or
	/// tournament.
	/// </summary>
	public void ReparentFighters() {
		if (UIToggle.current == null || UIToggle.current.value) {
			BaseLevelStructure level = chosenLevel;
			if (level != null) {
				CamerasController.runtime.ActivatePoint(level.GetMLPointName());
			}
		}
	}
	
	/// <summary>
	/// ChooseCurrent must run before RefreshList, so the list can mark and re-choose the current
	/// entry.
	/// </summary>
	public void SetPanel() {
		isActive = true;
		if (MenuControllerEditor.runtime.isDeveloper) {
			MenuControllerEditor.runtime.SetSLCamera();
		}
		ChooseCurrent();
		RefreshList();
		wasChosen = true;
		buyFullToggle.value = GlobalDataKeeper.runtime.selectedProfile.liteVersionFinished
			&& !GlobalDataKeeper.runtime.selectedProfile.fullVersionBought;
	}
	
	/// <summary>
	/// Updates the grid in place. It relies on each grid child being named after its entry's id:
	/// children not in the current collection are destroyed, missing ones are created, and badges
	/// are refreshed.
	/// </summary>
	public void RefreshList() {
		
		List<BaseLevelStructure> colPassed = new List<BaseLevelStructure>();
		// With no parent, the root levels are listed; inside a tournament, its children are. The
		// Previous button appears when that tournament has no unlocked levels or its progress
		// allows going back.
		if (chosenParent == null) {
			colPassed = GlobalDataKeeper.runtime.levelsRoot;
			buttonPrevious.SetActive(false);
		} else {
			colPassed = chosenParent.children;
			if (!GlobalDataKeeper.runtime.selectedProfile.TournamentHasUnlockedLevels(chosenParent.id)
				|| ((ProgressTournament)GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenParent.id)).possibleBackToParent ) {
				buttonPrevious.SetActive(true);
			} else {
				buttonPrevious.SetActive(false);
			}
		}
		
		List<GameObject> childrenToDestroy = new List<GameObject>();
		foreach (var trans_t in levelsGrid) {
			var trans = (Transform)trans_t;
			if (colPassed.FirstOrDefault(a => a.id == trans.name) == null) {
				childrenToDestroy.Add(trans.gameObject);
			}
		}
		
		// DestroyImmediate removes children right away, so the FindChild lookups below in the same
		// frame no longer see them.
		childrenToDestroy.ForEach(a=>DestroyImmediate(a));
		
		// idx counts only visible entries, so new items are inserted in display order. For
		// example, with A hidden and B, C shown, B goes to 0 and C to 1.
		int idx = 0;
		for (int i = 0; i < colPassed.Count; i++) {
			BaseProgressElement progElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(colPassed[i].id);
			// Locked entries marked hiddenWhenLocked and passed entries marked hideWhenClean are
			// removed if present, and the grid is re-spaced.
			if ((progElem.hiddenWhenLocked && !progElem.unlocked) || (progElem.hideWhenClean && progElem.passed)) {
				Transform tmp_t = levelsGrid.FindChild(colPassed[i].id);
				if (tmp_t != null) {
					DestroyImmediate(tmp_t.gameObject);
					ListUtility.Reposition(levelsGrid, true, -455f);
				}
			} else {
				
				Transform tmp_t = levelsGrid.FindChild(colPassed[i].id);
				if (tmp_t == null) {
					if (colPassed[i] is Level) {
						tmp_t = Instantiate(levelPrefab);
						ML_LevelItem item = tmp_t.GetComponent<ML_LevelItem>();
						item.levelName.text = colPassed[i].name;
						item.enemyName.text = ((Level)colPassed[i]).enemyName;
						item.level = (Level)colPassed[i];
					} else {
						tmp_t = Instantiate(tournamentPrefab);
						ML_FolderItem item = tmp_t.GetComponent<ML_FolderItem>();
						item.levelName.text = colPassed[i].name;
						item.tournament = (Tournament)colPassed[i];
					}
					tmp_t.name = colPassed[i].id;
					tmp_t.parent = levelsGrid;
					tmp_t.localPosition = Vector3.zero;
					tmp_t.localScale = Vector3.one;
					ListUtility.InsertItem(levelsGrid, tmp_t, idx);
				}
				
				// A folder item is told apart from a level item by its ML_FolderItem component.
				if (tmp_t.GetComponent<ML_FolderItem>() != null) {
					ML_FolderItem item = tmp_t.GetComponent<ML_FolderItem>();
					Tournament tournament = item.tournament;
					item.isNew.SetActive(progElem.isNew);
					item.defeated.SetActive(progElem.passed);
					item.locked.SetActive(!progElem.unlocked);
					item.winButton.SetActive(progElem.unlocked && !progElem.passed);
					item.last.SetActive(progElem.isLast);
					item.next.SetActive(progElem.isNext);
					item.isBonus.SetActive(false);
					((ProgressTournament)progElem).GetProgress();
					item.progressSlider.value = ((ProgressTournament)progElem).progress;
					// A tournament with no children shows no badges and no progress slider.
					if (tournament.children.Count == 0) {
						item.isNew.SetActive(false);
						item.defeated.SetActive(false);
						item.locked.SetActive(false);
						item.winButton.SetActive(false);
						item.last.SetActive(false);
						item.next.SetActive(false);
						item.isBonus.SetActive(false);
						item.progressSlider.gameObject.SetActive(false);
					}
				} else {
					ML_LevelItem item = tmp_t.GetComponent<ML_LevelItem>();
					Level level = item.level;
					item.isNew.SetActive(progElem.isNew);
					item.defeated.SetActive(progElem.passed);
					item.locked.SetActive(!progElem.unlocked);
					item.winButton.SetActive(progElem.unlocked && !progElem.passed);
					item.last.SetActive(progElem.isLast);
					item.next.SetActive(progElem.isNext);
					item.isBonus.SetActive(level.isBonuslevel);
					if (chosenLevel == level) {
						tmp_t.GetComponent<UIToggle>().value = true;
					}
				}
				
				idx++;
			}
		}
		
		// Choosing the entry again updates the detail pane, the camera and the enemy to match the
		// refreshed list.
		if (chosenLevel != null) {
			if (chosenLevel is Level) {
				ChooseLevel((Level)chosenLevel);
			} else {
				ChooseTournament((Tournament)chosenLevel);
			}
		}
		
		chooseCur = false;
		chooseLast = false;
	}
	
	/// <summary>
	/// Rebuilds the grid from scratch and selects one item. It prefers an explicit rule (second
	/// win, next after a passed choice, last, or current); otherwise it falls back to the first new
	/// level, the last playable level, the first new tournament, the last playable tournament, and,
	/// with manualFill, the first child.
	/// </summary>
	public void FillLevelsGrid() {
		ShopEditor.runtime.profileInfo.Enable();
		List<BaseLevelStructure> colPassed = new List<BaseLevelStructure>();
		if (chosenParent == null) {
			colPassed = GlobalDataKeeper.runtime.levelsRoot;
			buttonPrevious.SetActive(false);
		} else {
			colPassed = chosenParent.children;
			if (!GlobalDataKeeper.runtime.selectedProfile.TournamentHasUnlockedLevels(chosenParent.id)
				|| ((ProgressTournament)GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenParent.id)).possibleBackToParent ) {
				buttonPrevious.SetActive(true);
			} else {
				buttonPrevious.SetActive(false);
			}
		}
		
		// Children are destroyed from the last index down, so the remaining indices stay valid.
		int temp = levelsGrid.childCount;
		for (int i = temp-1; i >= 0; i--) {
			Transform child = levelsGrid.GetChild(i);
			DestroyImmediate(child.gameObject);
		}
		Transform firstChild = null;
		Transform newChild = null;
		
		Transform newItemMarked = null;
		Transform unlockedItem = null;
		Transform backItem = null;
		
		for (int i = 0; i < colPassed.Count; i++) {
			BaseProgressElement progElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(colPassed[i].id);
			if ((progElem.hiddenWhenLocked && !progElem.unlocked) || (progElem.hideWhenClean && progElem.passed)) {
				continue;
			}
			Transform child = null;
			ProgressLevel prog = null;
			ProgressTournament progTourn = null;
			if (colPassed[i] is Tournament) {
				child = Instantiate(tournamentPrefab);
				ML_FolderItem item = child.GetComponent<ML_FolderItem>();
				item.levelName.text = colPassed[i].name;
				item.tournament = (Tournament)colPassed[i];
				progTourn = (ProgressTournament)GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(colPassed[i].id);

				item.isNew.SetActive(progTourn.isNew);
				item.defeated.SetActive(progTourn.passed);
				item.locked.SetActive(!progTourn.unlocked);
				item.winButton.SetActive(progTourn.unlocked && !progTourn.passed);
				item.last.SetActive(progTourn.isLast);
				item.next.SetActive(progTourn.isNext);
				item.isBonus.SetActive(false);

				child.name = progTourn.id;

				progTourn.GetProgress();
				item.progressSlider.value = progTourn.progress;

				if (progTourn.children.Count == 0) {
					item.isNew.SetActive(false);
					item.defeated.SetActive(false);
					item.locked.SetActive(false);
					item.winButton.SetActive(false);
					item.last.SetActive(false);
					item.next.SetActive(false);
					item.isBonus.SetActive(false);
					item.progressSlider.gameObject.SetActive(false);
				}
				
				if (progTourn.isNew && newItemMarked == null) {
					newItemMarked = child;
				}
				if (progTourn.unlocked
					&& !progTourn.passed && progTourn.GetFirstUnlockedLevelInChildren(GlobalDataKeeper.runtime.selectedProfile) != string.Empty) {
					backItem = child;
				}
			} else {
				child = Instantiate(levelPrefab);
				ML_LevelItem item = child.GetComponent<ML_LevelItem>();
				item.levelName.text = colPassed[i].name;
				item.enemyName.text = ((Level)colPassed[i]).enemyName;
				item.level = (Level)colPassed[i];
				prog = (ProgressLevel)GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(colPassed[i].id);

				item.isNew.SetActive(prog.isNew);
				item.defeated.SetActive(prog.passed);
				item.locked.SetActive(!prog.unlocked);
				item.winButton.SetActive(prog.unlocked && !prog.passed);
				item.last.SetActive(prog.isLast);
				item.next.SetActive(prog.isNext);
				item.isBonus.SetActive(item.level.isBonuslevel);

				child.name = prog.id;

				// Each shown level is also registered with the training controller.
				UITrainingController.runtime.AddLevelsElement(item.level, prog);

				// newChild keeps the first new level, while unlockedItem is overwritten on each
				// match and so ends up as the last playable level in the list.
				if (prog.isNew && newChild == null) {
					newChild = child;
				}
				if (prog.unlocked && !prog.passed) {
					unlockedItem = child;
				}
			}
			child.parent = levelsGrid;
			child.localPosition = Vector3.zero;
			child.localScale = Vector3.one;
			
			// Only the first matching entry becomes firstChild. A pending secondWin selects the
			// profile's lastLevel and clears the flag; it takes priority over all other rules.
			if (firstChild == null) {
				if (GlobalDataKeeper.runtime.secondWin) {
					if (GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel == colPassed[i].id) {
						GlobalDataKeeper.runtime.secondWin = false;
						firstChild = child;
					}
				} else if (!chooseLast && !chooseCur && chosenLevel != null
					&& GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenLevel.id) != null
					&& GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenLevel.id).passed) {
					
					if ((progTourn != null && progTourn.isNext) || (prog != null && prog.isNext)) {
						firstChild = child;
					}

				} else if (chooseLast) {
					if ((progTourn != null && progTourn.isLast) || (prog != null && prog.isLast)) {
						firstChild = child;
						chooseLast = false;
					}

				} else if (chooseCur && chosenLevel != null && colPassed[i].id == chosenLevel.id) {
					firstChild = child;
					chooseCur = false;
				}
			}
			child.name = colPassed[i].id;
		}
		
		chooseCur = false;
		chooseLast = false;
		
		if (firstChild == null) {
			firstChild = newChild;
		}
		if (firstChild == null) {
			firstChild = unlockedItem;
		}
		if (firstChild == null) {
			firstChild = newItemMarked;
		}
		if (firstChild == null) {
			firstChild = backItem;
		}
		if (firstChild == null && levelsGrid.childCount > 0 && manualFill) {
			firstChild = levelsGrid.GetChild(0);
		}
		ListUtility.Reposition(levelsGrid, true, -445f);
		if (firstChild != null) {
			if (!manualFill) {
				firstChild.GetComponent<UIToggle>().value = true;
			}
			ListUtility.ScrollToItem(firstChild);
		} else {
			if (chosenLevel.parent != null) {
				chosenLevel = chosenLevel.parent;
				FillLevelsGrid();
				return;
			} else {
				if (levelsGrid.childCount > 0) {
					firstChild = levelsGrid.GetChild(0);
					if (!manualFill) {
						firstChild.GetComponent<UIToggle>().value = true;
					}
					ListUtility.ScrollToItem(firstChild);
				}
			}
		}
		
		// For a level item, chosenLevel follows the selection unless manualFill is set.
		if (firstChild.GetComponent<ML_FolderItem>() == null) {
			if (!manualFill) {
				chosenLevel = firstChild.GetComponent<ML_LevelItem>().level;
			}
			ListUtility.ScrollToItem(firstChild);
		}
		
		manualFill = false;
	}
	
	/// <summary>
	/// Set by CheckLocks and CheckLocksAndRefill; while false, CheckNext does nothing.
	/// </summary>
	bool shouldFindNext = true;
	
	/// <summary>
	/// Makes the chosen entry the profile's current level, recomputes the next level, and refreshes
	/// the "next" badge on every grid item.
	/// </summary>
	public void CheckNext() {
		if (!shouldFindNext) {
			return;
		}
		if (chosenLevel != null) {
			GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel = chosenLevel.id;
			GlobalDataKeeper.runtime.selectedProfile.FindNextLevel();
			for (int i = 0; i < levelsGrid.childCount; i++) {
				Transform child = levelsGrid.GetChild(i);
				if (child.GetComponent<ML_LevelItem>() != null) {
					ML_LevelItem levItem = child.GetComponent<ML_LevelItem>();
					levItem.next.SetActive(GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(levItem.level.id).isNext);
				} else {
					ML_FolderItem folItem = child.GetComponent<ML_FolderItem>();
					folItem.next.SetActive(GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(folItem.tournament.id).isNext);
				}
			}
		}
	}
	
	/// <summary>
	/// Choosing the tournament's first child makes chosenParent the tournament itself, so
	/// FillLevelsGrid lists its children. manualFill keeps that fill from auto-selecting an item.
	/// </summary>
	public void EnterFolder() {
		if (chosenLevel is Tournament) {
			Tournament tmp = (Tournament)chosenLevel;
			if (tmp.children.Count > 0) {
				chosenLevel = tmp.children[0];
				manualFill = true;
				FillLevelsGrid();
			} else {
				Debug.Log("Clean folder");
			}
		} else {
			Debug.Log("NOT A FOLDER");
		}
	}
	
	public void FolderEnter(Tournament tourn) {
		chosenLevel = tourn;
		EnterFolder();
	}
	
	/// <summary>
	/// chosenLevel becomes the tournament being left, and chooseCur highlights it in its parent's
	/// list. Nothing happens at the root.
	/// </summary>
	public void ExitFolder() {
		if (chosenLevel.parent != null) {
			chosenLevel = chosenParent;
			chooseCur = true;
			manualFill = true;
			FillLevelsGrid();
		}
	}
	
	/// <summary>
	/// Shows the unlocked or locked pane and hides the enter button for empty tournaments. The
	/// typewriter is finished before the text changes and then restarted.
	/// </summary>
	public void ChooseTournament(Tournament tourn) {
		curProgElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(tourn.id);
		if (curProgElem.unlocked) {
			folder.value = true;
		} else {
			locked.value = true;
		}
		if (tourn.children.Count == 0) {
			enterFolderButton.SetActive(false);
		} else {
			enterFolderButton.SetActive(true);
		}
		chosenLevel = tourn;

		tournamentDescription.Finish();
		tournamentDescription.GetComponent<UILabel>().text = chosenLevel.description;
		tournamentDescription.ResetToBeginning();
		
		ReparentFighters();
	}
	
	/// <summary>
	/// Clicking a locked tournament clears its "new" mark; a tournament with autorunOnSelect is
	/// entered immediately.
	/// </summary>
	public void ClickTournament(ML_FolderItem item) {
		ProgressTournament progTourn = (ProgressTournament)GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(item.tournament.id);
		if (progTourn.isNew && !progTourn.unlocked) {
			progTourn.isNew = false;
			item.isNew.SetActive(false);
		}
		if (GlobalDataKeeper.runtime.levelsDict[progTourn.id].autorunOnSelect) {
			FolderEnter((Tournament)GlobalDataKeeper.runtime.levelsDict[progTourn.id]);
		}
	}
	
	/// <summary>
	/// Ignored during a fight. In survival mode the lock check and the currentLevel update are
	/// skipped. The level's damage and recovery multipliers are copied to GameplayController, and
	/// LoadEnemy may then start a global load.
	/// </summary>
	public void ChooseLevel(Level lev) {
		if (isFight) {
			return;
		}
		if (!GameplayController.runtime.IsSurvivalMode) {
			curProgElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(lev.id);
			if (curProgElem.unlocked) {
				level.value = true;
			} else {
				locked.value = true;
			}
		}
		bossPanel.SetActive(lev.isBoss);
		ML_SavedInfoHelper.runtime.level = lev;
		if (!GameplayController.runtime.IsSurvivalMode) {
			GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel = lev.id;
		}
		chosenLevel = lev;

		GameplayController.runtime.koef_curLevel = ML_SavedInfoHelper.runtime.level.damKoef;
		GameplayController.runtime.recoverLifeMultiplyer = ML_SavedInfoHelper.runtime.level.recoverLifeMultiplyer;
		GameplayController.runtime.recoverPriceMultiplyer = ML_SavedInfoHelper.runtime.level.recoverPriceMultiplyer;
		GameplayController.runtime.recoverTimeMultiplyer = ML_SavedInfoHelper.runtime.level.recoverTimeMultiplyer;
		
		levelDescription.Finish();
		levelDescription.GetComponent<UILabel>().text = chosenLevel.description;
		levelDescription.ResetToBeginning();
		
		ReparentFighters();
		LoadEnemy();
		
		if (FightTestTuning.runtime != null) {
			FightTestTuning.runtime.levelName.text = lev.name;
		}
	}

	/// <summary>
	/// Triggers the play button's OnClick through SendMessage; without a receiver there is no
	/// error.
	/// </summary>
	public void LoadLevel() {
		Debug.Log("LOAD LEVEL");
		buttonPlay.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// A locked level loses its "new" mark once clicked.
	/// </summary>
	public void ClickLevel(ML_LevelItem item) {
		ProgressLevel prog = (ProgressLevel)GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(item.level.id);
		if (prog.isNew && !prog.unlocked) {
			prog.isNew = false;
			item.isNew.SetActive(false);
		}
	}
	
	/// <summary>
	/// After SaveCur, one call is skipped so the current choice survives. An empty lastLevel is
	/// temporarily filled with currentLevel for the lookup and then emptied again. For example,
	/// with lastLevel "" and currentLevel "x", "x" is used and lastLevel ends as "". Unknown ids
	/// fall back to the first Level in levelsDict.
	/// </summary>
	private void ChooseCurrent() {
		if (closeChoosing) {
			closeChoosing = false;
			return;
		}
		bool shouldRestoreLastLevel = false;
		if (GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel == string.Empty) {
			shouldRestoreLastLevel = true;
			GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel = GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel;
		}
		if (GlobalDataKeeper.runtime.levelsDict.ContainsKey(GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel)) {
			ML_SavedInfoHelper.runtime.level = (Level)GlobalDataKeeper.runtime.levelsDict[GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel];
		} else {
			ML_SavedInfoHelper.runtime.level = (Level)GlobalDataKeeper.runtime.levelsDict.Values.FirstOrDefault(a=>a is Level);
		}
		if (shouldRestoreLastLevel) {
			GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel = string.Empty;
		}
		prev = chosenLevel;
		chosenLevel = ML_SavedInfoHelper.runtime.level;
		chooseCur = true;
	}
	
	/// <summary>
	/// CheckLocks compares prev.parent with chosenParent to choose between refreshing and
	/// rebuilding, then clears it.
	/// </summary>
	public BaseLevelStructure prev;
	public bool closeChoosing;
	
	/// <summary>
	/// chosenParent is captured before chosenLevel changes. If the target sits in the list already
	/// shown, RefreshList is enough; otherwise FillLevelsGrid rebuilds the grid for the target's
	/// folder.
	/// </summary>
	public void GoToLast() {
		if (!GlobalDataKeeper.runtime.levelsDict.ContainsKey(GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel)) {
			return;
		}
		Tournament curTournament = chosenParent;
		chosenLevel = GlobalDataKeeper.runtime.levelsDict[GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel];
		if ((curTournament != null && curTournament.children.Contains(runtime.chosenLevel))
		    || (curTournament == null && GlobalDataKeeper.runtime.levelsRoot.Contains(runtime.chosenLevel))) {
			RefreshList();
		} else {
			runtime.manualFill = false;
			FillLevelsGrid();
		}
	}
	
	/// <summary>
	/// When no current level is set, lastLevel seeds it before the next level is searched.
	/// </summary>
	public void GoToNext() {
		if (GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel == null
			|| GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel == string.Empty) {
			GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel = GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel;
		}
		GlobalDataKeeper.runtime.selectedProfile.FindNextLevel();
		if (!GlobalDataKeeper.runtime.levelsDict.ContainsKey(GlobalDataKeeper.runtime.selectedProfile.gameProgress.nextLevel)) {
			return;
		}
		Tournament curTournament = chosenParent;
		chosenLevel = GlobalDataKeeper.runtime.levelsDict[GlobalDataKeeper.runtime.selectedProfile.gameProgress.nextLevel];
		if ((curTournament != null && curTournament.children.Contains(runtime.chosenLevel))
		    || (curTournament == null && GlobalDataKeeper.runtime.levelsRoot.Contains(runtime.chosenLevel))) {
			RefreshList();
		} else {
			runtime.manualFill = false;
			FillLevelsGrid();
		}
	}
	
	/// <summary>
	/// After FindPrevLevel, the target id is read from gameProgress.nextLevel, the same field
	/// GoToNext uses.
	/// </summary>
	public void GoToPrev() {
		if (GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel == null
			|| GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel == string.Empty) {
			GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel = GlobalDataKeeper.runtime.selectedProfile.gameProgress.lastLevel;
		}
		GlobalDataKeeper.runtime.selectedProfile.FindPrevLevel();
		if (!GlobalDataKeeper.runtime.levelsDict.ContainsKey(GlobalDataKeeper.runtime.selectedProfile.gameProgress.nextLevel)) {
			return;
		}
		Tournament curTournament = chosenParent;
		chosenLevel = GlobalDataKeeper.runtime.levelsDict[GlobalDataKeeper.runtime.selectedProfile.gameProgress.nextLevel];
		if ((curTournament != null && curTournament.children.Contains(runtime.chosenLevel))
		    || (curTournament == null && GlobalDataKeeper.runtime.levelsRoot.Contains(runtime.chosenLevel))) {
			RefreshList();
		} else {
			runtime.manualFill = false;
			FillLevelsGrid();
		}
	}
	
	/// <summary>
	/// Closes the levels toggle, keeps the current choice for the next opening, and moves the
	/// camera to the root point.
	/// </summary>
	public void Back() {
		MenuControllerEditor.runtime.levelsToggle.optionCanBeNone = true;
		MenuControllerEditor.runtime.levelsToggle.value = false;
		MenuControllerEditor.runtime.levelsToggle.optionCanBeNone = false;
		
		isActive = false;
		SaveCur();
		CamerasController.runtime.ActivatePoint(GlobalDataKeeper.runtime.buildConfig.rootPointName);
	}
	
	public void SaveCur() {
		closeChoosing = true;
		chooseCur = true;
	}
	
	/// <summary>
	/// Both the event and the panel rebuild depend on there being at least one subscriber. The
	/// rebuild happens only after a tournament win, and that flag is cleared afterwards.
	/// </summary>
	public void ChangeProgress(bool shouldChangePanel = true) {
		if (progressHasChanged != null) {
			progressHasChanged();
			if (GlobalDataKeeper.runtime.wasTournamentWon) {
				if (shouldChangePanel) {
					SetPanel();
				}
				GlobalDataKeeper.runtime.wasTournamentWon = false;
			}
		}
	}
	
	public void SetProgressSliderValue() {
		if (GlobalDataKeeper.runtime.selectedProfile == null) {
			return;
		}
		info.UpdateValues();
	}
	
	/// <summary>
	/// Returns early when a toggle fires this while switching off. Otherwise it runs the lock check
	/// and the interface refresh, then refreshes in place when the previous choice shares the
	/// current parent, or rebuilds the grid.
	/// </summary>
	public void CheckLocks() {
		if (UIToggle.current != null && !UIToggle.current.value) {
			return;
		}
		if (UIToggle.current != null && !UIToggle.current.value) {
			shouldFindNext = false;
		}else {
			shouldFindNext = true;
		}
		if (checkLocks != null) {
			checkLocks.GetComponent<UnlockProgressHelper>().CheckLockedStuff();
		}
		MenuPlayController.runtime.CheckInterface();
		if (wasStarted) {
			chooseCur = true;
			wasStarted = false;
		}
		if (chosenLevel != null && chosenLevel.name != string.Empty) {
			if (prev != null && prev.parent == chosenParent) {
				RefreshList();
			} else {
				manualFill = false;
				FillLevelsGrid();
			}
			prev = null;
		}
	}
	
	/// <summary>
	/// Unlike CheckLocks, it does not return early on a toggle turning off; in that case it only
	/// disables CheckNext. It always rebuilds the grid with the current entry selected.
	/// </summary>
	public void CheckLocksAndRefill() {
		if (UIToggle.current != null && !UIToggle.current.value) {
			shouldFindNext = false;
		}else {
			shouldFindNext = true;
		}
		if (checkLocks != null) {
			checkLocks.GetComponent<UnlockProgressHelper>().CheckLockedStuff();
		}
		MenuPlayController.runtime.CheckInterface();
		if (wasStarted) {
			chooseCur = true;
			wasStarted = false;
		}
		
		if (chosenLevel != null && chosenLevel.name != string.Empty) {
			manualFill = false;
			chooseCur = true;
			FillLevelsGrid();
		}
	}

	/// <summary>
	/// Hidden by StartTestFight and shown again by ReturnFromFight.
	/// </summary>
	public List<GameObject> hideInFightObjects = new List<GameObject>();
}
