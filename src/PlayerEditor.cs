/*
 * Manages the list of player profiles: it fills a scrollable grid of toggle rows from
 * GlobalDataKeeper.players, tracks the selected profile and a snapshot of it (selectedCopy), and
 * adds, renames and deletes profiles. In developer mode the list is built on enable and written
 * back on disable. Outside developer mode, Start uses GlobalDataKeeper's selected profile and
 * creates one if none exists. Grid filling runs as a coroutine that is passed to SetLoading, so a
 * loading panel covers it. Choosing a row calls ChoosePlayer1, which rebuilds the bought items and
 * loads the character through WearWeared, and CheckWeared reloads it when worn items differ from
 * the snapshot.
 */
using Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerEditor : MonoBehaviour
{
	/// <summary>
	/// This is the static instance, assigned in Awake and Init.
	/// </summary>
	public static PlayerEditor runtime;

	public static bool needToRefill = true;

	public CharacterLoader characterPrefab;

	public UILabel nameLabel;

	public Transform playersGrid;

	public Transform itemPrefab;

	/// <summary>
	/// Enable points this at GlobalDataKeeper.players itself when that list exists, so inserts and
	/// removals change it directly. OnDisable assigns it back.
	/// </summary>
	private List<BaseProfile> players;

	[NonSerialized]
	public BaseProfile selected;

	/// <summary>
	/// This is a snapshot of selected, taken with the BaseProfile copy constructor. The character
	/// is loaded from it, and CheckWeared compares it with selected to detect changes in worn
	/// items.
	/// </summary>
	public BaseProfile selectedCopy;

	public GameObject profileIncorrect;

	public GameObject shopBtn;

	public GameObject inventoryBtn;

	public ShopEditor shop;

	public InventoryEditor1 inventory;

	/// <summary>
	/// This is the grid row of the current selection. It is set only by ChoosePlayer, and Rename
	/// does nothing while it is null.
	/// </summary>
	private Transform choosedPlayerElement;

	/// <summary>
	/// This is raised around the programmatic input change in Rename so that RenameInput returns
	/// early.
	/// </summary>
	private bool skipRename;

	/// <summary>
	/// This is true while FillPlayersGrid runs. Whichever of ChoosePlayer or the end of the fill
	/// sees it first clears it and hides the loading panel.
	/// </summary>
	private bool isPlayerFilling;

	private void Awake()
	{
		runtime = this;
		// Developer mode uses the profiles loader and listens to the name input. Start handles the
		// non-developer loader.
		if (MenuControllerEditor.runtime != null && MenuControllerEditor.runtime.isDeveloper)
		{
			characterPrefab = MenuControllerEditor.runtime.profiles_CL.GetComponent<CharacterLoader>();
			EventDelegate.Add(nameLabel.transform.parent.GetComponent<UIInput>().onChange, RenameInput);
		}
	}

	private void Start()
	{
		if (!MenuControllerEditor.runtime.isDeveloper)
		{
			characterPrefab = MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>();
			if (GlobalDataKeeper.runtime.selectedProfile == null)
			{
				// This guarantees that selected is not null outside developer mode.
				GlobalDataKeeper.runtime.AddNewProfile();
			}
			selected = GlobalDataKeeper.runtime.selectedProfile;
			selectedCopy = new BaseProfile(selected);
		}
	}

	public void SetCopy()
	{
		selectedCopy = new BaseProfile(selected);
	}

	public void OnEnable()
	{
		if (MenuControllerEditor.runtime != null && MenuControllerEditor.runtime.isDeveloper)
		{
			Init();
			// The shown character is removed before Enable starts refilling the grid.
			characterPrefab.DeleteCharacter(true);
			Enable();
			OpenPanel();
		}
	}

	private void OnDisable()
	{
		if (MenuControllerEditor.runtime != null && MenuControllerEditor.runtime.isDeveloper)
		{
			// The list is written back before the character is removed and the rows are destroyed.
			GlobalDataKeeper.runtime.players = players;
			Refresh();
			CleanPlayersGrid();
		}
	}

	public void OpenPanel()
	{
		Debug.Log("OpenPanel");
		// The shop and inventory toggles follow one-shot flags. Each flag is cleared after its
		// category is opened, so the next open does not repeat it.
		shopBtn.GetComponent<UIToggle>().value = GlobalDataKeeper.runtime.isLoadShop;
		if (GlobalDataKeeper.runtime.isLoadShop)
		{
			shop.ChooseCategory();
			GlobalDataKeeper.runtime.isLoadShop = false;
		}
		inventoryBtn.GetComponent<UIToggle>().value = GlobalDataKeeper.runtime.isLoadInventory;
		if (GlobalDataKeeper.runtime.isLoadInventory)
		{
			inventory.ChooseCategory();
			GlobalDataKeeper.runtime.isLoadInventory = false;
		}
	}

	public void Init()
	{
		runtime = this;
	}

	public void ChooseFirst()
	{
		if (GlobalDataKeeper.runtime.selectedProfile != null)
		{
			ChoosePlayer1(GlobalDataKeeper.runtime.selectedProfile);
		}
	}

	private void Update()
	{
		// In developer mode, EndLoading is called every frame.
		if (MenuControllerEditor.runtime.isDeveloper)
		{
			MenuControllerEditor.runtime.EndLoading();
		}
	}

	public void Enable()
	{
		needToRefill = false;
		// A missing global list becomes a new empty list that is only stored back in OnDisable.
		players = ((GlobalDataKeeper.runtime.players != null) ? GlobalDataKeeper.runtime.players : new List<BaseProfile>());
		StartFillPlayer();
		// An empty name field gets a default base name for AddPlayer.
		if (nameLabel.text == string.Empty)
		{
			nameLabel.transform.parent.GetComponent<UIInput>().value = "player";
		}
		if (players.Count == 0)
		{
			Debug.Log("NONE PLAYERS");
		}
		// The warning shows when there are no profiles or none is selected.
		if (players.Count == 0 || GlobalDataKeeper.runtime.selectedProfile == null)
		{
			profileIncorrect.SetActive(true);
		}
		else
		{
			profileIncorrect.SetActive(false);
		}
	}

	public static LoadingPanelController.LoadingPanelType CheckLoadingType()
	{
		if (ShopEditor.runtime != null && ShopEditor.runtime.isActive)
		{
			return LoadingPanelController.LoadingPanelType.Shop;
		}
		if (InventoryEditor1.runtime != null && InventoryEditor1.runtime.isActive)
		{
			return LoadingPanelController.LoadingPanelType.Inventory;
		}
		if (MapLevelsPanel.runtime != null && MapLevelsPanel.runtime.isActive)
		{
			return LoadingPanelController.LoadingPanelType.MapLevels;
		}
		return LoadingPanelController.LoadingPanelType.Global;
	}

	public void StartFillPlayer()
	{
		// The fill is passed to SetLoading as its callback instead of being started here.
		GlobalDataKeeper.runtime.SetLoading(true, FillPlayerCoroutine, CheckLoadingType());
	}

	public void AddPlayer()
	{
		// A profile is added only if the catalogue has at least one item of each slot type: 1
		// cloth, 2 helmet, 3 shield, 4 sword. Otherwise the method logs and returns with nothing
		// changed.
		bool hasCloth = false;
		bool hasHelmet = false;
		bool hasSword = false;
		bool hasShield = false;
		for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++)
		{
			BaseItem item = GlobalDataKeeper.runtime.items[i];
			if (item.type == 1 && !hasCloth)
			{
				hasCloth = true;
			}
			if (item.type == 2 && !hasHelmet)
			{
				hasHelmet = true;
			}
			if (item.type == 3 && !hasShield)
			{
				hasShield = true;
			}
			if (item.type == 4 && !hasSword)
			{
				hasSword = true;
			}
		}
		if (!hasCloth)
		{
			Debug.Log("No cloth item");
			return;
		}
		if (!hasSword)
		{
			Debug.Log("No sword item");
			return;
		}
		if (!hasShield)
		{
			Debug.Log("No shield item");
			return;
		}
		if (!hasHelmet)
		{
			Debug.Log("No helmet item");
			return;
		}
		// Compare reports whether a name is unused in players, and GetNewName uses it with the
		// typed name as the base.
		string newName = ListUtility.GetNewName(Compare, nameLabel.text);
		BaseProfile baseProfile = new BaseProfile(GlobalDataKeeper.runtime.defaultProfile);
		baseProfile.playerName = newName;
		// The new profile goes just before the selected one. For example, [A,B,C] with B selected
		// becomes [A,new,B,C].
		if (selected != null && players.Count > 0)
		{
			players.Insert(players.IndexOf(selected), baseProfile);
		}
		else
		{
			players.Add(baseProfile);
		}
		GlobalDataKeeper.runtime.selectedProfile = baseProfile;
		selected = baseProfile;
		selectedCopy = new BaseProfile(selected);
		// The four bought lists start from the default profile's arrays, and every hidden
		// catalogue item not yet bought is appended, keeping the lists index-aligned.
		List<BaseItem> boughtItems = new List<BaseItem>();
		List<string> boughtNames = new List<string>();
		List<int> boughtTypes = new List<int>();
		List<int> boughtMults = new List<int>();
		boughtItems.AddRange(baseProfile.itemsBought);
		boughtNames.AddRange(baseProfile.itemsBoughtNames);
		boughtTypes.AddRange(baseProfile.itemsBoughtTypes);
		boughtMults.AddRange(baseProfile.itemsBoughtMults);
		for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++)
		{
			BaseItem hiddenItem = GlobalDataKeeper.runtime.items[i];
			if (hiddenItem == null)
			{
				continue;
			}
			if (hiddenItem.isHidden && !boughtItems.Contains(hiddenItem))
			{
				boughtItems.Add(hiddenItem);
				boughtNames.Add(hiddenItem.itemName);
				boughtTypes.Add(hiddenItem.type);
				boughtMults.Add(hiddenItem.itemMultiplyer);
			}
		}
		List<BaseItem> wearedItems = new List<BaseItem>();
		List<int> wearedMults = new List<int>();
		List<string> wearedNames = new List<string>();
		List<string> wearedTypes = new List<string>();
		wearedItems.AddRange(baseProfile.itemsWeared);
		wearedMults.AddRange(baseProfile.itemsWearedMults);
		wearedNames.AddRange(baseProfile.itemsWearedNames);
		wearedTypes.AddRange(baseProfile.wearedTypes);
		// A bought item of a slot type is added to the worn lists when the profile's getter
		// reports that slot as empty.
		for (int i = 0; i < boughtItems.Count; i++)
		{
			BaseItem boughtItem = boughtItems[i];
			if (boughtItem.type == 1 && baseProfile.getItemCloth() == null)
			{
				wearedTypes.Add("cloth");
				wearedNames.Add(boughtItem.itemName);
				wearedMults.Add(boughtItem.itemMultiplyer);
				wearedItems.Add(boughtItem);
			}
			if (boughtItem.type == 2 && baseProfile.getItemHelmet() == null)
			{
				wearedTypes.Add("helmet");
				wearedNames.Add(boughtItem.itemName);
				wearedMults.Add(boughtItem.itemMultiplyer);
				wearedItems.Add(boughtItem);
			}
			if (boughtItem.type == 3 && baseProfile.getItemShield() == null)
			{
				wearedTypes.Add("shield");
				wearedNames.Add(boughtItem.itemName);
				wearedMults.Add(boughtItem.itemMultiplyer);
				wearedItems.Add(boughtItem);
			}
			if (boughtItem.type == 4 && baseProfile.getItemSword() == null)
			{
				wearedTypes.Add("sword");
				wearedNames.Add(boughtItem.itemName);
				wearedMults.Add(boughtItem.itemMultiplyer);
				wearedItems.Add(boughtItem);
			}
		}
		// The arrays are written back, level progress starts empty, and CheckGameProgress runs on
		// the fresh profile.
		baseProfile.itemsBought = boughtItems.ToArray();
		baseProfile.itemsBoughtMults = boughtMults.ToArray();
		baseProfile.itemsBoughtNames = boughtNames.ToArray();
		baseProfile.itemsBoughtTypes = boughtTypes.ToArray();
		baseProfile.wearedTypes = wearedTypes.ToArray();
		baseProfile.itemsWearedNames = wearedNames.ToArray();
		baseProfile.itemsWearedMults = wearedMults.ToArray();
		baseProfile.itemsWeared = wearedItems.ToArray();
		baseProfile.levelsProgress = new List<BaseProgressElement>();
		baseProfile.CheckGameProgress();
		// The grid is refilled. The new profile is now selectedProfile, so its row gets selected.
		GlobalDataKeeper.runtime.SetLoading(true, FillPlayerCoroutine, CheckLoadingType());
		if (profileIncorrect.activeSelf)
		{
			profileIncorrect.SetActive(false);
		}
	}

	public void RenameInput()
	{
		if (skipRename)
		{
			return;
		}
	}

	public void Rename()
	{
		// Rename updates the profile, the row label and the input field. The input update is
		// wrapped in skipRename.
		if (choosedPlayerElement != null)
		{
			string newName = ListUtility.GetNewName(Compare, nameLabel.text);
			selected.playerName = newName;
			choosedPlayerElement.GetComponent<ListItem>().lbl.text = newName;
			skipRename = true;
			nameLabel.transform.parent.GetComponent<UIInput>().value = newName;
			skipRename = false;
		}
	}

	public void Delete()
	{
		// The removed index is clamped to the new end. For example, deleting C at index 2 from
		// [A,B,C] selects B at index 1, and deleting B from [A,B,C] selects C.
		int index = players.IndexOf(selected);
		players.Remove(selected);
		if (index >= players.Count)
		{
			index = players.Count - 1;
			if (index < 0)
			{
				index = 0;
			}
		}
		if (players.Count > 0)
		{
			selected = players[index];
			selectedCopy = new BaseProfile(selected);
			GlobalDataKeeper.runtime.selectedProfile = players[index];
			GlobalDataKeeper.runtime.SetLoading(true, FillPlayerCoroutine, CheckLoadingType());
			return;
		}
		// With no profiles left, the selection is cleared everywhere, the character and the shop
		// and inventory grids are emptied, the warning is shown and every row is destroyed.
		selected = null;
		selectedCopy = null;
		GlobalDataKeeper.runtime.selectedProfile = null;
		characterPrefab.DeleteCharacter(true);
		ProfileInfo.runtime.Clean();
		shop.ClearGrids();
		inventory.ClearGrids();
		profileIncorrect.SetActive(true);
		int childCount = playersGrid.childCount;
		for (int i = childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.DestroyImmediate(playersGrid.GetChild(i).gameObject);
		}
	}

	public bool Compare(string str)
	{
		// Returns true when no profile already has this name.
		return players.FirstOrDefault((BaseProfile a) => (a.playerName == str)) == null;
	}

	public void FillPlayerCoroutine()
	{
		// The coroutine is started by name, so the string must match FillPlayersGrid.
		StartCoroutine("FillPlayersGrid");
	}

	private void CleanPlayersGrid()
	{
		// Children are destroyed from last to first, so each GetChild index stays valid as the
		// count shrinks.
		int childCount = playersGrid.childCount;
		for (int i = childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.DestroyImmediate(playersGrid.GetChild(i).gameObject);
		}
	}

	private IEnumerator FillPlayersGrid()
	{
		isPlayerFilling = true;
		CleanPlayersGrid();
		int c = 0;
		bool isSelected = false;
		Transform chosenChild = null;
		// With no profiles, the loading panel is hidden at once.
		if (players.Count == 0)
		{
			isPlayerFilling = false;
			GlobalDataKeeper.runtime.SetLoading(false);
			yield break;
		}
		int j = 0;
		while (j < players.Count)
		{
			BaseProfile player = players[j];
			Transform newPlayer = UnityEngine.Object.Instantiate(itemPrefab);
			newPlayer.parent = playersGrid;
			newPlayer.localScale = Vector3.one;
			newPlayer.localPosition = Vector3.zero;
			newPlayer.gameObject.layer = playersGrid.gameObject.layer;
			newPlayer.GetComponent<ListItem>().lbl.text = player.playerName;
			// Rows share toggle group 141, so only one row can be on at a time.
			newPlayer.GetComponent<UIToggle>().group = 141;
			EventDelegate.Add(newPlayer.GetComponent<UIToggle>().onChange, ChoosePlayer);
			newPlayer.gameObject.AddComponent<UIDragScrollView>().scrollView = playersGrid.parent.GetComponent<UIScrollView>();
			// The row name is its index into players. ChoosePlayer parses it back, so row "2" maps
			// to players[2].
			newPlayer.name = c.ToString();
			// With no selected profile the last row is switched on, and otherwise the row of the
			// selected profile is switched on.
			if (GlobalDataKeeper.runtime.selectedProfile == null && c == players.Count - 1)
			{
				newPlayer.GetComponent<UIToggle>().value = true;
				isSelected = true;
				chosenChild = newPlayer;
			}
			else if (GlobalDataKeeper.runtime.selectedProfile == player)
			{
				newPlayer.GetComponent<UIToggle>().value = true;
				isSelected = true;
				chosenChild = newPlayer;
			}
			c++;
			j++;
		}
		// Waiting one frame lets the new rows exist before they are positioned.
		yield return 0;
		// If no row was selected, selected and its copy fall back to the first profile.
		if (!isSelected && players.Count > 0)
		{
			selected = players[0];
			selectedCopy = new BaseProfile(selected);
			FillPlayersGrid();
		}
		// In the same case, the last row is switched on and used as the scroll target.
		if (!isSelected && playersGrid.childCount > 0)
		{
			playersGrid.GetChild(playersGrid.childCount - 1).GetComponent<UIToggle>().value = true;
			chosenChild = playersGrid.GetChild(playersGrid.childCount - 1);
		}
		// The rows are laid out before scrolling to the chosen one.
		ListUtility.Reposition(playersGrid, true);
		if (chosenChild != null)
		{
			ListUtility.ScrollToItem(chosenChild);
		}
		if (isPlayerFilling)
		{
			isPlayerFilling = false;
			GlobalDataKeeper.runtime.SetLoading(false);
		}
	}

	public void ChoosePlayer()
	{
		// Only the toggle turning on acts, and the row turning off in the group is ignored.
		if (UIToggle.current.value)
		{
			choosedPlayerElement = UIToggle.current.transform;
			ListUtility.ScrollToItem(UIToggle.current.transform);
			ChoosePlayer1(players[int.Parse(UIToggle.current.name)]);
			if (isPlayerFilling)
			{
				isPlayerFilling = false;
				GlobalDataKeeper.runtime.SetLoading(false);
			}
		}
	}

	public void ChoosePlayer1(BaseProfile prof)
	{
		// runCount grows on every choice.
		prof.runCount++;
		selected = prof;
		nameLabel.transform.parent.GetComponent<UIInput>().value = selected.playerName;
		List<BaseItem> foundItems = new List<BaseItem>();
		List<string> foundNames = new List<string>();
		// The bought items are rebuilt from their names. Names not found in the catalogue are
		// dropped, so [X,Y,Z] with Y missing becomes [X,Z].
		for (int i = 0; i < selected.itemsBoughtNames.Length; i++)
		{
			string _name = selected.itemsBoughtNames[i];
			BaseItem baseItem = GlobalDataKeeper.runtime.items.FirstOrDefault((BaseItem a) => (a.itemName == _name));
			if (baseItem != null)
			{
				foundItems.Add(baseItem);
				foundNames.Add(_name);
			}
		}
		selected.itemsBought = foundItems.ToArray();
		selected.itemsBoughtNames = foundNames.ToArray();
		selected.CheckWearedItems();
		List<BaseItem> boughtItems = new List<BaseItem>();
		boughtItems.AddRange(selected.itemsBought);
		// Hidden items of types 6, 1, 2, 3 and 4 that are not already bought by name are added.
		// All four arrays are then regenerated from one list so they stay aligned.
		for (int j = 0; j < GlobalDataKeeper.runtime.items.Count; j++)
		{
			BaseItem baseItem = GlobalDataKeeper.runtime.items[j];
			bool isMissing = true;
			if ((baseItem.type == 6 || baseItem.type == 1 || baseItem.type == 2 || baseItem.type == 3 || baseItem.type == 4) && baseItem.isHidden)
			{
				for (int k = 0; k < boughtItems.Count; k++)
				{
					if (boughtItems[k].itemName == baseItem.itemName)
					{
						isMissing = false;
						break;
					}
				}
				if (isMissing)
				{
					boughtItems.Add(baseItem);
				}
			}
		}
		selected.itemsBought = boughtItems.ToArray();
		selected.itemsBoughtNames = boughtItems.Select(a => a.itemName).ToArray();
		selected.itemsBoughtTypes = boughtItems.Select(a => a.type).ToArray();
		selected.itemsBoughtMults = boughtItems.Select(a => a.itemMultiplyer).ToArray();
		// The shop and inventory are flagged for refill, a fresh snapshot is taken, and the
		// character is loaded from it with memory cleared.
		shop.needToRefill = true;
		inventory.needToRefill = true;
		selectedCopy = new BaseProfile(selected);
		WearWeared(null, true);
		ProfileInfo.runtime.Enable();
		GlobalDataKeeper.runtime.selectedProfile = selected;
	}

	public void ClearCloth()
	{
		characterPrefab.RefreshProfileCloth();
	}

	public void CheckCloth()
	{
		ClearCloth();
		selectedCopy = new BaseProfile(selected);
		WearWeared(selectedCopy, false);
		GlobalDataKeeper.runtime.SetLoading(false);
	}

	/// <summary>
	/// Type 0 checks all four slots, and types 1 to 4 check one slot each. A reload happens when
	/// the snapshot has an item in a slot and selected has none or one with a different name. Cloth
	/// reloads behind the loading panel through CheckCloth, and the other slots reload directly
	/// from a new snapshot.
	/// </summary>
	public void CheckWeared(int curType)
	{
		// Nothing is done until a character has a profile.
		if (characterPrefab == null || characterPrefab.profile == null)
		{
			return;
		}
		switch (curType)
		{
		case 0:
			if ((selectedCopy.getItemCloth() != null && (selected.getItemCloth() == null || selectedCopy.getItemCloth().itemName != selected.getItemCloth().itemName)) || (selectedCopy.getItemHelmet() != null && (selected.getItemHelmet() == null || selectedCopy.getItemHelmet().itemName != selected.getItemHelmet().itemName)) || (selectedCopy.getItemShield() != null && (selected.getItemShield() == null || selectedCopy.getItemShield().itemName != selected.getItemShield().itemName)) || (selectedCopy.getItemSword() != null && (selected.getItemSword() == null || selectedCopy.getItemSword().itemName != selected.getItemSword().itemName)))
			{
				selectedCopy = new BaseProfile(selected);
				WearWeared(selectedCopy, false);
			}
			break;
		case 1:
			if (selectedCopy.getItemCloth() != null && (selected.getItemCloth() == null || selectedCopy.getItemCloth().itemName != selected.getItemCloth().itemName))
			{
				GlobalDataKeeper.runtime.SetLoading(true, CheckCloth, CheckLoadingType());
			}
			break;
		case 2:
			if (selectedCopy.getItemHelmet() != null && (selected.getItemHelmet() == null || selectedCopy.getItemHelmet().itemName != selected.getItemHelmet().itemName))
			{
				selectedCopy = new BaseProfile(selected);
				WearWeared(selectedCopy, false);
			}
			break;
		case 3:
			if (selectedCopy.getItemShield() != null && (selected.getItemShield() == null || selectedCopy.getItemShield().itemName != selected.getItemShield().itemName))
			{
				selectedCopy = new BaseProfile(selected);
				WearWeared(selectedCopy, false);
			}
			break;
		case 4:
			if (selectedCopy.getItemSword() != null && (selected.getItemSword() == null || selectedCopy.getItemSword().itemName != selected.getItemSword().itemName))
			{
				selectedCopy = new BaseProfile(selected);
				WearWeared(selectedCopy, false);
			}
			break;
		}
	}

	public void WearWeared(BaseProfile profile = null, bool clearMemory = false, bool showLoading = true)
	{
		// The map info is refreshed even when there is no selection to load.
		UIToggle.current = null;
		if (MapLevelsPanel.runtime != null && MapLevelsPanel.runtime.info != null)
		{
			MapLevelsPanel.runtime.info.UpdateValues();
		}
		if (selected == null || selectedCopy == null)
		{
			return;
		}
		if (characterPrefab.isLoading)
		{
			// Any character load already running is stopped before a new one starts.
			characterPrefab.StopLoading();
		}
		if (clearMemory)
		{
			characterPrefab.DeleteCharacter(true);
		}
		// Without an explicit profile, the snapshot is loaded.
		characterPrefab.profile = (profile ?? selectedCopy);
		// The loading panel path frees memory once the panel shows. The other path notifies
		// UIController when the character has loaded.
		if (showLoading)
		{
			characterPrefab.StartLoading_panel(false);
			GlobalDataKeeper.runtime.loadingPanelShown += ClearMem;
		}
		else
		{
			characterPrefab.EventCharacterLoaded += UIController.runtime.OnProfileCharacterLoaded;
			characterPrefab.StartLoading();
		}
	}

	private void ClearMem()
	{
		// Unused assets are unloaded, then a garbage collection is forced.
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public void ClosePanel()
	{
	}

	public void Refresh()
	{
		// The shown character is deleted and CharacterElement is cleaned.
		characterPrefab.DeleteCharacter(true);
		CharacterElement.Clean();
	}

	public void Save()
	{
	}
}
