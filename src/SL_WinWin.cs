/*
 * Grants a level's win prizes to the selected profile and records the level as passed. WinEnemy
 * resolves each non-money prize to a catalogue item, by id or, for "BetterItem", as the next
 * better item of the worn type. Medal prizes go straight into medalsCount and all other prizes go
 * through GetPrize. WinEnemy then equips the best of the new items, passes the level and refreshes
 * the profile panel. Gains apply only while GameplayController.runtime.isGetPrizes is set, and
 * WinWIndow.newItems and prevMedalsCount feed the win window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SL_WinWin : MonoBehaviour
{
    public UILabel lbl_silverCount;
    public UILabel lbl_goldCount;
    public UILabel lbl_medalsCount;

    public void OnWinClick()
    {
        WinEnemy();
    }

    public static void WinEnemy(BaseLevelStructure level = null, bool saveDB2 = true)
    {
        // Captured before any medals are added so the win window can show the gain; newItems is
        // cleared so it holds only this win's items.
        WinWIndow.prevMedalsCount = GlobalDataKeeper.runtime.selectedProfile.medalsCount;
        WinWIndow.newItems.Clear();

        if (level == null)
        {
            // With no level given, the level saved for the current fight is used; if that is null
            // too, nothing is granted or saved.
            level = ML_SavedInfoHelper.runtime.level;
        }

        if (level == null) { return; }
        if (level.giveWinPrizes)
        {
            for (int i = 0; i < level.winPrizes.Count; i++)
            {
                if (!level.winPrizes[i].isForMoney)
                {
                    BaseItem itemToGet = null;
                    if (level.winPrizes[i].itemId == "BetterItem")
                    {
                        // The worn item is taken from the slot whose position in wearedTypes
                        // matches the prize's itemType.
                        BaseItem playerItem = GlobalDataKeeper.runtime.selectedProfile.itemsWeared[
                            GlobalDataKeeper.runtime.selectedProfile.wearedTypes.ToList().IndexOf(level.winPrizes[i].itemType)];
                        for (int j = 0; j < GlobalDataKeeper.runtime.items.Count; j++)
                        {
                            BaseItem tempItem = GlobalDataKeeper.runtime.items[j];
                            if (tempItem.type == playerItem.type &&
                                tempItem.itemMultiplyer > playerItem.itemMultiplyer)
                            {
                                // Keeps the smallest multiplier that still beats the worn one:
                                // worn multiplier 2 with catalogue items of that type at 1, 3 and
                                // 5 picks 3.
                                if (itemToGet == null || tempItem.itemMultiplyer < itemToGet.itemMultiplyer)
                                {
                                    itemToGet = tempItem;
                                }
                            }
                        }
                    }
                    else
                    {
                        itemToGet = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == level.winPrizes[i].itemId);
                    }
                    // Prizes of the item type at index 8 are counted as medals, adding count
                    // directly with no item needed.
                    if (level.winPrizes[i].itemType != Common.itemType[8])
                    {
                        if (itemToGet != null)
                        {
                            SL_WinWin.GetPrize(itemToGet, level.winPrizes[i]);
                        }
                    }
                    else
                    {
                        int count = level.winPrizes[i].count;
                        if (GameplayController.runtime.isGetPrizes)
                        {
                            GlobalDataKeeper.runtime.selectedProfile.medalsCount += count;
                        }
                    }
                }
            }
        }
        GlobalDataKeeper.runtime.selectedProfile.WearBestItems(WinWIndow.newItems);
        // The profile's progress entry is looked up by level id, so one must exist; saveDB2 is
        // handed on to PassLevel.
        GlobalDataKeeper.runtime.selectedProfile.levelsProgressDict[level.id].PassLevel(saveDB2);

        // The shop's profile panel is refreshed when present, otherwise the global ProfileInfo.
        if (ShopEditor.runtime != null && ShopEditor.runtime.profileInfo != null)        
            ShopEditor.runtime.profileInfo.Enable();        
        else        
            ProfileInfo.runtime.Enable();        
    }

    private static void GetPrize(BaseItem newItem, Prize prize)
    {
        // Types 1 to 4 and 6 go into the bought lists, 5 are potions, 7 currency and 0 packs; any
        // other type grants nothing.
        if (newItem.type == 1 || newItem.type == 2 || newItem.type == 3 || newItem.type == 4 || newItem.type == 6)
        {
            // An item whose name is already among the bought names is skipped, so a repeat win
            // adds no second copy.
            if (GameplayController.runtime.isGetPrizes && !GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames.Contains(newItem.itemName))
            {
                WinWIndow.newItems.Add(newItem);
                newItem.isNew = true;
                // Each of the four bought arrays gets one entry appended together for this item.
                List<BaseItem> tempList = GlobalDataKeeper.runtime.selectedProfile.itemsBought.ToList();
                tempList.Add(newItem);
                GlobalDataKeeper.runtime.selectedProfile.itemsBought = tempList.ToArray();

                List<int> tempInts = GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults.ToList();
                tempInts.Add(newItem.itemMultiplyer);
                GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults = tempInts.ToArray();

                List<string> tempStrings = GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames.ToList();
                tempStrings.Add(newItem.itemName);
                GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames = tempStrings.ToArray();

                List<int> tempInts2 = GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes.ToList();
                tempInts2.Add(newItem.type);
                GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes = tempInts2.ToArray();
                ItemInfo tempIinfo = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == newItem.itemName);
                if (tempIinfo != null)
                {
                    tempIinfo.boughtTime = System.DateTime.UtcNow.ToString();
                    tempIinfo.unlockType = "Free";
                }

                // Winning an item flagged isUnlockFullVersion, or the configured full-version
                // item, unlocks the full version once and saves the config.
                if (!GlobalDataKeeper.runtime.selectedProfile.fullVersionBought)
                {
                    if (newItem.isUnlockFullVersion || newItem.id == GlobalDataKeeper.runtime.fullVersionItemID)
                    {
                        GlobalDataKeeper.runtime.selectedProfile.fullVersionBought = true;
                        MenuControllerEditor.runtime.SetBuildInfo();
                        GlobalDataKeeper.runtime.SaveCurConfig();
                    }
                }

                if (MenuPlayController.runtime != null)
                {
                    MenuPlayController.runtime.inventoryNew.SetActive(true);
                }
            }
        }
        else if (newItem.type == 5)
        {
            // The amount is the item's per-unit value times the prize count, so reserved 2 and
            // count 3 add 6 potions.
            int count = newItem.reserved * prize.count;
            if (newItem.isEnergy && GameplayController.runtime.isGetPrizes) { GlobalDataKeeper.runtime.selectedProfile.energyPotions += count; }
            if (newItem.isHealth && GameplayController.runtime.isGetPrizes) { GlobalDataKeeper.runtime.selectedProfile.healthPotions += count; }
        }
        else if (newItem.type == 7)
        {
            int count = newItem.currAmount * prize.count;
            if (newItem.isSilver && GameplayController.runtime.isGetPrizes) { GlobalDataKeeper.runtime.selectedProfile.silverCount += count; }
            if (newItem.isGold && GameplayController.runtime.isGetPrizes) { GlobalDataKeeper.runtime.selectedProfile.goldCount += count; }
        }
        else if (newItem.type == 0)
        {
            // A pack grants each contained item found in the catalogue with the same prize,
            // recursing through nested packs; ids missing from the catalogue are skipped.
            for (int i = 0; i < newItem.itemsInPack.Count; i++)
            {
                BaseItem tempItem =
                    GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == newItem.itemsInPack[i]);
                if (tempItem != null)
                {
                    GetPrize(tempItem, prize);
                }
            }
        }
    }
}
