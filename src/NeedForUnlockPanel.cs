/*
 * Shows what the player still lacks to unlock the level chosen on the map, and for a selected
 * shortfall lists where to get it. OnEnable takes MapLevelsPanel's chosen level, and CheckRules
 * rebuilds the left "need" grid by comparing that level's unlock rule with the selected profile.
 * Selecting a currency or item row fires MedalsCheck, SilverCheck, GoldCheck or ItemCheck, which
 * refill the "get" grid with levels, single items and packs. Rows then call ProgressClick to move
 * the map, GoToShop to open the shop, or BuyItem/BuyFullVersion, which go through Buy. Buy charges
 * the profile, saves, reruns CheckRules and refreshes the map locks. Handlers identify the clicked
 * row through UIToggle.current or UIButton.current, whose object name holds a level or item id.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class NeedForUnlockPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach this panel; if several instances wake, the last one
    /// wins.
    /// </summary>
    public static NeedForUnlockPanel runtime;
    public Transform needGrid;
    public Transform getGrid;
    public Transform itemPrefab;
    public Transform progressPrefab;
    public Transform getItemPrefab;
    public Transform getProgressPrefab;

    public GameObject buyFullVersion;

    /// <summary>
    /// Level whose unlock rule is displayed. It is captured on enable and written back to
    /// MapLevelsPanel after a purchase, because ProgressClick may have changed the map's chosen
    /// level meanwhile.
    /// </summary>
    BaseLevelStructure curLevel;

    /// <summary>
    /// Kept after CheckRules so ItemCheck can look up the itemWeared flag of the toggled item row.
    /// </summary>
    LevelUnlockRule rule;

    /// <summary>
    /// First item row selected in the current build. After ClearGrids destroys that row, Unity's
    /// equality makes it compare equal to null, so the first currency or item row of every rebuild
    /// becomes selected again.
    /// </summary>
    Transform selected;

    void Awake()
    {
        runtime = this;
    }

    public void OnEnable()
    {
        // Must be set before CheckRules, which reads curLevel.unlockRule.
        curLevel = MapLevelsPanel.runtime.chosenLevel;

        CheckRules();
        // Cleared after the rebuild, not before, so the row selected during this rebuild is
        // dropped as the marker for the next one.
        selected = null;
    }

    void CheckRules()
    {
        rule = curLevel.unlockRule;

        // Both grids are emptied first; otherwise rows from the previous level or the previous
        // balance would stay next to the new ones.
        ClearGrids();

        // Medals, gold and silver share one condition. Each one still short gets a row carrying
        // the missing amount; for example medalsNeed 10 with 4 owned adds a "Medals" row showing
        // 6. The money checks later parse that shown number back as the target.
        if (rule.medalsCurrencyCondition != FullUnlockOnlyConditionType.NoLimitation)
        {
            if (rule.medalsNeed > GlobalDataKeeper.runtime.selectedProfile.medalsCount)
            {
                AddNeedForUnlockItem("Medals", rule.medalsNeed - GlobalDataKeeper.runtime.selectedProfile.medalsCount);
            }

            if (rule.goldNeed > GlobalDataKeeper.runtime.selectedProfile.goldCount)
            {
                AddNeedForUnlockItem("Gold", rule.goldNeed - GlobalDataKeeper.runtime.selectedProfile.goldCount);
            }

            if (rule.silverNeed > GlobalDataKeeper.runtime.selectedProfile.silverCount)
            {
                AddNeedForUnlockItem("Silver", rule.silverNeed - GlobalDataKeeper.runtime.selectedProfile.silverCount);
            }
        }

        if (rule.itemsCondition != FullUnlockOnlyConditionType.NoLimitation)
        {
            for (int i = 0; i < rule.itemsIDs.Count; i++)
            {
                // itemWeared[i] runs parallel to itemsIDs. When it is true, the item must be worn;
                // otherwise owning it is enough. Both checks compare the profile's name arrays
                // with itemName, while the row is created under the item id with its type as the
                // category.
                var chosenItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == rule.itemsIDs[i]);

                if ((rule.itemWeared[i] && !GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames.Contains(chosenItem.itemName))
                    || (!rule.itemWeared[i] && !GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames.Contains(chosenItem.itemName)))
                {
                    AddNeedForUnlockItem(chosenItem.id, chosenItem.type);
                }
            }
        }

        if (rule.tournamentsCondition != FullUnlockOnlyConditionType.NoLimitation)
        {
            for (int i = 0; i < rule.tournamentsIDs.Count; i++)
            {
                // tournamentPassed[i] false means the tournament only has to be unlocked; true
                // means it has to be passed. A row is added whenever the profile's progress entry
                // lacks the required state.
                var chosenTournament = GlobalDataKeeper.runtime.levelsDict[rule.tournamentsIDs[i]];

                if (!rule.tournamentPassed[i] && !GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenTournament.id).unlocked)
                {
                    AddNeedForUnlockProgress(chosenTournament);
                }
                else if (rule.tournamentPassed[i] && !GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenTournament.id).passed)
                {
                    AddNeedForUnlockProgress(chosenTournament);
                }
            }
        }

        if (rule.levelsCondition != FullUnlockOnlyConditionType.NoLimitation)
        {
            for (int i = 0; i < rule.levelsIDs.Count; i++)
            {
                // Same rule as for tournaments, driven by levelPassed[i] running parallel to
                // levelsIDs.
                var chosenLevel = GlobalDataKeeper.runtime.levelsDict[rule.levelsIDs[i]];

                if (!rule.levelPassed[i] && !GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenLevel.id).unlocked)
                {
                    AddNeedForUnlockProgress(chosenLevel);
                }
                else if (rule.levelPassed[i] && !GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(chosenLevel.id).passed)
                {
                    AddNeedForUnlockProgress(chosenLevel);
                }
            }
        }

        // The full-version button is shown only while this condition applies and the profile has
        // not bought it. Its click routes to BuyFullVersion.
        if (rule.fullVersionCondition != FullUnlockOnlyConditionType.NoLimitation && !GlobalDataKeeper.runtime.selectedProfile.fullVersionBought)
        {
            buyFullVersion.SetActive(true);

            EventDelegate.Add(buyFullVersion.GetComponent<UIButton>().onClick, BuyFullVersion);
        }
        else
        {
            buyFullVersion.SetActive(false);
        }
    }

    void ClearGrids()
    {
        int count = needGrid.childCount;
        // Children are destroyed from the last index down with DestroyImmediate, so childCount
        // drops at once and the next Reposition sees only the new rows.
        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(needGrid.GetChild(i).gameObject);
        }

        count = getGrid.childCount;
        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(getGrid.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// itemName is either "Medals", "Gold", "Silver" or an item id. category is the missing amount
    /// for the three currencies and the item type for items.
    /// </summary>
    void AddNeedForUnlockItem(string itemName, int category)
    {
        var line = Instantiate(itemPrefab);
        line.parent = needGrid;
        line.localScale = Vector3.one;
        line.localPosition = Vector3.zero;

        // The row's name carries the id or currency key; ItemCheck and the item checks read it
        // back through UIToggle.current.name.
        line.name = itemName;

        var unlit = line.GetComponent<ItemUnlockedItem>();

        unlit.itemName.text = itemName;

        UIToggle tog = line.GetComponent<UIToggle>();
        // All need rows share one toggle group, so turning one on turns the previous one off, and
        // only one handler fills the get grid at a time.
        tog.group = 120023;
        // Value is set to false before the handler is attached, so this initial state does not
        // trigger a get-grid fill.
        tog.value = false;

        switch (itemName)
        {
            case "Medals":
                EventDelegate.Add(tog.onChange, MedalsCheck);
                break;
            case "Silver":
                EventDelegate.Add(tog.onChange, SilverCheck);
                break;
            case "Gold":
                EventDelegate.Add(tog.onChange, GoldCheck);
                break;
            default:
                EventDelegate.Add(tog.onChange, ItemCheck);
                break;
        }

        // Currency rows display the shortfall number, which MoneyCheckItems, MoneyCheckGroups and
        // MoneyCheckProgress parse with int.Parse. Item rows display the category name instead.
        if (itemName == "Silver" || itemName == "Gold" || itemName == "Medals")
        {
            unlit.categoryName.text = category.ToString();
        }
        else
        {
            unlit.categoryName.text = GetCategoryName(category);
        }

        if(selected == null)
        {
            // Set after the onChange handler is attached, so selecting the first row fills the get
            // grid right away.
            tog.value = true;
            selected = line;
        }

        ListUtility.Reposition(needGrid);
    }

    /// <summary>
    /// Level and tournament rows are plain buttons, not toggles, so they never become the selected
    /// row.
    /// </summary>
    void AddNeedForUnlockProgress(BaseLevelStructure progress)
    {
        var line = Instantiate(progressPrefab);
        line.parent = needGrid;
        line.localScale = Vector3.one;
        line.localPosition = Vector3.zero;

        // The level id as the name is what ProgressClick looks up in levelsDict.
        line.name = progress.id;

        var unlit = line.GetComponent<GameProgressUnlockedItem>();

        unlit.levelType.text = progress is Level ? "Level:" : "Tournament:";
        unlit.levelName.text = progress.name;

        EventDelegate.Add(line.GetComponent<UIButton>().onClick, ProgressClick);

        ListUtility.Reposition(needGrid);
    }

    /// <summary>
    /// Serves both need rows and get rows, since both are named by level id. The map's chosen level
    /// is replaced by the clicked one.
    /// </summary>
    public void ProgressClick()
    {
        var parent = MapLevelsPanel.runtime.chosenParent;
        MapLevelsPanel.runtime.chosenLevel = GlobalDataKeeper.runtime.levelsDict[UIButton.current.name];
        MapLevelsPanel.runtime.chooseCur = true;

        // If the clicked level belongs to the list currently shown on the map (the parent's
        // children, or the root list when no parent is open), a refresh is enough. Otherwise the
        // grid is rebuilt with manualFill turned off.
        if ((parent != null && parent.children.Contains(MapLevelsPanel.runtime.chosenLevel)) || (parent == null && GlobalDataKeeper.runtime.levelsRoot.Contains(MapLevelsPanel.runtime.chosenLevel)))
        {
            MapLevelsPanel.runtime.RefreshList();
        }
        else
        {
            MapLevelsPanel.runtime.manualFill = false;

            MapLevelsPanel.runtime.FillLevelsGrid();
        }
    }

    #region EventFuncs

    public void MedalsCheck()
    {
        // onChange also fires when the toggle turns off; only the newly selected row refills the
        // get grid.
        if (UIToggle.current.value)
        {
            ClearGet();

            for (int i = 0; i < GlobalDataKeeper.runtime.levelsDict.Values.Count; i++)
            {
                var level = GlobalDataKeeper.runtime.levelsDict.Values.ToList()[i];

                var progressElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(level.id);

                if (progressElem.IsPlayable)
                {
                    // For playable levels, looks for a prize whose itemType matches
                    // Common.itemType[8]. The first-win prize list counts while the level is not
                    // passed, and for a Level the second-win list counts once passed. Prizes
                    // marked isForMoney are ignored. Tournaments have no second-win list, so a
                    // passed tournament is never listed.
                    var win = level.winPrizes.FirstOrDefault(a => a.itemType == Common.itemType[8]);

                    Prize secondWin = null;

                    if (level is Level)
                    {
                        var castLevel = (Level)level;
                        secondWin = castLevel.secondWinPrizes.FirstOrDefault(a => a.itemType == Common.itemType[8]);
                    }

                    if (((!progressElem.passed && win != null) && !win.isForMoney) || ((progressElem.passed && secondWin != null) && !secondWin.isForMoney))
                    {
                        AddGetProgress(level, progressElem.passed);
                    }
                }
            }
        }
    }

    public void SilverCheck()
    {
        if (UIToggle.current.value)
        {
            ClearGet();

            // The same three sources are checked for silver and gold, in the order levels, single
            // items, packs, which is the order their rows appear.
            MoneyCheckProgress(true);
            MoneyCheckItems(true);
            MoneyCheckGroups(true);
        }
    }

    public void GoldCheck()
    {
        if (UIToggle.current.value)
        {
            ClearGet();

            MoneyCheckProgress(false);
            MoneyCheckItems(false);
            MoneyCheckGroups(false);
        }
    }

    public void ItemCheck()
    {
        if (UIToggle.current.value)
        {
            ClearGet();


            // Finds the toggled item's position in itemsIDs to read its itemWeared flag.
            if (rule.itemWeared[rule.itemsIDs.IndexOf(UIToggle.current.name)])
            {
                // If the rule needs the item worn and the profile already owns it, it is worn at
                // once and no sources are listed. WearItem also reloads the profile on the map.
                var currBoughtItem = GlobalDataKeeper.runtime.selectedProfile.itemsBought.FirstOrDefault(a => a.id == UIToggle.current.name);
                if (currBoughtItem != null)
                {
                    Debug.Log("WEAR");
                    WearItem(GlobalDataKeeper.runtime.selectedProfile.itemsBought.FirstOrDefault(a => a.id == UIToggle.current.name));
                    return;
                }
            }


            // Otherwise, levels that award the item, the item itself if affordable, and packs
            // containing it are listed.
            ItemCheckProgress();
            ItemCheckItems();
            ItemCheckGroups();
        }
    }

    #endregion

    #region MoneyCheck

    /// <summary>
    /// For each playable level, adds up non-money prizes that are currency items of the requested
    /// kind, as currAmount times count. The level is listed only once the running sum reaches the
    /// shortfall on the toggled row. For example, with shortfall 50, a pack of 20 won twice gives
    /// 40, and a further pack of 20 gives 60, so the level is listed.
    /// </summary>
    void MoneyCheckProgress(bool isSilver)
    {
        for (int i = 0; i < GlobalDataKeeper.runtime.levelsDict.Values.Count; i++)
        {
            var level = GlobalDataKeeper.runtime.levelsDict.Values.ToList()[i];

            var progressElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(level.id);

            if (progressElem.IsPlayable)
            {
                int sum = 0;
                bool found = false;
                // A level that is unlocked and not yet passed is judged by its win prizes. A
                // passed Level is judged by its second-win prizes. Anything else adds nothing.
                if (progressElem.unlocked && !progressElem.passed)
                {
                    for (int j = 0; j < level.winPrizes.Count; j++)
                    {
                        if (level.winPrizes[j].isForMoney)
                        {
                            continue;
                        }

                        if (level.winPrizes[j].itemType == Common.itemType[7])
                        {
                            var currItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == level.winPrizes[j].itemId);

                            if (currItem != null)
                            {
                                if ((isSilver && currItem.isSilver) || (!isSilver && currItem.isGold))
                                {
                                    sum += currItem.currAmount * level.winPrizes[j].count;

                                    if (sum >= int.Parse(UIToggle.current.GetComponent<ItemUnlockedItem>().categoryName.text))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (level is Level && progressElem.passed)
                {
                    var currLevel = (Level)level;
                    for (int j = 0; j < currLevel.secondWinPrizes.Count; j++)
                    {
                        if (currLevel.secondWinPrizes[j].isForMoney)
                        {
                            continue;
                        }

                        if (currLevel.secondWinPrizes[j].itemType == Common.itemType[7])
                        {
                            var currItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == currLevel.secondWinPrizes[j].itemId);

                            if (currItem != null)
                            {
                                if ((isSilver && currItem.isSilver) || (!isSilver && currItem.isGold))
                                {
                                    sum += currItem.currAmount * currLevel.secondWinPrizes[j].count;

                                    if (sum >= int.Parse(UIToggle.current.GetComponent<ItemUnlockedItem>().categoryName.text))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (found)
                {
                    AddGetProgress(level, progressElem.passed);
                }
            }
        }
    }

    void MoneyCheckItems(bool isSilver)
    {
        // Shortfall read back from the toggled row's displayed text.
        int sum = int.Parse(UIToggle.current.GetComponent<ItemUnlockedItem>().categoryName.text);

        // Ends up holding the single currency item of the requested kind whose currAmount covers
        // the whole shortfall with the smallest amount, among those the affordability test
        // accepts. For example, with shortfall 30 and packs of 25, 40 and 100 all affordable, the
        // pack of 40 wins. At most one row is added.
        BaseItem cheapest = null;

        for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++)
        {
            if (GlobalDataKeeper.runtime.items[i].type == 7)
            {
                if ((isSilver && GlobalDataKeeper.runtime.items[i].isSilver) || (!isSilver && GlobalDataKeeper.runtime.items[i].isGold))
                {
                    if (GlobalDataKeeper.runtime.items[i].currAmount >= sum)
                    {
                        if (cheapest == null || GlobalDataKeeper.runtime.items[i].currAmount < cheapest.currAmount)
                        {
                            // Affordability as used throughout this file: priceValue 1 needs
                            // enough silver, 2 needs enough gold, and 3 passes without any balance
                            // check.
                            if (GlobalDataKeeper.runtime.items[i].priceValue == 3
                                || (GlobalDataKeeper.runtime.items[i].priceValue == 1 && GlobalDataKeeper.runtime.selectedProfile.silverCount >= GlobalDataKeeper.runtime.items[i].price)
                                || (GlobalDataKeeper.runtime.items[i].priceValue == 2 && GlobalDataKeeper.runtime.selectedProfile.goldCount >= GlobalDataKeeper.runtime.items[i].price))
                            {
                                cheapest = GlobalDataKeeper.runtime.items[i];
                            }
                        }
                    }
                }
            }
        }

        if (cheapest != null)
        {
            AddGetItem(cheapest);
        }
    }

    /// <summary>
    /// Unlike MoneyCheckItems, every affordable pack whose contents are enough gets its own row.
    /// </summary>
    void MoneyCheckGroups(bool isSilver)
    {
        int sum = int.Parse(UIToggle.current.GetComponent<ItemUnlockedItem>().categoryName.text);

        for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++)
        {
            if (GlobalDataKeeper.runtime.items[i].type == 0)
            {
                if (GlobalDataKeeper.runtime.items[i].priceValue == 3 || (GlobalDataKeeper.runtime.items[i].priceValue == 1 && GlobalDataKeeper.runtime.selectedProfile.silverCount >= GlobalDataKeeper.runtime.items[i].price)
                         || (GlobalDataKeeper.runtime.items[i].priceValue == 2 && GlobalDataKeeper.runtime.selectedProfile.goldCount >= GlobalDataKeeper.runtime.items[i].price))
                {
                    int currSum = 0;
                    // Adds the currAmount of each currency item of the requested kind listed in
                    // itemsInPack, once per listing. A pack of 20 and 15 silver covers a shortfall
                    // of 30.
                    for (int j = 0; j < GlobalDataKeeper.runtime.items[i].itemsInPack.Count; j++)
                    {
                        var currItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == GlobalDataKeeper.runtime.items[i].itemsInPack[j]);
                        if (currItem.type == 7)
                        {
                            if ((isSilver && currItem.isSilver) || (!isSilver && currItem.isGold))
                            {
                                currSum += currItem.currAmount;
                            }
                        }
                    }

                    if (currSum >= sum)
                    {
                        AddGetGroup(GlobalDataKeeper.runtime.items[i]);
                    }
                }
            }
        }
    }

    #endregion

    #region ItemCheck

    /// <summary>
    /// Uses isVisible rather than IsPlayable, so visible levels are considered too. Win prizes
    /// count while unlocked and not passed, second-win prizes once a Level is passed.
    /// </summary>
    void ItemCheckProgress()
    {
        for (int i = 0; i < GlobalDataKeeper.runtime.levelsDict.Values.Count; i++)
        {
            var level = GlobalDataKeeper.runtime.levelsDict.Values.ToList()[i];

            var progressElem = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(level.id);

            if (progressElem.isVisible)
            {

                if (progressElem.unlocked && !progressElem.passed)
                {
                    for (int j = 0; j < level.winPrizes.Count; j++)
                    {
                        if (level.winPrizes[j].isForMoney)
                        {
                            continue;
                        }

                        if (level.winPrizes[j].itemId == UIToggle.current.name)
                        {
                            // A row is added for each matching prize, so a level awarding the same
                            // item twice appears twice.
                            AddGetProgress(level, progressElem.passed);
                        }
                    }
                }
                else if (level is Level && progressElem.passed)
                {
                    var currLevel = (Level)level;
                    for (int j = 0; j < currLevel.secondWinPrizes.Count; j++)
                    {
                        if (currLevel.secondWinPrizes[j].isForMoney)
                        {
                            continue;
                        }

                        if (currLevel.secondWinPrizes[j].itemId == UIToggle.current.name)
                        {
                            AddGetProgress(level, progressElem.passed);
                        }
                    }
                }
            }
        }
    }

    void ItemCheckItems()
    {
        // The toggled row's name is the item id, looked up directly.
        var currItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == UIToggle.current.name);
        if (currItem != null &&
            (currItem.priceValue == 3 || (currItem.priceValue == 1 && GlobalDataKeeper.runtime.selectedProfile.silverCount >= currItem.price)
                         || (currItem.priceValue == 2 && GlobalDataKeeper.runtime.selectedProfile.goldCount >= currItem.price)))
        {
            AddGetItem(currItem);
        }
    }

    void ItemCheckGroups()
    {
        for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++)
        {
            if (GlobalDataKeeper.runtime.items[i].type == 0)
            {
                if (GlobalDataKeeper.runtime.items[i].priceValue == 3 || (GlobalDataKeeper.runtime.items[i].priceValue == 1 && GlobalDataKeeper.runtime.selectedProfile.silverCount >= GlobalDataKeeper.runtime.items[i].price)
                         || (GlobalDataKeeper.runtime.items[i].priceValue == 2 && GlobalDataKeeper.runtime.selectedProfile.goldCount >= GlobalDataKeeper.runtime.items[i].price))
                {
                    // Packs are matched by the item id appearing in their itemsInPack list.
                    if (GlobalDataKeeper.runtime.items[i].itemsInPack.Contains(UIToggle.current.name))
                    {
                        AddGetGroup(GlobalDataKeeper.runtime.items[i]);
                    }
                }
            }
        }
    }

    #endregion

    void ClearGet()
    {
        int count = getGrid.childCount;
        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(getGrid.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Rows are named by level id so their click can reuse ProgressClick.
    /// </summary>
    void AddGetProgress(BaseLevelStructure level, bool isSecond)
    {
        var line = Instantiate(getProgressPrefab);
        line.parent = getGrid;
        line.localScale = Vector3.one;
        line.localPosition = Vector3.zero;

        line.name = level.id;

        var unlit = line.GetComponent<GameProgressUnlockedItem>();

        unlit.levelType.text = level is Level ? "Level:" : "Tournament:";
        unlit.levelName.text = level.name;

        EventDelegate.Add(line.GetComponent<UIButton>().onClick, ProgressClick);

        ListUtility.Reposition(getGrid);
    }

    /// <summary>
    /// Item rows get two handlers. The row click runs GoToShop, which reads the row's own name. The
    /// buy button runs BuyItem, which reads its parent's name, so the button must be a direct child
    /// of the row.
    /// </summary>
    void AddGetItem(BaseItem item)
    {
        var line = Instantiate(getItemPrefab);
        line.parent = getGrid;
        line.localScale = Vector3.one;
        line.localPosition = Vector3.zero;

        line.name = item.id;
        var unlit = line.GetComponent<ItemUnlockedItem>();

        unlit.itemName.text = item.itemName;
        // Only currency items show their amount; for other items the category label is hidden.
        if (item.type == 7)
        {
            unlit.categoryName.text = item.currAmount.ToString();
        }
        else
        {
            unlit.categoryName.gameObject.SetActive(false);
        }

        EventDelegate.Add(unlit.buyButton.onClick, BuyItem);
        EventDelegate.Add(line.GetComponent<UIButton>().onClick, GoToShop);

        ListUtility.Reposition(getGrid);
    }

    /// <summary>
    /// Packs cannot be bought from this panel: the buy button is hidden, and the row only leads to
    /// the shop.
    /// </summary>
    void AddGetGroup(BaseItem item)
    {
        var line = Instantiate(getItemPrefab);
        line.parent = getGrid;
        line.localScale = Vector3.one;
        line.localPosition = Vector3.zero;

        line.name = item.id;
        var unlit = line.GetComponent<ItemUnlockedItem>();

        unlit.itemName.text = item.itemName;

        unlit.categoryName.gameObject.SetActive(false);

        unlit.buyButton.gameObject.SetActive(false);

        EventDelegate.Add(line.GetComponent<UIButton>().onClick, GoToShop);

        ListUtility.Reposition(getGrid);
    }

    /// <summary>
    /// Clears the full-version flag, refreshes build info and saves the config; no currency is
    /// changed.
    /// </summary>
    public void SellFullVersion()
    {
        GlobalDataKeeper.runtime.selectedProfile.fullVersionBought = false;
        MenuControllerEditor.runtime.SetBuildInfo();
        GlobalDataKeeper.runtime.SaveCurConfig();
    }

    public void BuyFullVersion()
    {
        BaseItem currItem = null;
        // A missing full-version item yields null, which Buy logs and ignores.
        currItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == GlobalDataKeeper.runtime.fullVersionItemID);


        Buy(currItem);
    }

    public void BuyItem()
    {
        BaseItem currItem = null;
        // The buy button's parent is the get row named by the item id.
        currItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == UIButton.current.transform.parent.name);

        Buy(currItem);

    }

    public void Buy(BaseItem item)
    {
        if (item == null)
        {
            Debug.Log("NULL ITEM");
            return;
        }

        // priceValue picks the balance charged: 1 silver, 2 gold, 3 realCount. Any other value
        // charges nothing. On a shortfall, attemptsToBuy on the shopInfo entry matched by itemName
        // is incremented, and the method returns with nothing else changed.
        if (item.priceValue == 1)
        {
            if (GlobalDataKeeper.runtime.selectedProfile.silverCount < item.price)
            {
                var info = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == item.itemName);
                if (info != null)
                {
                    info.attemptsToBuy++;
                }
                Debug.Log("Not enough silver");
                return;
            }

            GlobalDataKeeper.runtime.selectedProfile.silverCount -= item.price;
        }
        else if (item.priceValue == 2)
        {
            if (GlobalDataKeeper.runtime.selectedProfile.goldCount < item.price)
            {
                var info = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == item.itemName);
                if (info != null)
                {
                    info.attemptsToBuy++;
                }
                Debug.Log("Not enough gold");
                return;
            }

            GlobalDataKeeper.runtime.selectedProfile.goldCount -= item.price;
        }
        else if (item.priceValue == 3)
        {
            if (GlobalDataKeeper.runtime.selectedProfile.realCount < item.price)
            {
                var info = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == item.itemName);
                if (info != null)
                {
                    info.attemptsToBuy++;
                }
                Debug.Log("Not enough real");
                return;
            }

            GlobalDataKeeper.runtime.selectedProfile.realCount -= item.price;
        }
        // Buying an item flagged isUnlockFullVersion, or the configured full-version item, sets
        // the flag once and saves the config right away.
        if (!GlobalDataKeeper.runtime.selectedProfile.fullVersionBought)
        {
            if (item.isUnlockFullVersion || item.id == GlobalDataKeeper.runtime.fullVersionItemID)
            {
                GlobalDataKeeper.runtime.selectedProfile.fullVersionBought = true;
                MenuControllerEditor.runtime.SetBuildInfo();
                GlobalDataKeeper.runtime.SaveCurConfig();
            }
        }



        // Currency items are added to the balance instead of the inventory. An item flagged both
        // gold and silver credits both.
        if (item.type == 7)
        {
            var info = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == item.itemName);
            if (info != null)
            {
                info.numberOfPurchases++;
            }
            if (item.isGold)
            {
                GlobalDataKeeper.runtime.selectedProfile.goldCount += item.currAmount;
            }

            if (item.isSilver)
            {
                GlobalDataKeeper.runtime.selectedProfile.silverCount += item.currAmount;
            }
        }
        else
        {
            // Ownership is checked by id. The rest of this branch runs only for an item not yet in
            // itemsBought.
            if (GlobalDataKeeper.runtime.selectedProfile.itemsBought.FirstOrDefault(a => a.id == item.id) == null)
            {

                var info = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == item.itemName);
                if (info != null)
                {
                    info.boughtTime = DateTime.UtcNow.ToString();
                    info.unlockType = "Bought";
                }

                // The owned list is rebuilt as a new array with the item appended, and the names,
                // types and multiplier arrays are regenerated from it in the same order. Any index
                // stays aligned across all four arrays.
                List<BaseItem> currBought = new List<BaseItem>();
                if (GlobalDataKeeper.runtime.selectedProfile.itemsBought != null)
                {
                    currBought.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsBought);
                }

                currBought.Add(item);

                // Buying one ability item also grants every other ability item with the same
                // abilityName not yet in the list.
                if (item.type == 6)
                {
                    for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++)
                    {
                        BaseItem currItem = GlobalDataKeeper.runtime.items[i];

                        if (currItem.type == 6 && currItem.ability.abilityName == item.ability.abilityName && !currBought.Contains(currItem))
                        {
                            currBought.Add(currItem);
                        }
                    }
                }

                GlobalDataKeeper.runtime.selectedProfile.itemsBought = currBought.ToArray();
                GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames = new string[currBought.Count];
                for (int i = 0; i < currBought.Count; i++)
                {
                    GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames[i] = currBought[i].itemName;
                }

                GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes = new int[currBought.Count];
                for (int i = 0; i < currBought.Count; i++)
                {
                    GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes[i] = currBought[i].type;
                }

                GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults = new int[currBought.Count];
                for (int i = 0; i < currBought.Count; i++)
                {
                    GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults[i] = currBought[i].itemMultiplyer;
                }


                // Groups and abilities are never auto-worn. WearItem further limits wearing to
                // types 1–4.
                if (item.type != 6 && item.type != 0)
                {
                    WearItem(item);
                }

                GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Add(item.itemName);

                InventoryEditor1.runtime.items.Add(item);
                InventoryEditor1.runtime.items.Sort(ShopEditor.SortByMult);
            }
        }

        // After saving, CheckRules rebuilds both grids against the new balances and ownership.
        // curLevel is then put back as the map's choice, so the lock check applies to the level
        // this panel describes.
        ShopEditor.runtime.profileInfo.Enable();
        GlobalDataKeeper.runtime.SaveInventory(GlobalDataKeeper.runtime.selectedProfile);

        CheckRules();

        MapLevelsPanel.runtime.chosenLevel = curLevel;
        MapLevelsPanel.runtime.chooseCur = true;
        MapLevelsPanel.runtime.CheckLocks();
    }

    public void GoToShop()
    {
        // forceGroup is set before the shop tab is toggled on, and chosenItem before
        // ChooseCategory, so the shop opens on the clicked item from the row name.
        ShopEditor.runtime.forceGroup = true;
        MenuControllerEditor.runtime.shopToggle.value = true;
        ShopEditor.runtime.abilityTog.value = true;
        GlobalDataKeeper.runtime.chosenItem = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == UIButton.current.name);
        ShopEditor.runtime.ChooseCategory();
    }

    /// <summary>
    /// Only types 1–4 can be worn; other types return without change. wearedTypes and itemsWeared
    /// are parallel arrays holding at most one item per category name.
    /// </summary>
    public void WearItem(BaseItem item)
    {
        if (item.type != 1 && item.type != 2 && item.type != 3 && item.type != 4)
        {
            return;
        }

        List<string> currTypes = new List<string>();
        List<BaseItem> currItems = new List<BaseItem>();

        // If wearedTypes is null, itemsWeared is not read, and the new list holds only this item.
        if (GlobalDataKeeper.runtime.selectedProfile.wearedTypes != null)
        {
            currTypes.AddRange(GlobalDataKeeper.runtime.selectedProfile.wearedTypes);
            currItems.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsWeared);

            int index = 0;
            // An item already worn in the same category is removed and the new one is appended at
            // the end. For example, worn [cloth A, sword B] plus sword C becomes [cloth A, sword
            // C].
            if (currTypes.Contains(GetCategoryName(item.type)))
            {
                index = currTypes.IndexOf(GetCategoryName(item.type));

                currTypes.RemoveAt(index);
                currItems.RemoveAt(index);
            }
        }

        currTypes.Add(GetCategoryName(item.type));
        currItems.Add(item);

        GlobalDataKeeper.runtime.selectedProfile.itemsWeared = currItems.ToArray();

        // Names and multipliers are regenerated from the rebuilt list, keeping them aligned with
        // itemsWeared, before the result is saved and the map profile reloads.
        GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames = new string[currItems.Count];
        GlobalDataKeeper.runtime.selectedProfile.itemsWearedMults = new int[currItems.Count];
        for (int i = 0; i < currItems.Count; i++)
        {
            GlobalDataKeeper.runtime.selectedProfile.itemsWearedNames[i] = currItems[i].itemName;
            GlobalDataKeeper.runtime.selectedProfile.itemsWearedMults[i] = currItems[i].itemMultiplyer;
        }

        GlobalDataKeeper.runtime.selectedProfile.wearedTypes = currTypes.ToArray();

        GlobalDataKeeper.runtime.SaveWeared(GlobalDataKeeper.runtime.selectedProfile);

        MapLevelsPanel.runtime.LoadProfile();
    }

    /// <summary>
    /// The returned strings are the keys stored in wearedTypes and the labels shown on item rows.
    /// Types 5, 7 and any other value give "NONE".
    /// </summary>
    string GetCategoryName(int categoryNum)
    {
        switch (categoryNum)
        {
            case 0:
                return "group";
            case 1:
                return "cloth";
            case 2:
                return "helmet";
            case 3:
                return "shield";
            case 4:
                return "sword";
            case 6:
                return "ability";
            default:
                return "NONE";
        }
    }
}
