/*
 * Lets a fight-test tuning screen switch, add, clone, delete, rename and reset player profiles,
 * and adjust the selected profile's currencies, potions, items and equipment multipliers, plus
 * restore the current enemy. Choosing a profile runs OnProfileChosen, then ChooseProfile, then
 * ProfileLoaded; on the reload path EnemyLoadFromProfile runs in between, hooked to the global
 * loading panel's events. ProfileLoaded copies the pending choice into
 * GlobalDataKeeper.runtime.selectedProfile and refreshes whichever editor panels exist. Two shared
 * fields steer this: profileChosen holds the pending profile until ProfileLoaded clears it, and
 * wasProfileDeleted makes the next choice skip both the same-name shortcut and saving the outgoing
 * profile. The stat buttons edit profileFighter.profileStats and copy each new value into
 * selectedProfile.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public partial class FightTestTuning : MonoBehaviour
{
	/// <summary>
	/// Toggle handler for the profile list. It acts only when the toggle that fired is turning on,
	/// so the matching turn-off event of the previously selected toggle is ignored.
	/// </summary>
	public void OnProfileChosen()
	{
		if (UIToggle.current.value == true)
		{
			curProfile = UIToggle.current.GetComponent<ListItem>();
			ListUtility.ScrollToItem(UIToggle.current.transform);
			
			// The toggle's GameObject name is the profile's index into
			// GlobalDataKeeper.runtime.players; for example, a toggle named "3" picks players[3].
			// A name that is not a number makes int.Parse throw.
			curProfileNum = int.Parse(UIToggle.current.gameObject.name);
			profileChosen = GlobalDataKeeper.runtime.players[curProfileNum];
			// Clicking the profile that is already shown does nothing. After an add, clone or
			// delete, the wasProfileDeleted flag forces a full switch even when the names match.
			if (select.profile.profile != null && select.profile.profile.playerName == profileChosen.playerName && !wasProfileDeleted)
			{
				if (StaticVariables.enableDebugLogs)
					Debug.Log(profileChosen.playerName);
				return;
			}
			else
			{
				// The outgoing profile is saved before the switch. This is skipped right after an
				// add, clone or delete, where the shown profile has already been saved or removed
				// from the list.
				if (select.profile.profile != null && !wasProfileDeleted)
				{
					if (StaticVariables.enableDebugLogs)
						Debug.Log(select.profile.profile.playerName);
					SaveCurrentProfile(true);
				}
				// The flag is used up by this one selection, so later clicks go back to the normal
				// same-name check.
				if (wasProfileDeleted)
				{
					wasProfileDeleted = false;
				}
			}
			
			// Mirrors the choice onto the SelectCharacters profile grid, matching children by the
			// same numeric name. optionCanBeNone is true only while toggles are being forced off,
			// then goes back to false.
			if (SelectCharacters.runtime != null && SelectCharacters.runtime.profileGrid != null)
			{
				Transform t = SelectCharacters.runtime.profileGrid.FindChild(UIToggle.current.gameObject.name);
				if (t != null)
				{
					t.GetComponent<UIToggle>().value = true;
				}
				for (int i = 0; i < SelectCharacters.runtime.profileGrid.childCount; i++)
				{
					SelectCharacters.runtime.profileGrid.GetChild(i).GetComponent<UIToggle>().optionCanBeNone = true;
					if (SelectCharacters.runtime.profileGrid.GetChild(i).name != UIToggle.current.gameObject.name)
					{
						SelectCharacters.runtime.profileGrid.GetChild(i).GetComponent<UIToggle>().value = false;
					}
					SelectCharacters.runtime.profileGrid.GetChild(i).GetComponent<UIToggle>().optionCanBeNone = false;
				}
			}
			// runCount grows only when a different profile is actually taken, or after an add,
			// clone or delete. The early return above skips this for repeated clicks.
			profileChosen.runCount++;
			// Cleared once its value has been read, as InventoryShowHidden also does.
			UIToggle.current = null;

			// With shouldReload, ChooseProfile is not called here. It is passed to SetLoading as
			// the callback when the global loading panel is switched on.
			if (shouldReload)
			{
				GlobalDataKeeper.runtime.SetLoading(true, ChooseProfile, LoadingPanelController.LoadingPanelType.Global, false);
			}
			else
			{
				ChooseProfile();
			}
		}
	}
	
	/// <summary>
	/// Applies profileChosen. The reload path tears down and reloads the fighter models behind the
	/// loading panel. The plain path assigns the profile and finishes at once through
	/// ProfileLoaded.
	/// </summary>
	public void ChooseProfile()
	{
		if (shouldReload)
		{
			if (GameplayController.runtime.isFighting)
			{
				FightAnimations.runtime.StopGP();
				if (GameplayController.runtime.autoRestart)
				{
					// When a fight with autoRestart is stopped, ClickContinue is queued to run
					// before the loading panel hides, so the fight can resume after the reload.
					GlobalDataKeeper.runtime.loadingPanelBeforeHiding += FightTestEditor.runtime.ClickContinue;
				}
			}

			// The enemy reference is kept because DeleteCharacter and StopLoading run on both
			// slots. It is written back afterwards so the enemy slot holds the same enemy.
			BaseEnemy enemy = select.enemy.enemy;
			
			select.profile.DeleteCharacter(true);
			select.enemy.DeleteCharacter(true);

			select.profile.profile = profileChosen;
			select.enemy.StopLoading();
			select.profile.StopLoading();
			select.enemy.enemy = enemy;

			// Only the profile model starts loading now. The enemy's load is started by
			// EnemyLoadFromProfile, queued on loadingPanelBeforeHiding, after the profile side.
			select.profile.StartLoading_panel(false);

			GlobalDataKeeper.runtime.loadingPanelBeforeHiding += EnemyLoadFromProfile;

			GlobalDataKeeper.runtime.SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global, false);
		}
		else
		{
			select.profile.profile = profileChosen;
			ProfileLoaded();
		}

		// Built from select.profile.profile, not from profileChosen, because the plain path has
		// already cleared profileChosen inside ProfileLoaded. The stat buttons below do nothing
		// while this field is null.
		profile = new BaseProfile(select.profile.profile);

		profileNameInput.value = profile.playerName;
		
		GameplayController.runtime.fighters.profileFighter.InitStats();
		
		SetAverageDamages();
	}
	
	/// <summary>
	/// Runs from loadingPanelBeforeHiding on the reload path and starts loading the enemy model.
	/// With shouldReload, it asks the panel to hide again and defers ProfileLoaded to
	/// loadingPanelHided. Otherwise it finishes at once, refreshing the info first when the profile
	/// character has a playSet.
	/// </summary>
	public void EnemyLoadFromProfile()
	{			
		select.enemy.StartLoading_panel(false);

		if (shouldReload)
		{
			GlobalDataKeeper.runtime.SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global, false);
			GlobalDataKeeper.runtime.loadingPanelHided += ProfileLoaded;
		}
		else if (GameplayController.runtime.fighters.profileFighter.character.playSet != null)
		{
			UpdateProfileInfo();
			ProfileLoaded();
		}
		else
		{
			ProfileLoaded();
		}
	}
	
	/// <summary>
	/// Final step of every profile change and reset. It can be reached from direct calls or from
	/// loading-panel events. Every panel it touches is null-checked, so it runs in scenes where
	/// some editors are missing.
	/// </summary>
	public void ProfileLoaded()
	{
		if (GameplayController.runtime != null && GameplayController.runtime.fighters != null)
		{
			GameplayController.runtime.fighters.profileFighter.Init();
		}
		// The pending profile becomes the global selection and profileChosen is cleared. When
		// nothing is pending, as after ResetItemsToHidden, selectedProfile is left as it is.
		if (profileChosen != null)
		{	
			GlobalDataKeeper.runtime.selectedProfile = profileChosen;
			profileChosen = null;
		}
		UpdateProfileInfo();
		if (PlayerEditor.runtime != null)
		{
			PlayerEditor.runtime.selected = GlobalDataKeeper.runtime.selectedProfile;
			// PlayerEditor receives the selected profile itself and a second profile built from it
			// through the BaseProfile constructor.
			PlayerEditor.runtime.selectedCopy = new BaseProfile(GlobalDataKeeper.runtime.selectedProfile);
			// The map panel's choosing state is cleared, its level choices are dropped, and it is
			// re-enabled. chooseCur and closeChoosing are false during Enable and set to true only
			// after it.
			if (MapLevelsPanel.runtime != null)
			{
				MapLevelsPanel.runtime.shouldLoadProfile = false;
				MapLevelsPanel.runtime.closeChoosing = false;
				ML_SavedInfoHelper.runtime.level = null;
				MapLevelsPanel.runtime.chosenLevel = null;
				MapLevelsPanel.runtime.chooseCur = false;
				GlobalDataKeeper.runtime.secondWin = true;
				MapLevelsPanel.runtime.gameObject.SetActive(true);
				MapLevelsPanel.runtime.Enable();
				MapLevelsPanel.runtime.chooseCur = true;
				MapLevelsPanel.runtime.closeChoosing = true;
			}
			if (ShopEditor.runtime != null)
			{
				// The shop's item list is replaced with an empty one before Enable.
				ShopEditor.runtime.items = new List<BaseItem>();
				ShopEditor.runtime.gameObject.SetActive(true);
				ShopEditor.runtime.Enable();
			}
			if (InventoryEditor1.runtime != null)
			{
				InventoryEditor1.runtime.gameObject.SetActive(true);
				InventoryEditor1.runtime.Enable();
			}
		}
		if (MenuControllerEditor.runtime != null)
		{
			MenuControllerEditor.runtime.SetBuildInfo();
		}

		if (MainPanelProfilesList.runtime != null)
			MainPanelProfilesList.runtime.FillProfiles();
	}
	
	/// <summary>
	/// Each press adds 10 real to the fighter's stats and copies the total into
	/// selectedProfile.realCount. The guard checks profile, but the write goes to selectedProfile.
	/// </summary>
	public void AddReal()
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.real += 10;	
		GlobalDataKeeper.runtime.selectedProfile.realCount = GameplayController.runtime.fighters.profileFighter.profileStats.real;
		UpdateProfileInfo();
	}
	
	public void RemoveReal()
	{
		if (profile == null)
		{
			return;
		}
		// Subtracts 10 and clamps at zero; for example, 5 becomes -5 and then 0, and 0 is what
		// gets stored.
		GameplayController.runtime.fighters.profileFighter.profileStats.real -= 10;	
		if (GameplayController.runtime.fighters.profileFighter.profileStats.real < 0)
		{
			GameplayController.runtime.fighters.profileFighter.profileStats.real = 0;
		}
		GlobalDataKeeper.runtime.selectedProfile.realCount = GameplayController.runtime.fighters.profileFighter.profileStats.real;
		UpdateProfileInfo();	
	}
	
	/// <summary>
	/// isNeedUpdate false lets a caller reset several values and refresh the view once itself.
	/// </summary>
	public void ResetReal(bool isNeedUpdate = true)
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.real = 0;	
		GlobalDataKeeper.runtime.selectedProfile.realCount = GameplayController.runtime.fighters.profileFighter.profileStats.real;
		if (isNeedUpdate)
		{
			UpdateProfileInfo();
		}
	}

	/// <summary>
	/// Same scheme as real in steps of 10, stored in silverCount.
	/// </summary>
	public void AddSilver()
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.silver += 10;
		GlobalDataKeeper.runtime.selectedProfile.silverCount = GameplayController.runtime.fighters.profileFighter.profileStats.silver;
		UpdateProfileInfo();
	}
	
	public void RemoveSilver()
	{
		if (profile == null)
		{
			return;
		}
		// Clamped at zero, like real.
		GameplayController.runtime.fighters.profileFighter.profileStats.silver -= 10;	
		if (GameplayController.runtime.fighters.profileFighter.profileStats.silver < 0)
		{
			GameplayController.runtime.fighters.profileFighter.profileStats.silver = 0;
		}
		GlobalDataKeeper.runtime.selectedProfile.silverCount = GameplayController.runtime.fighters.profileFighter.profileStats.silver;
		UpdateProfileInfo();	
	}
	
	public void ResetSilver(bool isNeedUpdate = true)
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.silver = 0;	
		GlobalDataKeeper.runtime.selectedProfile.silverCount = GameplayController.runtime.fighters.profileFighter.profileStats.silver;
		if (isNeedUpdate)
		{
			UpdateProfileInfo();
		}
	}

	/// <summary>
	/// Same scheme in steps of 10, stored in goldCount.
	/// </summary>
	public void AddGold()
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.gold += 10;	
		GlobalDataKeeper.runtime.selectedProfile.goldCount = GameplayController.runtime.fighters.profileFighter.profileStats.gold;
		UpdateProfileInfo();
	}
	
	public void RemoveGold()
	{
		if (profile == null)
		{
			return;
		}
		// Clamped at zero, like real.
		GameplayController.runtime.fighters.profileFighter.profileStats.gold -= 10;		
		if (GameplayController.runtime.fighters.profileFighter.profileStats.gold < 0)
		{
			GameplayController.runtime.fighters.profileFighter.profileStats.gold = 0;
		}
		GlobalDataKeeper.runtime.selectedProfile.goldCount = GameplayController.runtime.fighters.profileFighter.profileStats.gold;
		UpdateProfileInfo();	
	}
	
	public void ResetGold(bool isNeedUpdate = true)
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.gold = 0;	
		GlobalDataKeeper.runtime.selectedProfile.goldCount = GameplayController.runtime.fighters.profileFighter.profileStats.gold;
		if (isNeedUpdate)
		{
			UpdateProfileInfo();
		}
	}

		/// <summary>
		/// Medals move in steps of 1, not 10, and are stored in medalsCount.
		/// </summary>
		public void AddMedals()
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.medals ++;	
		GlobalDataKeeper.runtime.selectedProfile.medalsCount = GameplayController.runtime.fighters.profileFighter.profileStats.medals;
		UpdateProfileInfo();
	}
	
	public void RemoveMedals()
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.medals --;	
		if (GameplayController.runtime.fighters.profileFighter.profileStats.medals < 0)
		{
			GameplayController.runtime.fighters.profileFighter.profileStats.medals = 0;
		}
		GlobalDataKeeper.runtime.selectedProfile.medalsCount = GameplayController.runtime.fighters.profileFighter.profileStats.medals;
		UpdateProfileInfo();	
	}
	
	public void ResetMedals(bool isNeedUpdate = true)
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.medals = 0;	
		GlobalDataKeeper.runtime.selectedProfile.medalsCount = GameplayController.runtime.fighters.profileFighter.profileStats.medals;
		if (isNeedUpdate)
		{
			UpdateProfileInfo();
		}
	}

		/// <summary>
		/// The fighter's life stat is the health potion count, stored in
		/// selectedProfile.healthPotions, in steps of 1.
		/// </summary>
		public void AddHealth()
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.life ++;	
		GlobalDataKeeper.runtime.selectedProfile.healthPotions = GameplayController.runtime.fighters.profileFighter.profileStats.life;
		UpdateProfileInfo();
	}
	
	public void RemoveHealth()
	{
		if (profile == null)
		{
			return;
		}
		// Clamped at zero; for example, 0 becomes -1 and then 0.
		GameplayController.runtime.fighters.profileFighter.profileStats.life --;	
		if (GameplayController.runtime.fighters.profileFighter.profileStats.life < 0)
		{
			GameplayController.runtime.fighters.profileFighter.profileStats.life = 0;
		}
		GlobalDataKeeper.runtime.selectedProfile.healthPotions = GameplayController.runtime.fighters.profileFighter.profileStats.life;
		UpdateProfileInfo();	
	}
	
	public void ResetHealth(bool isNeedUpdate = true)
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.life = 0;	
		GlobalDataKeeper.runtime.selectedProfile.healthPotions = GameplayController.runtime.fighters.profileFighter.profileStats.life;
		if (isNeedUpdate)
		{
			UpdateProfileInfo();
		}
	}

		/// <summary>
		/// The energy stat is the energy potion count, stored in selectedProfile.energyPotions, in
		/// steps of 1.
		/// </summary>
		public void AddEnergy()
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.energy ++;	
		GlobalDataKeeper.runtime.selectedProfile.energyPotions = GameplayController.runtime.fighters.profileFighter.profileStats.energy;
		UpdateProfileInfo();
	}
	
	public void RemoveEnergy()
	{
		if (profile == null)
		{
			return;
		}
		// Clamped at zero, like health.
		GameplayController.runtime.fighters.profileFighter.profileStats.energy --;	
		if (GameplayController.runtime.fighters.profileFighter.profileStats.energy < 0)
		{
			GameplayController.runtime.fighters.profileFighter.profileStats.energy = 0;
		}
		GlobalDataKeeper.runtime.selectedProfile.energyPotions = GameplayController.runtime.fighters.profileFighter.profileStats.energy;
		UpdateProfileInfo();	
	}
	
	public void ResetEnergy(bool isNeedUpdate = true)
	{
		if (profile == null)
		{
			return;
		}
		GameplayController.runtime.fighters.profileFighter.profileStats.energy = 0;	
		GlobalDataKeeper.runtime.selectedProfile.energyPotions = GameplayController.runtime.fighters.profileFighter.profileStats.energy;
		if (isNeedUpdate)
		{
			UpdateProfileInfo();
		}
	}

	/// <summary>
	/// This wrapper and the five below call the matching reset with isNeedUpdate left at true, so
	/// the view is refreshed.
	/// </summary>
	public void ResetEnergyNoparam()
	{
		ResetEnergy();
	}

	public void ResetHealthNoparam()
	{
		ResetHealth();
	}

	public void ResetGoldNoparam()
	{
		ResetGold();
	}

	public void ResetMedalsNoparam()
	{
		ResetMedals();
	}

	public void ResetRealNoparam()
	{
		ResetReal();
	}

	public void ResetSilverNoparam()
	{
		ResetSilver();
	}

	
	/// <summary>
	/// Saves the current profile first. After AddNewProfile, the new profile is read back through
	/// GlobalDataKeeper.runtime.selectedProfile. wasProfileDeleted is set so the list toggle fired
	/// by the refill does a full switch without saving again.
	/// </summary>
	public void AddProfile()
	{
		if (select.profile.profile != null)
		{
			SaveCurrentProfile(false);
		}
		GlobalDataKeeper.runtime.AddNewProfile();
		wasProfileDeleted = true;
		
		select.profile.profile = GlobalDataKeeper.runtime.selectedProfile;
		
		MenuControllerEditor.runtime.rootToggle.value = true;
		// Started by name, so the coroutine method must be named FillProfiles on this class.
		StartCoroutine("FillProfiles");
	
	}

	public void CloneProfile()
	{
		if (select.profile.profile != null)
		{
			SaveCurrentProfile(false);
		}

		// The clone is built from the shown profile through the BaseProfile constructor. It is
		// renamed through ListUtility.GetNewName, using base text "Profile" and GlobalDataKeeper's
		// Compare, then appended to the end of players and selected.
		BaseProfile clonePlayer = new BaseProfile(select.profile.profile);
		clonePlayer.playerName = ListUtility.GetNewName(
			new ListUtility.Compare(GlobalDataKeeper.runtime.Compare),
			"Profile");
		GlobalDataKeeper.runtime.players.Add(clonePlayer);
		GlobalDataKeeper.runtime.selectedProfile = clonePlayer;

		wasProfileDeleted = true;

		select.profile.profile = GlobalDataKeeper.runtime.selectedProfile;

		MenuControllerEditor.runtime.rootToggle.value = true;
		StartCoroutine("FillProfiles");
	}

	/// <summary>
	/// Finds the shown profile by name and returns if it is not in players. After removal,
	/// selection moves to the profile now at the same index, or to the new last one. For example,
	/// with 3 profiles, deleting index 2 selects players[1], while deleting index 0 selects the
	/// former second profile.
	/// </summary>
	public void DeleteProfile()
	{		
		BaseProfile player = GlobalDataKeeper.runtime.players.FirstOrDefault(a=>a.playerName == select.profile.profile.playerName);
		int playerNum = GlobalDataKeeper.runtime.players.IndexOf(player);		
		if (playerNum == -1)
		{			
			return;
		}
		GlobalDataKeeper.runtime.players.RemoveAt(playerNum);		
		if (GlobalDataKeeper.runtime.players.Count > 0)
		{			
			if (GlobalDataKeeper.runtime.players.Count > playerNum)
			{
				GlobalDataKeeper.runtime.selectedProfile = GlobalDataKeeper.runtime.players[playerNum];			
			}
			else
			{
				GlobalDataKeeper.runtime.selectedProfile = GlobalDataKeeper.runtime.players[playerNum - 1];							
			}
		}
		else
		{
			// No profiles are left, so the profile model is removed. selectedProfile keeps its old
			// value until AddProfile below.
			select.profile.DeleteCharacter();			
		}
		wasProfileDeleted = true;
		
		select.profile.profile = GlobalDataKeeper.runtime.selectedProfile;		
		
		// The list is saved right after the removal, before any replacement profile is created.
		GlobalDataKeeper.runtime.SaveDB2();
		
		if (GlobalDataKeeper.runtime.players.Count == 0)
		{
			// The flag is cleared before AddProfile, which sets it again after creating the
			// replacement profile.
			wasProfileDeleted = false;
			AddProfile();
		}
		else
		{
			StartCoroutine("FillProfiles");
		}
	}

	/// <summary>
	/// Resets the selected profile through GlobalDataKeeper and marks it as pending. ProfileLoaded
	/// applies it the next time the loading panel reports it has hidden; nothing here shows the
	/// panel.
	/// </summary>
	public void ResetProfileToDefault()
	{
		if (profile == null)
		{
			return;
		}
		GlobalDataKeeper.runtime.ResetCurrentProfile();
		profileChosen = GlobalDataKeeper.runtime.selectedProfile;
		GlobalDataKeeper.runtime.loadingPanelHided += ProfileLoaded;
	}

	/// <summary>
	/// Rebuilds the bought list from the catalog's hidden items of types 1, 2, 3, 4 and 6. It keeps
	/// the parallel name, type and multiplier arrays the same length and order as itemsBought.
	/// </summary>
	public void ResetItemsToHidden()
	{	
		if (GlobalDataKeeper.runtime.selectedProfile == null)
		{
			return;
		}

		List<BaseItem> itemsList = new List<BaseItem>();
		
		for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i ++)
		{
			BaseItem item = GlobalDataKeeper.runtime.items[i];
			
			if (item.type == 1 ||
			    item.type == 2 ||
			    item.type == 3 ||
			    item.type == 4|| 
			    item.type == 6)
			{
				if (item.isHidden)
				{
					itemsList.Add(item);
				}
			}
		}

		GlobalDataKeeper.runtime.selectedProfile.itemsBought = itemsList.ToArray();	
		GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames = new string[ itemsList.Count];
		GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes = new int[ itemsList.Count];
		GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults = new int[ itemsList.Count];
		for (int i = 0; i < itemsList.Count; i ++)
		{
			GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames[i] = itemsList[i].itemName;	
			GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes[i] = itemsList[i].type;	
			GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults[i] = itemsList[i].itemMultiplyer;				
		}
		List<BaseItem> inventory = new List<BaseItem>();
		inventory.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsWeared);
		// A worn item that is no longer bought is swapped for the first bought item of the same
		// slot. The slot is read from the old wearedTypes array, so this loop must run before that
		// array is replaced below.
		for (int i = 0; i < inventory.Count; i ++)
		{
			if (!KGFUtility.ContainsItem(GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames, inventory[i].itemName))
			{
				inventory[i] = itemsList.FirstOrDefault(a=>a.type == GetType(GlobalDataKeeper.runtime.selectedProfile.wearedTypes[i]));
			}
		}
		
		
		// The worn arrays are rebuilt from the new inventory. GetType(int) turns codes 1–4 into
		// slot names and gives an empty string for any other code, such as 6.
		GlobalDataKeeper.runtime.selectedProfile.itemsWeared = inventory.ToArray();	
		GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames = new string[ inventory.Count];
		GlobalDataKeeper.runtime.selectedProfile.wearedTypes = new string[ inventory.Count];
		GlobalDataKeeper.runtime.selectedProfile.itemsWearedMults = new int[ inventory.Count];
		for (int i = 0; i < inventory.Count; i ++)
		{
			GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames[i] = inventory[i].itemName;	
			GlobalDataKeeper.runtime.selectedProfile.wearedTypes[i] = GetType(inventory[i].type);	
			GlobalDataKeeper.runtime.selectedProfile.itemsWearedMults[i] = inventory[i].itemMultiplyer;				
		}
		// profile now refers to selectedProfile itself, unlike ChooseProfile, which builds a new
		// BaseProfile. The model is then reloaded, with ProfileLoaded queued to run before the
		// loading panel hides.
		profile = GlobalDataKeeper.runtime.selectedProfile;			
		SetProfileInfo();
		BaseProfile newProfile = GlobalDataKeeper.runtime.selectedProfile;
		
		select.profile.DeleteCharacter();
		
		select.profile.profile = newProfile;
		select.profile.StopLoading();
		select.profile.StartLoading_panel();

		GlobalDataKeeper.runtime.loadingPanelBeforeHiding += ProfileLoaded;
	}

	/// <summary>
	/// Like ResetItemsToHidden, but also keeps every catalog item of those types whose name is
	/// currently worn. Worn slots therefore stay valid and are not rebuilt.
	/// </summary>
	public void ResetItemsToWearedAndHidden()
	{	
		if (GlobalDataKeeper.runtime.selectedProfile == null)
		{
			return;
		}

		List<BaseItem> itemsList = new List<BaseItem>();
		
		for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i ++)
		{
			BaseItem item = GlobalDataKeeper.runtime.items[i];
			
			if (item.type == 1 ||
			    item.type == 2 ||
			    item.type == 3 ||
			    item.type == 4 ||
			    item.type == 6)
			{
				if (item.isHidden ||
				    GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames.Contains(item.itemName))
				{
					itemsList.Add(item);
				}
			}
		}
		GlobalDataKeeper.runtime.selectedProfile.itemsBought = itemsList.ToArray();	
		GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames = new string[ itemsList.Count];
		GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes = new int[ itemsList.Count];
		GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults = new int[ itemsList.Count];
		for (int i = 0; i < itemsList.Count; i ++)
		{
			GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames[i] = itemsList[i].itemName;	
			GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes[i] = itemsList[i].type;	
			GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults[i] = itemsList[i].itemMultiplyer;				
		}
		profile = GlobalDataKeeper.runtime.selectedProfile;			
		SetProfileInfo();
		BaseProfile newProfile = GlobalDataKeeper.runtime.selectedProfile;

		select.profile.DeleteCharacter();

		select.profile.profile = newProfile;
		select.profile.StopLoading();
		select.profile.StartLoading_panel();
		
		GlobalDataKeeper.runtime.loadingPanelBeforeHiding += ProfileLoaded;
	}
	
	/// <summary>
	/// Applies the show-hidden toggle to the inventory editor only after panels are initialised. An
	/// active editor refills now; an inactive one is flagged to refill later.
	/// </summary>
	public void InventoryShowHidden()
	{
		if (GlobalDataKeeper.runtime.panelsInited &&
		    InventoryEditor1.runtime != null &&
		    InventoryEditor1.runtime.gameObject!= null)
		{
			InventoryEditor1.runtime.showHidden = UIToggle.current.value;
			UIToggle.current = null;
			if (InventoryEditor1.runtime.gameObject.activeInHierarchy)
			{
				InventoryEditor1.runtime.Enable();
			}
			else
			{
				InventoryEditor1.runtime.shouldRefill = true;
			}
		}
	}

	/// <summary>
	/// The typed name is passed through ListUtility.GetNewName with GlobalDataKeeper's Compare. The
	/// returned name is written to selectedProfile, profile, the list label and the input, and the
	/// main profiles list is redrawn.
	/// </summary>
	public void RenameProfile()
	{
		string newName = ListUtility.GetNewName(new ListUtility.Compare(GlobalDataKeeper.runtime.Compare), profileNameInput.value);
		GlobalDataKeeper.runtime.selectedProfile.playerName = newName;
		profile.playerName = newName;
		curProfile.lbl.text = newName;
		profileNameInput.value = newName;
		MainPanelProfilesList.runtime.RefreshView();
	}
	
	/// <summary>
	/// Maps slot names to item type codes: cloth 1, helmet 2, shield 3, sword 4, and -1 for
	/// anything else. The string parameter keeps this overload separate from object.GetType().
	/// </summary>
	private int GetType(string type)
	{
		switch (type)
		{
		case "cloth":
			return 1;
		case "helmet":
			return 2;
		case "shield":
			return 3;
		case "sword":
			return 4;
		default:
			return -1;
		}
	}
	
	/// <summary>
	/// Inverse of the mapping above. Codes outside 1–4 give string.Empty.
	/// </summary>
	private string GetType(int type)
	{
		switch (type)
		{
		case 1:
			return "cloth";
		case 2:
			return "helmet";
		case 3:
			return "shield";
		case 4:
			return "sword";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Replaces the shown profile with its saved copy from the player database, matched by name,
	/// and reloads the profile model. The database is closed on both paths, whether or not a match
	/// is found.
	/// </summary>
	public void ResetProfileToDB2()
	{
		if (profile == null)
		{
			return;
		}
		SQLSaver.OpenDB(SQLSaver.DBPath_player);
		PlayerData data;
		SQLSaver_Knights.load(out data);
		BaseProfile dbProfile = null;
		if (data != null && data.players != null)
		{
			dbProfile = data.players.FirstOrDefault(a=>a.playerName == select.profile.profile.playerName);
		}
		if (dbProfile != null)
		{
			
			List<BaseItem> itemsList = new List<BaseItem>();
			List<string> newBoughtNames = new List<string>();
			// Bought items are resolved by name against the runtime catalog, and every hidden
			// catalog item not yet present is appended. When the saved profile has no bought
			// names, both lists stay empty.
			if (dbProfile.itemsBoughtNames != null)
			{
				newBoughtNames = dbProfile.itemsBoughtNames.ToList();
				for (int i = 0; i < newBoughtNames.Count; i++)
				{
					BaseItem item = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.itemName == newBoughtNames[i]);
					if (item != null)
					{
						itemsList.Add(item);
					}
				}
				for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++)
				{
					BaseItem item = GlobalDataKeeper.runtime.items[i];
					if (item.isHidden && !itemsList.Contains(item))
					{
						itemsList.Add(item);
						newBoughtNames.Add(item.itemName);
					}
				}
			}
			dbProfile.itemsBought = itemsList.ToArray();
			dbProfile.itemsBoughtNames = newBoughtNames.ToArray();

			List<BaseItem> inventory = new List<BaseItem>();
			// Worn items are resolved by name, and names missing from the catalog are dropped.
			if (dbProfile.itemsWearedNames != null)
			{
				for (int i = 0; i < dbProfile.itemsWearedNames.Length; i++)
				{
					BaseItem item = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.itemName == dbProfile.itemsWearedNames[i]);
					if (item != null)
					{
						inventory.Add(item);
					}
				}
			}
			dbProfile.itemsWeared = inventory.ToArray();
			dbProfile.CheckGameProgress();

			BaseProfile p = GlobalDataKeeper.runtime.players.FirstOrDefault(a => a.playerName == select.profile.profile.playerName);
			int playerNum = GlobalDataKeeper.runtime.players.IndexOf(p);

			// The saved copy replaces the runtime entry at the index of the current profile's
			// name. CheckGameProgress runs on the saved copy before this.
			GlobalDataKeeper.runtime.players[playerNum] = dbProfile;
			GameplayController.runtime.fighters.profileFighter.character.DeleteCharacter();

			GameplayController.runtime.fighters.profileFighter.character.profile = GlobalDataKeeper.runtime.players[playerNum];
			GameplayController.runtime.fighters.profileFighter.character.StartLoading_panel();
			
			GameplayController.runtime.fighters.profileFighter.InitStats();
			
			UpdateProfileInfo();

			GlobalDataKeeper.runtime.loadingPanelBeforeHiding += ProfileLoaded;
		}
		SQLSaver.CloseDB();
	}

	/// <summary>
	/// Replaces the current enemy with its saved config-database copy, matched by name, and reloads
	/// the enemy model. Whether or not that copy is found, catalog items get their itemMultiplyer
	/// and itemSpeed back from the same database; items not stored there keep their current values.
	/// </summary>
	public void RestoreEnemy()
	{		
		if (enemy == null)
		{
			return;
		}
		
		SQLSaver.OpenDB(SQLSaver.DBPath_config);
		
		EnemyData data;
		SQLSaver_Knights.load(out data);
		BaseEnemy dbEnemy = null;
		if (data != null && data.enemies != null)
		{
			dbEnemy = data.enemies.FirstOrDefault(a=>a.enemyName == select.enemy.enemy.enemyName);
		}
		if (dbEnemy != null)
		{
			BaseEnemy config = GlobalDataKeeper.runtime.enemies.FirstOrDefault(a=>a.enemyName == select.enemy.enemy.enemyName);
			
			int playerNum = GlobalDataKeeper.runtime.enemies.IndexOf(config);
			
			GlobalDataKeeper.runtime.enemies[playerNum] = dbEnemy;			
			GameplayController.runtime.fighters.enemyFighter.character.DeleteCharacter();			

			GameplayController.runtime.fighters.enemyFighter.character.enemy = GlobalDataKeeper.runtime.enemies[playerNum];
			GameplayController.runtime.fighters.enemyFighter.character.StartLoading_panel();
						
			GameplayController.runtime.fighters.enemyFighter.InitStats();
			
			UpdateEnemyInfo();			
		}
		ItemData itemData;
		SQLSaver_Knights.load(out itemData);
		for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i ++)
		{														
			BaseItem dbItem = itemData.items.FirstOrDefault(a=>a.itemName == GlobalDataKeeper.runtime.items[i].itemName);	
			
			if (dbItem != null)
			{
				GlobalDataKeeper.runtime.items[i].itemMultiplyer = dbItem.itemMultiplyer;
				GlobalDataKeeper.runtime.items[i].itemSpeed = dbItem.itemSpeed;
			}
		}
		SetProfileInfo();
		
		SQLSaver.CloseDB();
	}
	
	/// <summary>
	/// Only the enemy fighter's stats are reset; the enemy model is not reloaded.
	/// </summary>
	public void ResetEnemyToDefaults()
	{
		if (enemy == null)
		{
			return;
		}
		GameplayController.runtime.fighters.enemyFighter.ResetStats();					

		UpdateEnemyInfo();			
	}

	/// <summary>
	/// The slider value is scaled by 100 and rounded; for example, 0.456 gives 46. That number
	/// becomes the cloth stat, its label text and the cloth item's multiplier, after which the
	/// fighter is reinitialised and the average damages are recomputed.
	/// </summary>
	public void SetClothMult()
	{
		if (profile != null && GameplayController.runtime.fighters.profileFighter != null)
		{
			GameplayController.runtime.fighters.profileFighter.profileStats.cloth = Mathf.RoundToInt(UIProgressBar.current.value * 100f);
			UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = GameplayController.runtime.fighters.profileFighter.profileStats.cloth.ToString();

			profile.getItemCloth().itemMultiplyer = GameplayController.runtime.fighters.profileFighter.profileStats.cloth;
			GameplayController.runtime.fighters.profileFighter.Reinit(false);
			SetAverageDamages();
		}
	}
	
	/// <summary>
	/// Same as the cloth slider, applied to the helmet stat and the helmet item's multiplier.
	/// </summary>
	public void SetHelmetMult()
	{
		if (profile != null && GameplayController.runtime.fighters.profileFighter != null)
		{
			GameplayController.runtime.fighters.profileFighter.profileStats.helmet = Mathf.RoundToInt(UIProgressBar.current.value * 100f);
			UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = GameplayController.runtime.fighters.profileFighter.profileStats.helmet.ToString();

			profile.getItemHelmet().itemMultiplyer = GameplayController.runtime.fighters.profileFighter.profileStats.helmet;
			GameplayController.runtime.fighters.profileFighter.Reinit(false);
			SetAverageDamages();
		}
	}
}
