/*
 * Builds two NGUI toggle lists, one of enemies and one of player profiles, and loads the chosen
 * pair into two character loaders. Enable and FillLists only raise a flag, and Update starts both
 * fill coroutines once the object is active in the hierarchy. Each fill rebuilds its rows and
 * marks the entry its loader already holds. Choosing a row maps the row's name back to a list
 * entry. The first choice after a fill only arms the reload flag, and later choices open the
 * loading panel, whose callback reloads both loaders.
 */
using UnityEngine;
using System.Collections;

public class MapLevelsDCP : MonoBehaviour {
	public Transform profileGrid;
	public Transform enemyGrid;
	
	public Transform profilePrefab;
	public Transform enemyPrefab;

	/// <summary>
	/// Makes Enable fill the lists only the first time it is called; later refreshes must call
	/// FillLists.
	/// </summary>
	bool isEnabled;

	/// <summary>
	/// Cleared by each fill so the row selected during the rebuild does not trigger a reload; once
	/// set, each new pick goes through the loading panel.
	/// </summary>
	bool shouldReloadProfile;
	bool shouldReloadEnemy;

	/// <summary>
	/// Defers filling to Update because coroutines cannot start while the GameObject is inactive.
	/// </summary>
	bool needToFill;

	BaseEnemy chosenEnemy;
	BaseProfile chosenProfile;

	CharacterLoader enemyCL;
	CharacterLoader profileCL;

	void Start()
	{
		profileCL = MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>();
		enemyCL = MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>();
	}

	public void Enable()
	{
		if(!isEnabled)
		{
			isEnabled = true;
			FillLists();
		}
	}

	public void FillLists()
	{
		needToFill = true;
	}

	void Update()
	{
		if(needToFill && gameObject.activeInHierarchy)
		{
			needToFill = false;
			// Both coroutines run side by side, each yielding every seventh row.
			StartCoroutine("FillEnemies");
			StartCoroutine("FillProfiles");
		}
	}

	IEnumerator FillEnemies()
	{
		shouldReloadEnemy = false;
		
		Transform chosenChild = null;
		
		int count = enemyGrid.childCount;
		// Walks backwards so that destroying a child never shifts the index of a child still to be
		// removed.
		for(int i = count - 1; i >= 0; i--)
		{
			DestroyImmediate(enemyGrid.GetChild(i).gameObject);
		}
		
		bool isShown = false;
		
		for(int i = 0; i < GlobalDataKeeper.runtime.enemies.Count; i++)
		{
			Transform trans = Instantiate(enemyPrefab) as Transform;
			trans.parent = enemyGrid;
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;
			trans.GetComponent<UIToggle>().startsActive = false;
			// A shared group number makes the enemy toggles mutually exclusive; profiles use a
			// different group.
			trans.GetComponent<UIToggle>().group = 330;
			EventDelegate.Add(trans.GetComponent<UIToggle>().onChange, OnEnemyChosen);
			if(GlobalDataKeeper.runtime.enemies[i] == enemyCL.enemy)
			{
				trans.GetComponent<UIToggle>().value = true;
				isShown = true;
				chosenChild = trans;
			}
			
			trans.gameObject.GetComponent<UIDragScrollView>().scrollView = enemyGrid.parent.GetComponent<UIScrollView>();

			BaseEnemy en = GlobalDataKeeper.runtime.enemies[i];
			// Example: armour 10, shieldArmor 4, attackPower 6 gives (20 + 4 + 6) / 4 = 7.5, shown
			// as 8.
			float enemyRating = (en.armour * 2 + en.shieldArmor + en.attackPower)/4.0f;
			
			trans.GetComponent<ListItem>().value_lbl.text = Mathf.RoundToInt(enemyRating).ToString();
			
			trans.GetComponent<ListItem>().lbl.text = GlobalDataKeeper.runtime.enemies[i].enemyName;
			
			// The row name is the list index that OnEnemyChosen parses back, so rows must match
			// the order of enemies.
			trans.name = i.ToString();
			
			// Yields after rows 0, 7, 14 and so on, spreading a long list over several frames.
			if(i%7 == 0)
			{
				yield return 0;
			}
		}
		// Sets the reload flag before selecting the first row, so this fallback choice does load
		// the new enemy.
		if(!isShown && enemyGrid.childCount > 0)
		{
			shouldReloadEnemy = true;
			enemyGrid.GetChild(0).GetComponent<UIToggle>().value = true;
			chosenChild = enemyGrid.GetChild(0);
		}
		
		ListUtility.Reposition(enemyGrid, true);
		
		if(chosenChild != null)
		{
			ListUtility.ScrollToItem(chosenChild);
		}
	}
	
	public void OnEnemyChosen()
	{
		if(UIToggle.current.value)
		{
			ListUtility.ScrollToItem(UIToggle.current.transform);
			
			chosenEnemy = GlobalDataKeeper.runtime.enemies[int.Parse(UIToggle.current.gameObject.name)];
			
			// Cleared once the row has been read, so later code cannot reuse this toggle as the
			// current one.
			UIToggle.current = null;

			if(shouldReloadEnemy)
			{
				GlobalDataKeeper.runtime.SetLoading(true, ChooseEnemy, LoadingPanelController.LoadingPanelType.MapLevels);
			}
			else
			{
				ChooseEnemy();
				shouldReloadEnemy = true;
			}
		}
	}

	public void ChooseEnemy()
	{
		if(shouldReloadEnemy)
		{
			// Saved before the loaders are reset and written back afterwards, so only the enemy
			// changes.
			BaseProfile profile = profileCL.profile;
			
			enemyCL.DeleteCharacter(true);
			enemyCL.enemy = chosenEnemy;
			enemyCL.StopLoading();
			profileCL.StopLoading();
			profileCL.profile = profile;
			
			enemyCL.StartLoading_panel(false);
			profileCL.StartLoading_panel(false);
			
			// Hides the loading panel again once both loaders have restarted.
			GlobalDataKeeper.runtime.SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global);
		}
	}

	IEnumerator FillProfiles()
	{
		shouldReloadProfile = false;
		
		Transform chosenChild = null;
		
		int count = profileGrid.childCount;
		for(int i = count - 1; i >= 0; i--)
		{
			DestroyImmediate(profileGrid.GetChild(i).gameObject);
		}
		
		bool isShown = false;
		
		for(int i = 0; i < GlobalDataKeeper.runtime.players.Count; i++)
		{
			Transform trans = Instantiate(profilePrefab) as Transform;
			trans.parent = profileGrid;
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;
			trans.GetComponent<UIToggle>().startsActive = false;
			trans.GetComponent<UIToggle>().group = 350;
			EventDelegate.Add(trans.GetComponent<UIToggle>().onChange, OnProfileChosen);
			if(GlobalDataKeeper.runtime.players[i] == profileCL.profile)
			{
				trans.GetComponent<UIToggle>().value = true;
				isShown = true;
				chosenChild = trans;
			}
			
			trans.gameObject.GetComponent<UIDragScrollView>().scrollView = profileGrid.parent.GetComponent<UIScrollView>();
			trans.GetComponent<ListItem>().lbl.text = GlobalDataKeeper.runtime.players[i].playerName;
			
			BaseProfile pr = GlobalDataKeeper.runtime.players[i];
			float profileRating = (pr.getItemCloth().itemMultiplyer + pr.getItemHelmet().itemMultiplyer + 
			                       pr.getItemShield().itemMultiplyer + pr.getItemSword().itemMultiplyer)/4.0f;
			
			trans.GetComponent<ListItem>().value_lbl.text = Mathf.RoundToInt(profileRating).ToString();
			
			trans.name = i.ToString();
			
			if(i%7 == 0)
			{
				yield return 0;
			}
		}
		if(!isShown && profileGrid.childCount > 0)
		{
			// Only startsActive is set here, and the reload flag stays false, so this fallback
			// does not reload the profile.
			profileGrid.GetChild(0).GetComponent<UIToggle>().startsActive = true;
			chosenChild = profileGrid.GetChild(0);
		}
		
		ListUtility.Reposition(profileGrid, true);
		
		if(chosenChild != null)
		{
			ListUtility.ScrollToItem(chosenChild);
		}
	}
	
	public void OnProfileChosen()
	{
		if(UIToggle.current.value)
		{
			ListUtility.ScrollToItem(UIToggle.current.transform);

			chosenProfile = GlobalDataKeeper.runtime.players[int.Parse(UIToggle.current.gameObject.name)];

			// Counts every selection, including the one made while the list is filled.
			chosenProfile.runCount++;

			// Unhooks the old profile's progress callback before switching, so only the selected
			// profile updates the slider; selectedProfile must already be set.
			GlobalDataKeeper.runtime.selectedProfile.onChangeProgress = null;
			GlobalDataKeeper.runtime.selectedProfile = chosenProfile;
			GlobalDataKeeper.runtime.selectedProfile.onChangeProgress = MapLevelsPanel.runtime.SetProgressSliderValue;
			
			UIToggle.current = null;
			
			if(shouldReloadProfile)
			{
				GlobalDataKeeper.runtime.SetLoading(true, ChooseProfile, LoadingPanelController.LoadingPanelType.MapLevels);
			}
			else
			{
				ChooseProfile();
				shouldReloadProfile = true;
			}
		}
	}
	
	public void ChooseProfile()
	{
		if(shouldReloadProfile)
		{
			// Kept across the reset so that only the profile changes.
			BaseEnemy enemy = enemyCL.enemy;
			profileCL.DeleteCharacter(true);
			profileCL.profile = chosenProfile;
			enemyCL.StopLoading();
			profileCL.StopLoading();
			enemyCL.enemy = enemy;
			enemyCL.StartLoading_panel(false);
			profileCL.StartLoading_panel(false);
			
			GlobalDataKeeper.runtime.SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global);
		}
	}
	
	public void SaveEnemyAtLevel()
	{
		// Writes the loaded enemy's name into the current level only when both are present.
		if(enemyCL.enemy != null && ML_SavedInfoHelper.runtime.level != null)
		{
			ML_SavedInfoHelper.runtime.level.enemyName = enemyCL.enemy.enemyName;
		}
	}
}
