/*
 * Switches the menu scene between its campaign and network duel setups and runs the duel
 * handshake. PanelEntered hides the campaign fighters, shows the duel pair, loads the player into
 * fighter1 and points GameplayController at the duel pair. CreateGame or JoinGame starts
 * networking, and Connected sends this player's equipment to the peer. LoadEnemy builds the
 * opponent into fighter2, and EnemyLoaded starts the fight once both flags are set. Back and
 * BackFromScene undo PanelEntered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class PvPPanel : MonoBehaviour {

	/// <summary>
	/// Set in Awake; other scripts reach the panel through this, so only one instance should exist.
	/// </summary>
	public static PvPPanel runtime;

	public GamePlayFighters pve_fighters;
	public GamePlayFighters pvp_fighters;
	public GameObject anchorRight;

	// Состояние ---------->
	public bool isActive;
	// <-------------- Состояние

	// Отношение противника( первый переключил панель или не загрузил профиль) -->
	[HideInInspector] public bool isOpponentReady;
	[HideInInspector] public bool isProfileReady;
	// <-- Отношение противника( первый переключил панель или не загрузил профиль)

	#region Awake, Start, ...
	void Awake () {
		runtime = this;
	}

	void Start()
	{
	}

	/// <summary>
	/// isActive simply mirrors whether the panel's GameObject is enabled.
	/// </summary>
	void OnEnable() {
		isActive = true;
	}

	void OnDisable() {
		isActive = false;
	}

	public void PanelEntered()
	{
		// Уничтожить NPC ---------->
		pve_fighters.fighter1.character.DeleteCharacter(true);
		pve_fighters.gameObject.SetActive(false);
		// <-------------- Уничтожить NPC

		// Панель Pvp ---------->
		pvp_fighters.gameObject.SetActive(true);

		// Player Character ------------------->
		pvp_fighters.fighter1.GetComponent<CharacterLoader>().profile = GlobalDataKeeper.runtime.selectedProfile;

		CharacterLoader loader = pvp_fighters.fighter1.GetComponent<CharacterLoader>();
		// The handler is attached before StartLoading, so a load that finishes during that call
		// still reaches UIController.
		loader.EventCharacterLoaded += UIController.runtime.OnProfileCharacterLoaded;
		loader.StartLoading();
		// <-- Player Character -------------------

		// GameplayController ---------->
		GameplayController.runtime.fighters = pvp_fighters;
		GameplayController.runtime.isPvP = true;
		// <--------------  GameplayController

		// Скрываем(ну и отключаем) DCP и anchorRight ---------->
		if ( GlobalDataKeeper.runtime.dcpPlay != null ) {
			GlobalDataKeeper.runtime.dcpPlay.gameObject.SetActive(false);
		}

		if ( anchorRight != null ) {
			anchorRight.SetActive(false);
		}
		// <--------------  Скрываем(ну и отключаем) DCP и anchorRight
	}
	#endregion

	#region Login, Disconnect, RPC
	// Create
	public void CreateGame()
	{
		NetworkController.runtime.StartSendingIP();
	}

	// Join
	public void JoinGame() {
		NetworkController.runtime.StartReceivingIP();
	}
		
	public void Connected() {
		List<string> fighterItems = new List<string>();

		// IndexOf returns -1 when a slot type is absent, so the profile must have a worn cloth,
		// helmet, shield and sword entry for these four lookups to succeed.
		fighterItems.Add(GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames[GlobalDataKeeper.runtime.selectedProfile.wearedTypes.ToList().IndexOf("cloth")]);
		fighterItems.Add(GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames[GlobalDataKeeper.runtime.selectedProfile.wearedTypes.ToList().IndexOf("helmet")]);
		fighterItems.Add(GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames[GlobalDataKeeper.runtime.selectedProfile.wearedTypes.ToList().IndexOf("shield")]);
		fighterItems.Add(GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames[GlobalDataKeeper.runtime.selectedProfile.wearedTypes.ToList().IndexOf("sword")]);

		for (int i=0; i<GlobalDataKeeper.runtime.selectedProfile.itemsBought.Length; i++)
		{
			// Only bought items of type Shirt or Ability are sent. For example, bought items typed
			// Shirt, Sword and Ability add two names after the four worn ones.
			if ( GlobalDataKeeper.runtime.selectedProfile.itemsBought[i].type == (int) ShopSlot.ItemType.Shirt ||
			     GlobalDataKeeper.runtime.selectedProfile.itemsBought[i].type == (int) ShopSlot.ItemType.Ability )
			{
				fighterItems.Add(GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames[i]);
			}
		}

		// The list order is fixed: cloth, helmet, shield, sword, then every bought Shirt and Ability. The
		// receiving side gets one string from arrayToString, so it has to read the entries in this
		// same order.
		NetworkController.runtime.netView.RPC( "SetOpponent", RPCMode.Others, SQLSaver.arrayToString(fighterItems.ToArray()));
	}
	#endregion

	#region Loading
	public void LoadEnemy(BaseProfile profile) {
		pvp_fighters.fighter2.GetComponent<CharacterLoader>().profile = profile;
		pvp_fighters.fighter2.GetComponent<CharacterLoader>().StartLoading_panel(false);

		// EnemyLoaded runs when the loading panel is about to hide, so it fires only after the
		// opponent's character has finished loading.
		GlobalDataKeeper.runtime.loadingPanelBeforeHiding += EnemyLoaded;
	}

	public void EnemyLoaded() {
		isProfileReady = true;
		// The peer is told first, so that whichever side finishes second sees the other as ready.
		NetworkController.runtime.netView.RPC("OpponentReady", RPCMode.Others);

		// If the peer is still loading, a local loading panel is shown and this side waits.
		if ( !isOpponentReady ) { // Необходимо выводить панель загрузки
			GlobalDataKeeper.runtime.SetLoading(true,null,globalLoadingPanel:false);
		} else { // Начать fight
			EnterFight();
		}
	}
	#endregion

	#region EnterFight
	public void RestartFight(){
		// The fight starts locally, and then the same method is called on the peer, so both sides
		// reset together.
		EnterFight();
		NetworkController.runtime.netView.RPC( "EnterFight", RPCMode.Others);
	}

	public void EnterFight() {
		MenuControllerEditor.runtime.fightToggle.value = true;
		MapLevelsPanel.runtime.fightPanel.SetActive(true);
		GameplayController.runtime.gpInterface.bf_panelToggle_PvP.value = true;
		GameplayController.runtime.isPvP = true; 
		FightTestEditor.runtime.SetEnable();

		// General UI 
		GameplayController.runtime.fighters.fighter1.curHealth = 100;
		GameplayController.runtime.fighters.fighter2.curHealth = 100;
		GameplayController.runtime.LifebarUpdate(GameplayController.runtime.fighters.fighter1.gameObject);
		GameplayController.runtime.LifebarUpdate(GameplayController.runtime.fighters.fighter2.gameObject);

	}
	#endregion

	#region Disconnect
	public void ExitFight(bool isFromNetwork = false) {
		// The fight ends without a result, as a campaign fight's exit does.
		GameplayController.runtime.StopFight();
		NetworkController.runtime.StopNetworking();
	}
	#endregion

	#region Gameplaying
	public void Back() {
		// Only the opponent's character is removed here. The player's fighter1 is left in place.
		pvp_fighters.fighter2.GetComponent<CharacterLoader>().DeleteCharacter();
		pvp_fighters.gameObject.SetActive(false);
		pve_fighters.gameObject.SetActive(true);

		ProfileFighter pf = pve_fighters.profileFighter;
		pf.GetComponent<CharacterLoader>().profile = GlobalDataKeeper.runtime.selectedProfile;
		// The campaign fighter is reloaded with the selected profile, moved to the main-menu hero
		// position, and the loading panel is hidden last.
		pf.GetComponent<CharacterLoader>().shouldUseForceLoadingType = false;

		GameplayController.runtime.fighters = pve_fighters;
		GameplayController.runtime.isPvP = false;

		if ( GlobalDataKeeper.runtime.dcpPlay != null ) {
			GlobalDataKeeper.runtime.dcpPlay.gameObject.SetActive(true);
		}
		if ( anchorRight != null ) {
			anchorRight.SetActive(true);
		}

		pf.transform.position = UIController.runtime.MainMenuHeroPosition.position;
		pf.transform.rotation = UIController.runtime.MainMenuHeroPosition.rotation;


		CharacterLoader loader = pf.GetComponent<CharacterLoader>();
		loader.EventCharacterLoaded += UIController.runtime.OnProfileCharacterLoaded;
		loader.StartLoading(); 

		GlobalDataKeeper.runtime.SetLoading(false,null,globalLoadingPanel:false);
	}
	#endregion
 
	public void BackFromScene() {
		// Unlike Back, both duel characters are deleted and the campaign fighter is not reloaded
		// or moved; only its profile is assigned.
		pvp_fighters.fighter1.GetComponent<CharacterLoader>().DeleteCharacter(true);
		pvp_fighters.fighter2.GetComponent<CharacterLoader>().DeleteCharacter(true);
		pvp_fighters.gameObject.SetActive(false);
		pve_fighters.gameObject.SetActive(true);

		pve_fighters.profileFighter.GetComponent<CharacterLoader>().profile = GlobalDataKeeper.runtime.selectedProfile;

		GameplayController.runtime.fighters = pve_fighters;
		GameplayController.runtime.isPvP = false;

		if ( GlobalDataKeeper.runtime.dcpPlay != null ) {
			GlobalDataKeeper.runtime.dcpPlay.gameObject.SetActive(true);
		}
		if ( anchorRight != null ) {
			anchorRight.SetActive(true);
		}
	}
}
