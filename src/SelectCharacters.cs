/*
 * Runs a fight-test selection screen. It picks a starting profile and enemy, building default ones
 * when the global lists are empty, fills scrollable NGUI toggle lists of enemies, profiles and
 * levels, and reloads both CharacterLoader objects when an entry is switched on. A choice flows
 * from a toggle handler (OnEnemyChosen, OnProfileChosen, OnLevelChosen) into
 * GlobalDataKeeper.SetLoading with a callback (ChooseEnemy, ChooseProfile) that rebuilds both
 * characters and pushes the choice to GameplayController fighters and FightTestTuning when they
 * exist. The lists are filled only in developer mode, through Enable, FillLists and StartFill;
 * FillEnemies starts FillLevels when it ends, and Update turns loading off once all three filling
 * flags drop. Enemy and profile items are named by their index into GlobalDataKeeper's lists, so
 * those lists must keep their order and size between filling and choosing.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SelectCharacters : MonoBehaviour 
{
	/// <summary>
	/// Static handle to the instance that most recently ran Awake.
	/// </summary>
	public static SelectCharacters runtime;

	/// <summary>
	/// Each grid is emptied and refilled with clones of the matching prefab; a grid's parent must
	/// carry the UIScrollView that every clone's UIDragScrollView is bound to.
	/// </summary>
	public Transform enemyGrid, profileGrid, levelsGrid;
	public Transform enemyPrefab, profilePrefab, levelPrefab;
	/// <summary>
	/// The loaders hold the working enemy and profile that are rendered and handed to ft and the
	/// fighters; Awake replaces them with the menu's play loaders when a MenuControllerEditor
	/// exists.
	/// </summary>
	public CharacterLoader enemy;
	public CharacterLoader profile;

	/// <summary>
	/// Parallel label arrays written together in UpdateProfileInfo; each must be at least as long
	/// as medals, or profileName in the zeroing branch.
	/// </summary>
	public UILabel[] profileName;
	public UILabel[] medals;
	public UILabel[] silver;
	public UILabel[] gold;
	public UILabel[] real;
	public UILabel[] life;
	public UILabel[] energy;

	public FightTestEditor ft;

	/// <summary>
	/// Each flag is raised while its fill coroutine runs; Update waits for all three to drop, but
	/// only reacts when wasFilling was set by FillLists.
	/// </summary>
	bool isEnemiesFilling;
	bool isProfilesFilling;
	bool isLevelsFilling;
	bool wasFilling;

	/// <summary>
	/// Copies built from the chosen list entries and handed to the loaders by ChooseEnemy and
	/// ChooseProfile, so the loaders get new objects, not the list entries.
	/// </summary>
	BaseEnemy enemyChosenCopy;
	BaseProfile profileChosenCopy;

	BaseEnemy enemyChosen;
	BaseProfile profileChosen;
	Level levelChosen;

	bool menuLoadEnded;
	/// <summary>
	/// Set by StartFill and consumed by the first OnEnemyChosen afterwards, which turns loading off
	/// right after requesting it; FillEnemies clears it when no enemy is chosen.
	/// </summary>
	bool setFalse;
	/// <summary>
	/// Raised by FillProfiles on the entry matching the already loaded profile, so OnProfileChosen
	/// skips reloading it; cleared on every OnProfileChosen call.
	/// </summary>
	bool isProfileChosen;

	void Awake()
	{
		runtime = this;
		if (MenuControllerEditor.runtime != null)
		{
			enemy = MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>();
			profile = MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>();
		}
	}

	void OnEnable()
	{
		// Map-levels mode skips all setup here, including Enable.
		if (MenuControllerEditor.runtime != null && MenuControllerEditor.runtime.isML)
			return;
		// Without a level controller, the starting profile and enemy are picked from scratch;
		// otherwise the loaders already hold characters and are only wired to ft.
		if (LevelControllerNew.runtime == null && !(MenuControllerEditor.runtime != null && MenuControllerEditor.runtime.isML))
			ChooseFirst();
		else
		{
			ft.player = profile;

			ft.enemy = enemy;

			UpdateProfileInfo();
			if(MenuControllerEditor.runtime == null || !MenuControllerEditor.runtime.isML)
				GlobalDataKeeper.runtime.loadingPanelHided += ft.SetEnable;
		}
		// Enable returns early unless developer mode is on and there is no level controller.
		Enable();
	}

	void OnDisable()
	{
		// Reset so Update repeats its one-time EndLoading check after the next enable.
		menuLoadEnded = false;
	}

	public void SetFight()
	{
		// Switches the gameplay UI toggles to the fight view and hides loading; ft must carry a
		// GamePlayUI.
		GamePlayUI gamePlayUI = ft.GetComponent<GamePlayUI>();
		gamePlayUI.ft_fight.value = true;
		gamePlayUI.bf_panelToggle.value = true;

		GlobalDataKeeper.runtime.SetLoading(false);
	}

	void Update()
	{
		// Runs once per enable, on the first frame a MenuControllerEditor exists.
		if (!menuLoadEnded && MenuControllerEditor.runtime != null)
		{
			menuLoadEnded = true;

			if (MenuControllerEditor.runtime.isDeveloper)
				MenuControllerEditor.runtime.EndLoading();
		}

		// FillEnemies drops its flag and starts FillLevels in the same frame, and FillLevels
		// raises its own flag before its first yield. This check therefore never sees a gap
		// between the two.
		if(wasFilling && !isEnemiesFilling && !isProfilesFilling && !isLevelsFilling)
		{
			wasFilling = false;
			GlobalDataKeeper.runtime.SetLoading(false);
		}
	}


	/// <summary>
	/// Picks the starting profile and enemy, preferring the names stored in gpInfo. It falls back
	/// to the first list entry, or to a built default when a list is empty. It then wires both
	/// loaders to ft and enables it.
	/// </summary>
	public void ChooseFirst()
	{
		if (GlobalDataKeeper.runtime.players != null && GlobalDataKeeper.runtime.players.Count > 0)
		{
			// FirstOrDefault returns null when no player carries gpInfo's profile name; the first
			// player is then used.
			BaseProfile matchingProf = GlobalDataKeeper.runtime.players.FirstOrDefault(a=>a.playerName == GlobalDataKeeper.runtime.gpInfo.profileName);

			profile.DeleteCharacter(true);

			if (matchingProf == null)
				profileChosen = GlobalDataKeeper.runtime.players[0];
			else
				profileChosen = matchingProf;

			// The loader gets a new BaseProfile built from the entry, and SelectPlayer edits that
			// loader-side object.
			profile.profile = new BaseProfile(profileChosen);

			SelectPlayer();
		}
		else if (GlobalDataKeeper.runtime.defaultProfile != null)
		{
			GlobalDataKeeper.runtime.players = new List<BaseProfile>();

			BaseProfile defProf = new BaseProfile(GlobalDataKeeper.runtime.defaultProfile);
			List<BaseItem> itemsBought = new List<BaseItem>();
			itemsBought.AddRange(defProf.itemsBought);
			// Hidden sword, cloth, helmet and shield items are appended unless an owned item has
			// the same name. For example, owned [A] with hidden [A, B] yields [A, B].
			for(int i = 0; i < GlobalDataKeeper.runtime.items.Count; i ++)
			{
				BaseItem item = GlobalDataKeeper.runtime.items[i];
				bool addItem = true;
				if(item.ItemType == ItemType.Sword || item.ItemType == ItemType.Cloth || item.ItemType == ItemType.Helmet || item.ItemType == ItemType.Shield)
				{
					if(item.isHidden)
					{
						for(int j = 0; j < itemsBought.Count; j ++)
						{
							if(itemsBought[j].itemName == item.itemName)
							{
								addItem = false;

								break;
							}
						}

						if(addItem == true)
						{
							itemsBought.Add(item);
						}
					}
				}
			}

			// The four item arrays are parallel and are rebuilt from the same list, so their
			// indices line up.
			defProf.itemsBought = itemsBought.ToArray();
			defProf.itemsBoughtNames = itemsBought.Select(a => a.itemName).ToArray();
			defProf.itemsBoughtTypes = itemsBought.Select(a => a.type).ToArray();
			defProf.itemsBoughtMults = itemsBought.Select(a => a.itemMultiplyer).ToArray();

			defProf.playerName = "FT_Profile";
			// Progress is emptied before CheckGameProgress runs on the new profile.
			defProf.levelsProgress = new List<BaseProgressElement>();
			defProf.CheckGameProgress();

			GlobalDataKeeper.runtime.players.Add(defProf);
			GlobalDataKeeper.runtime.selectedProfile = defProf;

			profileChosen = defProf;
			profile.profile = new BaseProfile(profileChosen);

			// Fighter and tuning refreshes are deferred until loadingPanelHided fires.
			if(GameplayController.runtime != null && GameplayController.runtime.fighters != null)
			{
				GlobalDataKeeper.runtime.loadingPanelHided += GameplayController.runtime.fighters.profileFighter.Init;

				if(FightTestTuning.runtime != null)
				{
					GlobalDataKeeper.runtime.loadingPanelHided += FightTestTuning.runtime.UpdateProfileInfo;
				}
			}
		}
		else
		{
			Debug.Log("No valid default profile");
		}

		if (GlobalDataKeeper.runtime.enemies != null && GlobalDataKeeper.runtime.enemies.Count > 0)
		{
			// Prefers the enemy named in gpInfo and falls back to the first enemy.
			BaseEnemy matchingEnemy = GlobalDataKeeper.runtime.enemies.FirstOrDefault(a => a.enemyName == GlobalDataKeeper.runtime.gpInfo.enemyName);

			enemy.DeleteCharacter(true);

			if (matchingEnemy != null)
				enemyChosen = matchingEnemy;
			else
				enemyChosen = GlobalDataKeeper.runtime.enemies[0];
			
			enemy.enemy = new BaseEnemy(enemyChosen);
		}
		else
		{
			GlobalDataKeeper.runtime.enemies = new List<BaseEnemy>();

			BaseEnemy defEnemy = new BaseEnemy();

			defEnemy.enemyName = "FT_Enemy";

			defEnemy.isTwoHanded = false;
			defEnemy.isCloakOn = false;
			defEnemy.isChainOn = false;

			List<string> names = new List<string>();
			List<int> frequencies = new List<int>();
			List<bool> have = new List<bool>();

			for (int i = 0; i < GlobalDataKeeper.runtime.animSet.Count; i++)
			{
				AnimationSet anim = GlobalDataKeeper.runtime.animSet[i];

				// Because isTwoHanded was just set to false, only OneHanded sets pass, and of
				// those only Taunt and Win. Each gets frequency 0 and have false, so the three
				// arrays stay the same length.
				if ((anim.modeTag == AnimationSet.ModeTag.OneHanded && !defEnemy.isTwoHanded) || (anim.modeTag == AnimationSet.ModeTag.TwoHanded && defEnemy.isTwoHanded))
				{
					if (anim.animType == AnimationSet.AnimType.Taunt || anim.animType == AnimationSet.AnimType.Win)
					{
						names.Add(anim.setName);
						int buff = 0;
						frequencies.Add(buff);
						bool buff2 = false;
						have.Add(buff2);
					}
				}
			}

			defEnemy.animSet = names.ToArray();
			defEnemy.setFrequency = frequencies.ToArray();
			defEnemy.setHave = have.ToArray();

			// Each part is a random element of its category. Random.Range with int arguments
			// excludes the upper bound, so the index stays inside the list; each category needs at
			// least one element.
			defEnemy.head = CharacterGenerator.sortedElements["character"]["head"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["head"].Count)];
			defEnemy.body = CharacterGenerator.sortedElements["character"]["body"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["body"].Count)];
			defEnemy.boots = CharacterGenerator.sortedElements["character"]["boot"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["boot"].Count)];
			defEnemy.helmet = CharacterGenerator.sortedElements["character"]["helmet"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["helmet"].Count)];
			defEnemy.shield = CharacterGenerator.sortedElements["character"]["shield"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["shield"].Count)];
			defEnemy.gloves = CharacterGenerator.sortedElements["character"]["glove"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["glove"].Count)];
			defEnemy.chain = CharacterGenerator.sortedElements["character"]["necklace"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["necklace"].Count)];
			defEnemy.cloak = CharacterGenerator.sortedElements["character"]["cloak"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["cloak"].Count)];
			defEnemy.sword = CharacterGenerator.sortedElements["character"]["sword"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["sword"].Count)];

			GlobalDataKeeper.runtime.enemies.Add(defEnemy);

			enemyChosen = defEnemy;
			enemy.enemy = new BaseEnemy(enemyChosen);
		}
		// SetEnemy and SetProfile copy the loaders' data into FightTestTuning when
		// loadingPanelHided fires.
		GlobalDataKeeper.runtime.loadingPanelHided += SetEnemy;
		GlobalDataKeeper.runtime.loadingPanelHided += SetProfile;

		ft.player = profile;

		ft.enemy = enemy;

		UpdateProfileInfo();
        ft.SetEnable();
	}

	public void SetEnemy()
	{
		if(FightTestTuning.runtime != null)
		{
			FightTestTuning.runtime.enemy = enemy.enemy;
		}
	}
	public void SetProfile()
	{
		if(FightTestTuning.runtime != null)
		{
			FightTestTuning.runtime.profile = profile.profile;
		}
	}

	/// <summary>
	/// Rebuilds the loader profile's owned items from the global catalogue, then appends hidden
	/// equipment the same way as the default-profile branch of ChooseFirst.
	/// </summary>
	void SelectPlayer()
	{
		List<BaseItem> items = new List<BaseItem>();
		List<string> names = new List<string>();

		// Names with no catalogue match are dropped; names [A, Z] with only A known leave
		// itemsBought [A]. Types and multipliers stay stale until the end of the method.
		for (int i = 0; i < profile.profile.itemsBoughtNames.Length; ++i)
		{
			BaseItem matchingItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.itemName == profile.profile.itemsBoughtNames[i]);

			if (matchingItem != null)
			{
				items.Add(matchingItem);
				names.Add(matchingItem.itemName);
			}
		}

		profile.profile.itemsBought = items.ToArray();
		profile.profile.itemsBoughtNames = names.ToArray();
		// CheckWearedItems runs on the filtered list, before hidden items are appended.
		profile.profile.CheckWearedItems();
		List<BaseItem> itemsBought = new List<BaseItem>();
		itemsBought.AddRange(profile.profile.itemsBought);
		for(int i = 0; i < GlobalDataKeeper.runtime.items.Count; i ++)
		{
			BaseItem item = GlobalDataKeeper.runtime.items[i];
			bool addItem = true;
			if(item.ItemType == ItemType.Sword || item.ItemType == ItemType.Cloth || item.ItemType == ItemType.Helmet || item.ItemType == ItemType.Shield)
			{
				if(item.isHidden)
				{
					for(int j = 0; j < itemsBought.Count; j ++)
					{
						if(itemsBought[j].itemName == item.itemName)
						{
							addItem = false;

							break;
						}
					}

					if(addItem == true)
					{
						itemsBought.Add(item);
					}
				}
			}
		}
		profile.profile.itemsBought = itemsBought.ToArray();
		profile.profile.itemsBoughtNames = itemsBought.Select(a => a.itemName).ToArray();
		profile.profile.itemsBoughtTypes = itemsBought.Select(a => a.type).ToArray();
		profile.profile.itemsBoughtMults = itemsBought.Select(a => a.itemMultiplyer).ToArray();
	}

	public void Enable()
	{
		if(LevelControllerNew.runtime != null || MenuControllerEditor.runtime == null || !MenuControllerEditor.runtime.isDeveloper)
			return;
		// FillLists is passed to SetLoading as its callback, so filling starts from the loading
		// call.
		GlobalDataKeeper.runtime.SetLoading(true, FillLists);
	}

	public void FillLists()
	{
		wasFilling = true;
		StartFill();
	}

	public void StartFill()
	{
		GlobalDataKeeper.runtime.SetLoading(true);
		setFalse = true;
		// Both coroutines start by name and interleave. Each yields a frame after items 0, 7, 14
		// and so on.
		StartCoroutine("FillEnemies");
		StartCoroutine("FillProfiles");
	}

	IEnumerator FillLevels()
	{
		// Without a levels grid or prefab, this waits one frame and ends without raising
		// isLevelsFilling.
		if(levelsGrid == null || levelPrefab == null)
		{
			yield return 0;
			yield break;
		}

		isLevelsFilling = true;

		Transform chosenChild = null;

		int count = levelsGrid.childCount;

		// Children are destroyed from the last index down, so each GetChild index is still valid
		// when reached.
		for(int i = count - 1; i >= 0; -- i)
		{
			DestroyImmediate(levelsGrid.GetChild(i).gameObject);
		}

		bool isShown = false;

		// Only ProgressLevel entries of the selected profile become items. Their id must be a key
		// in levelsDict whose value is a Level.
		foreach(BaseProgressElement elem in GlobalDataKeeper.runtime.selectedProfile.levelsProgressDict.Values)
		{
			if(elem is ProgressLevel)
			{
				Transform trans = Instantiate(levelPrefab) as Transform;
				trans.parent = levelsGrid;
				trans.localScale = Vector3.one;
				trans.localPosition = Vector3.zero;

				trans.GetComponent<UIToggle>().startsActive = false;

				// Group 15123 makes level toggles exclusive only among themselves, apart from
				// enemy group 130 and profile group 150.
				trans.GetComponent<UIToggle>().group = 15123;

				trans.GetComponent<FT_LevelItem>().level = (Level)GlobalDataKeeper.runtime.levelsDict[elem.id];
				trans.GetComponent<FT_LevelItem>().levelName.text = trans.GetComponent<FT_LevelItem>().level.name;
				trans.GetComponent<FT_LevelItem>().tournamentName.text = trans.GetComponent<FT_LevelItem>().level.parent != null ? trans.GetComponent<FT_LevelItem>().level.parent.name : string.Empty;
				EventDelegate.Add(trans.GetComponent<UIToggle>().onChange, OnLevelChosen);

				// The first level item starts active.
				if (!isShown)
				{
					trans.GetComponent<UIToggle>().startsActive = true;
					isShown = true;
					chosenChild = trans;
				}

				trans.gameObject.GetComponent<UIDragScrollView>().scrollView = levelsGrid.parent.GetComponent<UIScrollView>();
				// Level items are named by level id, while enemy and profile items are named by
				// list index.
				trans.name = trans.GetComponent<FT_LevelItem>().level.id;
			}
		}

		ListUtility.Reposition(levelsGrid, true);

		if (chosenChild != null)
		{
			// When the grid is inactive in the hierarchy, the handler is called directly, with
			// UIToggle.current set to the chosen toggle, because the handler reads its toggle from
			// there.
			if(!levelsGrid.gameObject.activeInHierarchy)
			{
				UIToggle.current = chosenChild.GetComponent<UIToggle>();
				OnLevelChosen();
				UIToggle.current = null;
			}
			ListUtility.ScrollToItem(chosenChild);
		}
		isLevelsFilling = false;
	}

	public void OnLevelChosen()
	{
		// Reacts only to a toggle switching on. It then selects the enemy item whose name is the
		// index of the enemy named by the level.
		if (UIToggle.current.value)
		{
            levelChosen = UIToggle.current.GetComponent<FT_LevelItem>().level;

			// поиск id врага, который был активирован (выбран)
			BaseEnemy chosenEnemy = GlobalDataKeeper.runtime.enemies.FirstOrDefault(a => a.enemyName == levelChosen.enemyName);
			// IndexOf gives -1 when no enemy has the level's enemyName. A found index matches an
			// enemy item name because FillEnemies named items after sorting.
			int chosenEnemyId = GlobalDataKeeper.runtime.enemies.IndexOf(chosenEnemy);

			// активация рекомендуемого врага
			UIToggle.current = null;
			// UIToggle.current was cleared just before this, so the enemy toggle's own handling
			// does not see the level toggle.
			if (chosenEnemyId >= 0)
				enemyGrid.FindChild(chosenEnemyId.ToString()).GetComponent<UIToggle>().value = true;
		}
	}

	/// <summary>
	/// Compares by (armour*2 + shieldArmor + attackPower)/4 in ascending order. For example, armour
	/// 10, shield 4 and attack 6 score (20+4+6)/4 = 7.5.
	/// </summary>
	public static int SortByRating(BaseEnemy a, BaseEnemy b)
	{
		float aScore = (a.armour * 2 + a.shieldArmor + a.attackPower) / 4f;
		float bScore = (b.armour * 2 + b.shieldArmor + b.attackPower) / 4f;

		if (aScore > bScore)
			return 1;
		if (aScore < bScore)
			return -1;
		return 0;
	}

	IEnumerator FillEnemies()
	{
		isEnemiesFilling = true;

		Transform chosenChild = null;

		int count = enemyGrid.childCount;

		for(int i = count - 1; i >= 0; -- i)
		{
			DestroyImmediate(enemyGrid.GetChild(i).gameObject);
		}

		// Sorting comes before items are named by index, so item "3" is the fourth enemy in rating
		// order. Reordering the list later would make names point at other enemies.
		GlobalDataKeeper.runtime.enemies.Sort(SortByRating);

		bool isShown = false;

		for(int i = 0; i < GlobalDataKeeper.runtime.enemies.Count; i ++)
		{
			Transform trans = Instantiate(enemyPrefab) as Transform;
			trans.parent = enemyGrid;
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;

			trans.GetComponent<UIToggle>().startsActive = false;
			trans.GetComponent<UIToggle>().group = 130;

			EventDelegate.Add(trans.GetComponent<UIToggle>().onChange, OnEnemyChosen);

			// The item matching the loaded enemy has its value set directly, whereas FillProfiles
			// uses startsActive.
			if (enemy.enemy != null && GlobalDataKeeper.runtime.enemies[i].enemyName == enemy.enemy.enemyName)
			{
				trans.GetComponent<UIToggle>().value = true;
				isShown = true;
				chosenChild = trans;
			}

			trans.gameObject.GetComponent<UIDragScrollView>().scrollView = enemyGrid.parent.GetComponent<UIScrollView>();

			trans.GetComponent<ListItem>().lbl.text = GlobalDataKeeper.runtime.enemies[i].enemyName;
			trans.name = i.ToString();

			if(i % 7 == 0)
				yield return 0;
		}
		// If no item matched, the first item is switched on.
		if (!isShown && enemyGrid.childCount > 0)
		{
			enemyGrid.GetChild(0).GetComponent<UIToggle>().value = true;
			chosenChild = enemyGrid.GetChild(0);
		}

		ListUtility.Reposition(enemyGrid, true);

		if (chosenChild != null)
		{
			if(!enemyGrid.gameObject.activeInHierarchy)
			{
				UIToggle.current = chosenChild.GetComponent<UIToggle>();
				OnEnemyChosen();
				UIToggle.current = null;
			}
			ListUtility.ScrollToItem(chosenChild);
		}

		isEnemiesFilling = false;
		
		// With nothing chosen, no OnEnemyChosen call consumes setFalse, so loading is turned off
		// here.
		if(chosenChild == null)
		{
			setFalse = false;
			GlobalDataKeeper.runtime.SetLoading(false);
		}

		// FillLevels runs after enemies exist, so OnLevelChosen can find enemy items by index.
		StartCoroutine("FillLevels");
	}

	public void OnEnemyChosen()
	{
		if (UIToggle.current.value == true)
		{
			ListUtility.ScrollToItem(UIToggle.current.transform);
			// The toggle's object name is parsed as an index into the sorted enemies list.
			enemyChosen = GlobalDataKeeper.runtime.enemies[int.Parse(UIToggle.current.gameObject.name)];
			enemyChosenCopy = new BaseEnemy(enemyChosen);
			if(levelChosen != null)
			{
				// The chosen level's enemyName is overwritten, so the level now names this enemy.
				levelChosen.enemyName = enemyChosen.enemyName;
			}
			UIToggle.current = null;
			GlobalDataKeeper.runtime.SetLoading(true, ChooseEnemy);
			if(setFalse)
			{
				setFalse = false;
				GlobalDataKeeper.runtime.SetLoading(false);
			}
		}
	}

	/// <summary>
	/// Rebuilds both characters with the copied enemy, then refreshes the fighters and tuning panel
	/// when present.
	/// </summary>
	public void ChooseEnemy()
	{
		// The profile reference is kept across DeleteCharacter and reassigned afterwards, so the
		// same profile is reloaded beside the new enemy.
		BaseProfile profileCopy = profile.profile;
		profile.StopLoading();
		enemy.StopLoading();

		enemy.DeleteCharacter(true);
		profile.DeleteCharacter(true);

		profile.StopAllCoroutines();
		enemy.StopAllCoroutines();

		profile.profile = profileCopy;

		enemy.enemy = enemyChosenCopy;

		enemy.StartLoading_panel(false);
		profile.StartLoading_panel(false);
		GlobalDataKeeper.runtime.SetLoading(false);

		if(GameplayController.runtime != null && GameplayController.runtime.fighters != null)
		{
			GlobalDataKeeper.runtime.loadingPanelHided += GameplayController.runtime.fighters.enemyFighter.Init;
			GameplayController.runtime.StopFight();
			GameplayController.runtime.fighters.enemyFighter.character = enemy;
			GameplayController.runtime.fighters.profileFighter.character = profile;
			GameplayController.runtime.fighters.enemyFighter.InitStats();
		}

		if(FightTestTuning.runtime != null)
		{
			FightTestTuning.runtime.enemy = enemyChosenCopy;
			// The index refers to the rating-sorted enemies list.
			FightTestTuning.runtime.curEnemyNum = GlobalDataKeeper.runtime.enemies.IndexOf(enemyChosen);
			FightTestTuning.runtime.SetAverageDamages();
			FightTestTuning.runtime.UpdateEnemyInfo();
		}
	}

	public void Rechoose()
	{
		GameplayController.runtime.gpInterface.af_rootToggle.value = true;
		if (GameplayController.runtime.isFightStarting)
			GameplayController.runtime.isFightStarting = false;
		if (GameplayController.runtime.isFightPreparing)
			GameplayController.runtime.isFightPreparing = false;

		// Test-panel and level runs reload the main menu. Map-level runs return to the map, which
		// needs MenuControllerEditor.runtime set. Otherwise only the flags above change.
		if (GameplayController.runtime.isTestFTPanel || LevelControllerNew.runtime != null)
		{
			GetComponent<LoadMainMenu>().Load();
			return;
		}

		if(MenuControllerEditor.runtime.isML)
		{
			MapLevelsPanel.runtime.ReturnFromFight();
			return;
		}
	}

	public void UpdateInfo()
	{
		// Needs GameplayController.runtime and its fighters to exist.
		GameplayController.runtime.fighters.enemyFighter.InitStats();
		GameplayController.runtime.fighters.enemyFighter.Reinit(true);
		GameplayController.runtime.fighters.profileFighter.Reinit(true);
		UpdateProfileInfo();

		if(FightTestTuning.runtime != null)
		{
			FightTestTuning.runtime.UpdateEnemyInfo();
			FightTestTuning.runtime.UpdateProfileInfo();
		}
	}

	IEnumerator FillProfiles ()
	{
		isProfilesFilling = true;

		Transform chosenChild = null;

		int count = profileGrid.childCount;

		for(int i = count - 1; i >= 0; -- i)
		{
			DestroyImmediate(profileGrid.GetChild(i).gameObject);
		}

		bool isShown = false;

		for(int i = 0; i < GlobalDataKeeper.runtime.players.Count; i ++)
		{
			Transform trans = Instantiate(profilePrefab) as Transform;
			trans.parent = profileGrid;
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;

			trans.GetComponent<UIToggle>().startsActive = false;

			trans.GetComponent<UIToggle>().group = 150;

			EventDelegate.Add(trans.GetComponent<UIToggle>().onChange, OnProfileChosen);

			// The entry matching the loaded profile starts active and raises isProfileChosen. The
			// next OnProfileChosen call, such as the direct one below for an inactive grid, then
			// skips reloading it.
			if (GlobalDataKeeper.runtime.players[i].playerName == profile.profile.playerName)
			{
				trans.GetComponent<UIToggle>().startsActive = true;
				isShown = true;
				chosenChild = trans;
				isProfileChosen = true;
			}
				
			trans.gameObject.GetComponent<UIDragScrollView>().scrollView = profileGrid.parent.GetComponent<UIScrollView>();

			trans.GetComponent<ListItem>().lbl.text = GlobalDataKeeper.runtime.players[i].playerName;
			trans.name = i.ToString();

			if (i % 7 == 0)
				yield return 0;
		}
		// If no name matched, the first item starts active instead.
		if (!isShown)
		{
			if(profileGrid.childCount > 0)
			{
				profileGrid.GetChild(0).GetComponent<UIToggle>().startsActive = true;
				chosenChild = profileGrid.GetChild(0);
			}
		}

		ListUtility.Reposition(profileGrid, true);

		if (chosenChild != null)
		{
			if(!profileGrid.gameObject.activeInHierarchy)
			{
				UIToggle.current = chosenChild.GetComponent<UIToggle>();
				OnProfileChosen();
				UIToggle.current = null;
			}
			ListUtility.ScrollToItem(chosenChild);
		}

		isProfilesFilling = false;
	}

	public void OnProfileChosen()
	{
		// Reacts only to a toggle switching on, and only when isProfileChosen is not set.
		if (UIToggle.current.value && !isProfileChosen)
		{

			Debug.Log("ChooseProfile");
			ListUtility.ScrollToItem(UIToggle.current.transform);
			profileChosen = GlobalDataKeeper.runtime.players[int.Parse(UIToggle.current.gameObject.name)];
			// runCount is incremented on the list entry itself before the copy is built.
			profileChosen.runCount ++;
			profileChosenCopy = new BaseProfile(profileChosen);
			UIToggle.current = null;
			GlobalDataKeeper.runtime.SetLoading(true, ChooseProfile);
		}
		// Cleared on every call, so it suppresses at most one selection.
		isProfileChosen = false;
	}

	public void ChooseProfile()
	{
		// The enemy reference is kept across DeleteCharacter and reassigned, so only the profile
		// changes while both characters reload.
		BaseEnemy enemyCopy = enemy.enemy;

		profile.DeleteCharacter(true);
		enemy.DeleteCharacter(true);

		enemy.enemy = enemyCopy;

		profile.profile = profileChosenCopy;

		profile.StopLoading();
		enemy.StopLoading();

		profile.StartLoading_panel(false);
		enemy.StartLoading_panel(false);

		UpdateProfileInfo();
		GlobalDataKeeper.runtime.SetLoading(false);

		if(GameplayController.runtime != null && GameplayController.runtime.fighters != null)
		{
			GlobalDataKeeper.runtime.loadingPanelHided += GameplayController.runtime.fighters.profileFighter.Init;
			GameplayController.runtime.StopFight();
			GameplayController.runtime.fighters.profileFighter.InitStats();
		}

		if(FightTestTuning.runtime != null)
		{
			FightTestTuning.runtime.curProfileNum = GlobalDataKeeper.runtime.players.IndexOf(profileChosen);
			FightTestTuning.runtime.profile = profileChosenCopy;
			FightTestTuning.runtime.SetAverageDamages();
			// If the profile fighter's character has no playSet yet, the tuning refresh waits for
			// loadingPanelHided through ProfileLoaded.
			if(GameplayController.runtime.fighters.profileFighter.character.playSet != null)
			{
				FightTestTuning.runtime.UpdateProfileInfo();
			}
			else
			{
				GlobalDataKeeper.runtime.loadingPanelHided += FightTestTuning.runtime.ProfileLoaded;
			}
		}
	}

	public void UpdateProfileInfo()
    {
        // Labels are written only on the test fight panel.
        if (profile == null || !GameplayController.runtime.isTestFTPanel)
            return;

        if (profile.profile != null)
        {
            for (int i = 0; i < medals.Length; ++i)
            {
                medals[i].text = profile.profile.medalsCount.ToString();
                gold[i].text = profile.profile.goldCount.ToString();
                silver[i].text = profile.profile.silverCount.ToString();
                real[i].text = profile.profile.realCount.ToString();
                life[i].text = profile.profile.healthPotions.ToString();
                energy[i].text = profile.profile.energyPotions.ToString();
            }
        }
        else
        {
            // This branch loops over profileName's length, so the other label arrays must be at
            // least that long.
            for (int i = 0; i < profileName.Length; ++i)
            {
                medals[i].text = "0";
                gold[i].text = "0";
                silver[i].text = "0";
                real[i].text = "0";
                life[i].text = "0";
				energy[i].text = "0";
            }
        }
	}
}
