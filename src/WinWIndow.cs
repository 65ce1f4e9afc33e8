/*
 * Builds the post-fight result window for a map level. It records win statistics, chooses the
 * prize list and marks the level passed or queues it for saving. When the AF flow is in use, it
 * then grants prizes into the profile, lists new item prizes as toggles and shows given and owned
 * amounts. Fill drives these steps in that order: the virtual GetPrizes fills prizes, GetPrize
 * applies one item, recursing into packs, and adds to the give counters, and UpdateInfo writes
 * those counters to the labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class WinWIndow : MonoBehaviour {
	public Transform giveItemPrefab;
	public Transform giveItemsGrid;
	public ProfileInfo giveInfo;
	public ProfileInfo haveInfo;
	public UIForwardEvents closeButton;
	public int toggleRootNum;

	/// <summary>
	/// Set when a for-money prize is worth offering; decides where the close button leads.
	/// </summary>
	protected bool forMoneyExist = false;
	/// <summary>
	/// Amounts granted by this Fill, shown in giveInfo; they rise even when isGetPrizes is off, so
	/// the window can show prizes not added to the profile.
	/// </summary>
	protected int giveGold = 0;
	protected int giveSilver = 0;
	protected int giveMedals = 0;
	protected int giveLife = 0;
	protected int giveEnergy = 0;

	/// <summary>
	/// Collects the equipment granted in this Fill; cleared at its start and passed to
	/// WearBestItems at its end.
	/// </summary>
	public static List<BaseItem> newItems = new List<BaseItem>();

	/// <summary>
	/// Medal total captured in Fill before medal prizes are added; -1 until a Fill gets that far.
	/// </summary>
	public static int prevMedalsCount = -1;

	/// <summary>
	/// Stays null until GetPrizes runs, so FillRecom depends on a Fill that got past its early
	/// returns.
	/// </summary>
	protected List<Prize> prizes;

	/// <summary>
	/// Counters change only for games started from the menu, but the prize list is chosen in any
	/// case. isCurrentLevelPassed, set by Fill beforehand, selects second-win counters and prizes.
	/// </summary>
	public virtual void GetPrizes() {
		prizes = new List<Prize>();
		if(GlobalDataKeeper.runtime.gameStartedFromMenu){ // только when started from menu
			if(!GameplayController.runtime.isCurrentLevelPassed){
				GlobalDataKeeper.runtime.selectedProfile.gameProgress.winFirstCount++;
			}else{
				GlobalDataKeeper.runtime.selectedProfile.gameProgress.winSecFightsCount++;
			}
			if(ML_SavedInfoHelper.runtime.level!=null){
				BaseProgressElement bpe = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);

				// Climbs through every ancestor progress element so parent levels also gain the
				// win and refresh their averages.
				while(bpe!=null){
					bpe.stats.wins++;
					
					bpe.lastFightStats.fightStatus = "WIN";
					
					if(GameplayController.runtime.isCurrentLevelPassed){
						bpe.stats.secWins++;
						
						bpe.lastFightStats.fightStatus = "WIN_N";
					}
					bpe.CheckAverage();
					bpe = bpe.parent;
				}
			}
			// Each worn item's shop record gets a win; among bought items only type 6 ones do.
			for(int i = 0; i<GlobalDataKeeper.runtime.selectedProfile.itemsWeared.Length; i++){
				var weared = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == 
				                                                                              GlobalDataKeeper.runtime.selectedProfile.itemsWeared[i].itemName);
				if(weared!=null){
					weared.winFights++;
				}
			}
			for(int i = 0; i<GlobalDataKeeper.runtime.selectedProfile.itemsBought.Length; i++){
				var bought = GlobalDataKeeper.runtime.selectedProfile.itemsBought[i];
				if(bought.type == 6){
					var boughtInfo = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == 
					                                                                              GlobalDataKeeper.runtime.selectedProfile.itemsBought[i].itemName);
					if(boughtInfo!=null){
						boughtInfo.winFights++;
					}
				}
			}
		}
		// Fill has already returned when the level is null, so it is set here.
		prizes.AddRange(GameplayController.runtime.isCurrentLevelPassed ? ML_SavedInfoHelper.runtime.level.secondWinPrizes : ML_SavedInfoHelper.runtime.level.winPrizes);
	}

	/// <summary>
	/// Entry point after a fight; returns with nothing changed for a test map, no current level, or
	/// survival mode.
	/// </summary>
	public void Fill() {
		if(MapLevelsPanel.runtime!=null&&MapLevelsPanel.runtime.isTest){
			return;
		}
		if(ML_SavedInfoHelper.runtime.level==null){
			return;
		}
		if(GameplayController.runtime.IsSurvivalMode){
			return;
		}

		prevMedalsCount = GlobalDataKeeper.runtime.selectedProfile.medalsCount;
		newItems.Clear();
		BaseProgressElement thisLevel = GlobalDataKeeper.runtime.selectedProfile.levelsProgressDict[ML_SavedInfoHelper.runtime.level.id];

		// Read before PassLevel runs below, so it tells whether the level was already won before
		// this fight; that drives second-win counters and prizes.
		GameplayController.runtime.isCurrentLevelPassed = thisLevel.passed;
		GlobalDataKeeper.runtime.secondWin = GameplayController.runtime.isCurrentLevelPassed;
		GetPrizes();
		if(this is LooseWindow){
			GameplayController.runtime.isCurrentLevelLost = true;
		}else{
			GameplayController.runtime.isCurrentLevelLost = false;
		}

		// Empties prizes when the level disables the set that applies: loss prizes on a loss,
		// second-win prizes once passed, first-win prizes otherwise.
		if(((GameplayController.runtime.isCurrentLevelLost && !ML_SavedInfoHelper.runtime.level.giveLoosePrizes) ||
			(GameplayController.runtime.isCurrentLevelPassed && !ML_SavedInfoHelper.runtime.level.giveSecWinPrizes) ||
			(!GameplayController.runtime.isCurrentLevelPassed && !ML_SavedInfoHelper.runtime.level.giveWinPrizes))){
			prizes.Clear();
		}
		

		// Only a win under the level controller or ML menu mode passes the level, first noting
		// whether the parent was already passed; other cases just queue the level for saving.
		if(LevelControllerNew.runtime!=null || MenuControllerEditor.runtime.isML){
			if(!(this is LooseWindow)){
				if(thisLevel.parent!=null&&thisLevel.parent.passed){
					GlobalDataKeeper.runtime.wasTournamentWon = true;
				}else{
					GlobalDataKeeper.runtime.wasTournamentWon = false;
				}
				thisLevel.PassLevel(true);
			}else{
				MapLevelsPanel.levelsToSave.Add(thisLevel);
			}
		}else{
			MapLevelsPanel.levelsToSave.Add(thisLevel);
		}

		// Without the AF flow the window stops here: nothing is granted, listed or worn and the
		// labels keep old values.
		if(!GameplayController.runtime.isAFUsing){
			return;
		}
		ClearGiveCounters();
		forMoneyExist = false;
		int count = giveItemsGrid.childCount;
		// Back to front with DestroyImmediate so childCount reaches 0 at once, which the check
		// below needs.
		for(int i = count-1; i>=0; i--){
			DestroyImmediate(giveItemsGrid.GetChild(i).gameObject);
		}
		if(giveItemsGrid.childCount == 0 && prizes.Count>0){

			for(int i= 0; i<prizes.Count; i++){
				BaseItem newItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a=>a.id == prizes[i].itemId);
				if(!prizes[i].isForMoney){
					// Only item prizes of these Common.itemType entries get a toggle in the grid.
					if(prizes[i].itemType == Common.itemType[1] || prizes[i].itemType == Common.itemType[2] || 
						prizes[i].itemType == Common.itemType[3] || prizes[i].itemType == Common.itemType[4] || 
						prizes[i].itemType == Common.itemType[6] || prizes[i].itemType == Common.itemType[0]){
						
						// Picks the item of the same type as the one worn in the prize's slot with
						// the lowest multiplier still above the worn one; e.g. worn 3 and
						// candidates 2, 5, 4 give 4.
						if(prizes[i].itemId == "Better Item"){
							BaseItem weared = GlobalDataKeeper.runtime.selectedProfile.itemsWeared[(GlobalDataKeeper.runtime.selectedProfile.wearedTypes.ToList().IndexOf(prizes[i].itemType))];
							for(int h = 0; h < GlobalDataKeeper.runtime.items.Count; h++){							
								BaseItem lootItem = GlobalDataKeeper.runtime.items[h];
								if(lootItem.type == weared.type && lootItem.itemMultiplyer > weared.itemMultiplyer){ // если одна одежда и лучше
									if(newItem==null||lootItem.itemMultiplyer<newItem.itemMultiplyer){ // из всех лутовых выбираем подходящую
										newItem = lootItem;
									}
								}
							}
						}
						// Owned items get no entry; each entry is named after its prize index.
						if(newItem!=null && !GlobalDataKeeper.runtime.selectedProfile.itemsBought.Contains(newItem)){
							Transform newGiveItem = (Transform)Instantiate(giveItemPrefab);
							newGiveItem.parent = giveItemsGrid;
							newGiveItem.localScale = Vector3.one;
							newGiveItem.localPosition = new Vector3(0, 0, -10);
							newGiveItem.GetComponent<UIToggle>().group = 3001;
							newGiveItem.GetComponent<WinGiveItem>().item = newItem;
							newGiveItem.GetComponent<WinGiveItem>().itemMult.text = newItem.itemMultiplyer.ToString();
							newGiveItem.GetComponent<WinGiveItem>().itemName.text = newItem.itemName;
							Common.SetSprite(newGiveItem.GetComponent<WinGiveItem>().picture, newItem.spriteName);
							newGiveItem.GetComponent<WinGiveItem>().itemType = prizes[i].itemType;
							newGiveItem.name = i.ToString();
						}

					}
				}
				
				if(!prizes[i].isForMoney){
					// itemType[8] prizes add to medals directly; premium accounts get 1.3×
					// rounded, e.g. 10 becomes 13.
					if(prizes[i].itemType!=Common.itemType[8]){
						GetPrize(newItem, prizes[i]);
					}else{
						int addMedals = SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount? (int)Mathf.Round(prizes[i].count * 1.3f) : prizes[i].count;
						if(GameplayController.runtime.isGetPrizes){
							GlobalDataKeeper.runtime.selectedProfile.medalsCount += addMedals;
							GameplayController.runtime.fighters.profileFighter.profileStats.medals += addMedals;
						}
						giveMedals += addMedals;
					}
				}

				// Only the first qualifying prize matters: Better Item always counts, otherwise an
				// unowned item counts if the prize forces the offer, it is affordable in silver
				// (priceValue 1) or gold (priceValue 2), or priceValue is 3.
				if(prizes[i].isForMoney && !forMoneyExist){
					if(prizes[i].itemId == "Better Item"){
						forMoneyExist = true;
					}else if(newItem!=null && !GlobalDataKeeper.runtime.selectedProfile.itemsBought.Contains(newItem)){
						if(prizes[i].isShowBuyMoney || 
						   (newItem.priceValue == 1 && GameplayController.runtime.fighters.profileFighter.profileStats.silver>=newItem.price ||
						 (newItem.priceValue == 2 && GameplayController.runtime.fighters.profileFighter.profileStats.gold>=newItem.price) ||
						 	newItem.priceValue == 3)){
							forMoneyExist = true;
						}
					}
				}
			}
			ListUtility.Reposition(giveItemsGrid, true);
		}
		// Leads to the recommendations toggle only if such a prize exists and the level allows
		// that panel or its info is missing.
		if(forMoneyExist){
			if(ML_SavedInfoHelper.runtime==null || ML_SavedInfoHelper.runtime.level==null || ML_SavedInfoHelper.runtime.level.useAFRecommendationsPanel){
				closeButton.target = GameplayController.runtime.gpInterface.recomToggle;
			} else closeButton.target = GameplayController.runtime.gpInterface.exitToMainButton;
		} else closeButton.target = GameplayController.runtime.gpInterface.exitToMainButton;
		GlobalDataKeeper.runtime.selectedProfile.WearBestItems(newItems);
		UpdateInfo();
	}
	/// <summary>
	/// Equipment types join the profile, type 5 adds potions, type 7 adds currency and type 0
	/// recurses into each pack item with the same prize, so its count multiplies every contained
	/// item.
	/// </summary>
	private void GetPrize(BaseItem newItem, Prize prize) {
		if(newItem==null){
			return;
		}
		if(newItem.type == 1 || newItem.type == 2 || 
		   newItem.type == 3 || newItem.type == 4 || newItem.type == 6 ){
			// Equipment is granted once; names already bought are skipped. The four parallel
			// itemsBought arrays each grow by one so they stay index-aligned.
			if(GameplayController.runtime.isGetPrizes&& !GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames.Contains(newItem.itemName)){
				newItems.Add(newItem);
				newItem.isNew = true;
				List<BaseItem> newBoughtItems = GlobalDataKeeper.runtime.selectedProfile.itemsBought.ToList();
				newBoughtItems.Add(newItem);
				GlobalDataKeeper.runtime.selectedProfile.itemsBought = newBoughtItems.ToArray();
				List<int> newBoughtItemsMults = GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults.ToList();
				newBoughtItemsMults.Add(newItem.itemMultiplyer);
				GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults = newBoughtItemsMults.ToArray();
				List<string> newBoughtItemsNames = GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames.ToList();
				newBoughtItemsNames.Add(newItem.itemName);
				GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames = newBoughtItemsNames.ToArray();
				
				List<int> newBoughtItemsTypes = GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes.ToList();
				newBoughtItemsTypes.Add(newItem.type);
				GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes = newBoughtItemsTypes.ToArray();
				ItemInfo boughtItemInfo = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a=>a.itemName == newItem.itemName);
				if(boughtItemInfo!=null){
					boughtItemInfo.boughtTime = DateTime.UtcNow.ToString();
					boughtItemInfo.unlockType = "Free";
				}
				// An item that unlocks the full version sets the flag, refreshes build info and
				// saves the config.
				if(!GlobalDataKeeper.runtime.selectedProfile.fullVersionBought){
					if(newItem.isUnlockFullVersion || newItem.id == GlobalDataKeeper.runtime.fullVersionItemID){
						GlobalDataKeeper.runtime.selectedProfile.fullVersionBought = true;
						MenuControllerEditor.runtime.SetBuildInfo();
						GlobalDataKeeper.runtime.SaveCurConfig();
					}
				}
				if(MenuPlayController.runtime!=null) MenuPlayController.runtime.inventoryNew.SetActive(true);
			}
		} else if(newItem.type == 5){
			// e.g. reserved 2 and prize count 3 give 6; an item flagged both energy and health
			// adds to both.
			int newCount = newItem.reserved*prize.count;
			if(newItem.isEnergy){
				if(GameplayController.runtime.isGetPrizes){
					GlobalDataKeeper.runtime.selectedProfile.energyPotions += newCount;
					GameplayController.runtime.fighters.profileFighter.profileStats.energy += newCount;
				}
				giveEnergy += newCount;
			}
			if(newItem.isHealth){
				if(GameplayController.runtime.isGetPrizes){
					GlobalDataKeeper.runtime.selectedProfile.healthPotions += newCount;
					GameplayController.runtime.fighters.profileFighter.profileStats.life += newCount;
				}
				giveLife += newCount;
			}
		} else if(newItem.type == 7){
			int newCount;
			// e.g. currAmount 50 and count 2 give 100, or 130 with a premium account.
			if(SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount){
				newCount = (int)Mathf.Round(newItem.currAmount*prize.count * 1.3f);
			}else{
				newCount = newItem.currAmount*prize.count;
			}

			if(newItem.isSilver){
				if(GameplayController.runtime.isGetPrizes){
					GlobalDataKeeper.runtime.selectedProfile.silverCount += newCount;
					GameplayController.runtime.fighters.profileFighter.profileStats.silver += newCount;
				}
				giveSilver += newCount;
			}
			if(newItem.isGold){
				if(GameplayController.runtime.isGetPrizes){
					GlobalDataKeeper.runtime.selectedProfile.goldCount += newCount;
					GameplayController.runtime.fighters.profileFighter.profileStats.gold += newCount;
				}
				giveGold += newCount;
			}
		} else if(newItem.type == 0){
			for(int i = 0; i < newItem.itemsInPack.Count; i++){
				BaseItem packItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a=>a.id == newItem.itemsInPack[i]);
				if(packItem!=null){
					GetPrize(packItem, prize);
				}
			}
		}
	}

	/// <summary>
	/// Reset on each prize pass so reopening the window does not add to the last fight's amounts.
	/// </summary>
	private void ClearGiveCounters() {
		giveEnergy = 0;
		giveLife = 0;
		giveMedals = 0;
		giveSilver = 0;
		giveGold = 0;
	}
	/// <summary>
	/// Give labels show this fight's amounts, have labels the fighter's current totals; real
	/// currency is never given here, so its give label is fixed at 0.
	/// </summary>
	public void UpdateInfo() {
		giveInfo.energyBottles.text = giveEnergy.ToString();
		giveInfo.lifeBottles.text = giveLife.ToString();
		giveInfo.medalCount.text = giveMedals.ToString();
		giveInfo.silverCount.text = giveSilver.ToString();
		giveInfo.goldCount.text = giveGold.ToString();
		giveInfo.realValue.text = "0";
		haveInfo.energyBottles.text = GameplayController.runtime.fighters.profileFighter.profileStats.energy.ToString();
		haveInfo.lifeBottles.text = GameplayController.runtime.fighters.profileFighter.profileStats.life.ToString();
		haveInfo.medalCount.text = GameplayController.runtime.fighters.profileFighter.profileStats.medals.ToString();
		haveInfo.silverCount.text = GameplayController.runtime.fighters.profileFighter.profileStats.silver.ToString();
		haveInfo.goldCount.text = GameplayController.runtime.fighters.profileFighter.profileStats.gold.ToString();
		haveInfo.realValue.text = GameplayController.runtime.fighters.profileFighter.profileStats.real.ToString();
	}

	/// <summary>
	/// Hides the ability buttons and hands the current prize list to the recommendations panel.
	/// </summary>
	public void FillRecom() {
		AbilityButtonsController.runtime.abilityButtonsPannel.SetActive(false);
		GameplayController.runtime.gpInterface.recom.Fill(prizes);
	}
}
