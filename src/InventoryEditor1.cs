/*
 * Drives an inventory screen that lists the selected profile's bought items in separate grids for
 * cloth, helmets, shields, swords and abilities, plus potion counters, and lets the player try
 * items on a preview character. The `items` list is a sorted copy of the profile's bought items.
 * Every grid element is named with its index in that list, so toggles, buttons and gestures map
 * back to an item by parsing the element name. Grids are built by coroutines that are started
 * through the shared loading panel and clear per-category loading flags when they finish.
 * Incremental rechecks (`CheckAll`/`CheckGrid`) reuse existing elements instead of rebuilding
 * them.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InventoryEditor1 : MonoBehaviour
{
    /// <summary>
    /// Sorted copy of the selected profile's bought items; grid element names are indices into this
    /// list, so it must not be reordered or changed without renaming or rebuilding the grids.
    /// </summary>
    public List<BaseItem> items = new List<BaseItem>();

    /// <summary>
    /// Set in Awake to the last instance awakened, so other scripts can reach this screen without a
    /// reference.
    /// </summary>
    public static InventoryEditor1 runtime;

    /// <summary>
    /// Element prefab for the four equipment grids; it must carry UIToggle and InventoryItem
    /// components, which the fill code fetches without null checks.
    /// </summary>
    public Transform itemPrefab;
    /// <summary>
    /// Element prefab for the ability grid; besides UIToggle and InventoryItem it needs a UIButton,
    /// whose click plays the ability.
    /// </summary>
    public Transform abilityPrefab;
    public Transform lifePrefab;
    public Transform energyPrefab;
    /// <summary>
    /// Each grid's parent is expected to hold a UIScrollView, which is attached to every equipment
    /// element through UIDragScrollView.
    /// </summary>
    public Transform clothGrid;
    public Transform helmetGrid;
    public Transform swordGrid;
    public Transform shieldGrid;
    public Transform bottlesGrid;
    public Transform abilityGrid;

    /// <summary>
    /// Receives the description of the chosen item; cleared at the start of every grid fill.
    /// </summary>
    public UILabel desc_lbl;
    public UIToggle cloth_cb;
    public UILabel lifeCount;
    public UILabel energyCount;

    /// <summary>
    /// Per-category "new item" badge objects follow; CheckGrid and the fill coroutines switch them
    /// on when any element in the grid is listed in the profile's newInventoryItems.
    /// </summary>
    private BaseItem clothWeared;
    private BaseItem helmetWeared;
    private BaseItem swordWeared;
    private BaseItem shieldWeared;

    public UIToggle clothTog;
    public UIToggle helmetTog;
    public UIToggle swordTog;
    public UIToggle shieldTog;
    public UIToggle bottlesTog;
    public UIToggle abilityTog;

    /// <summary>
    /// True from Enable until Update sees that none of the four equipment loading flags is set.
    /// </summary>
    private bool isLoading;
    /// <summary>
    /// Set in OnEnable and Enable, cleared in OnDisable; fill coroutines stop early while it is
    /// false.
    /// </summary>
    public bool isActive = false;

    /// <summary>
    /// When true, items marked hidden are still placed in the fill grids; CheckGrid skips hidden
    /// items either way.
    /// </summary>
    public bool showHidden = false;

    /// <summary>
    /// Chooses the path taken by the next OnEnable: true makes it run a full rebuild through
    /// Enable, false makes it run the incremental CheckAll.
    /// </summary>
    public bool shouldRefill = false;

    public bool needToRefill = true;
    /// <summary>
    /// Name of the open category ("cloth", "helmet", "shield", "sword", "bottle", "ability"); empty
    /// means none, which makes ChoosePanel open the cloth tab.
    /// </summary>
    public string curType = string.Empty;

    public GameObject clothNewObj;
    public GameObject helmetNewObj;
    public GameObject swordNewObj;
    public GameObject shieldNewObj;
    public GameObject abilityNewObj;

    /// <summary>
    /// Per-category loading flags follow. Each is set before its fill coroutine is requested and
    /// cleared when the coroutine ends or the screen is disabled; Update waits for all four to be
    /// clear.
    /// </summary>
    private bool isLoadingCloth = false;
    private bool isLoadingHelmet = false;
    private bool isLoadingShield = false;
    private bool isLoadingSword = false;

    /// <summary>
    /// After ten seconds of real time since Start, Update sets this flag once.
    /// </summary>
    private bool wasDisactivated = false;
    private float t;

    private void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Set by ChoosePanel to open the cloth tab from Update two frames later instead of
    /// immediately.
    /// </summary>
    private bool needToToggleCloth = false;
    private int curFrameCount = 0;

    /// <summary>
    /// Runs each time the screen is shown: a full rebuild when shouldRefill was requested,
    /// otherwise an incremental recheck, then it picks the tab to show.
    /// </summary>
    private void OnEnable()
    {
        isActive = true;

        if (!shouldRefill)
            CheckAll();

        else
        {
            // Reset first so that later enables go back to the cheaper CheckAll path.
            shouldRefill = false;

            if (StaticVariables.enableDebugLogs) Debug.Log("ENABLE");

            Enable();
        }

        ChoosePanel();
    }

    /// <summary>
    /// Meant for a toggle's change event: it acts only when the triggering toggle was switched on,
    /// and ignores calls with no current toggle.
    /// </summary>
    public void Refill()
    {
        if (UIToggle.current != null && UIToggle.current.value)
        {
           CheckAll();
           ChoosePanel();
        }
    }

    /// <summary>
    /// Enables the "new" badge clearing in NewDeactivate, which does nothing until this runs.
    /// </summary>
    private void Start()
    {
        shouldDeactivate = true;

        t = Time.realtimeSinceStartup;

        // Hides the whole screen whenever the loading panel reports it is about to hide.
        GlobalDataKeeper.runtime.loadingPanelBeforeHiding += Disable;
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the shared state consistent when the screen closes: it drops the chosen item, gives
    /// the preview character the selected profile back, and stops fill coroutines.
    /// </summary>
    private void OnDisable()
    {
        GlobalDataKeeper.runtime.chosenItem = null;

        isActive = false;
        
        PlayerEditor.runtime.characterPrefab.profile =
            GlobalDataKeeper.runtime.selectedProfile;

        // Stopping the coroutines means a fill that was halfway through never reaches its own
        // cleanup, so each flag still set is cleared below together with a matching
        // SetLoading(false) call.
        StopAllCoroutines();

        if (isLoadingCloth)
        {
            GlobalDataKeeper.runtime.SetLoading(false);
            isLoadingCloth = false;
        }

        if (isLoadingHelmet)
        {
            GlobalDataKeeper.runtime.SetLoading(false);
            isLoadingHelmet = false;
        }

        if (isLoadingShield)
        {
            GlobalDataKeeper.runtime.SetLoading(false);
            isLoadingShield = false;
        }

        if (isLoadingSword)
        {
            GlobalDataKeeper.runtime.SetLoading(false);
            isLoadingSword = false;
        }

        // Clearing the category makes the next ChoosePanel default to the cloth tab again.
        curType = string.Empty;
    }

    /// <summary>
    /// Only acts when no category is open: a developer gets the cloth toggle switched on at once,
    /// others get it through Update after two frames, and only if the toggle object is active.
    /// </summary>
    private void ChoosePanel()
    {
        if (curType == string.Empty)
        {
            if (MenuControllerEditor.runtime.isDeveloper)
                cloth_cb.value = true;
            else if (cloth_cb.gameObject.activeSelf)
            {
                needToToggleCloth = true;
                curFrameCount = 0;
            }
        }
    }

    /// <summary>
    /// Full rebuild: reloads and re-sorts items, writes the sorted order back to the profile, hides
    /// all "new" badges, then asks every grid to refill.
    /// </summary>
    public void Enable()
    {
        isActive = true;

        needToRefill = false;

        items.Clear();

        if (PlayerEditor.runtime != null)
        {
            if (PlayerEditor.runtime.selected != null)
            {
                if (GlobalDataKeeper.runtime.selectedProfile.itemsBought != null)
                {
                    items.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsBought);
                    // Sorting here fixes the indices later written into element names; the sorted
                    // array replaces the profile's itemsBought, so the profile keeps the same
                    // order.
                    items.Sort(ShopEditor.SortByMult);
                    GlobalDataKeeper.runtime.selectedProfile.itemsBought = items.ToArray();
                }
            }
        }

        clothNewObj.SetActive(false);
        helmetNewObj.SetActive(false);
        swordNewObj.SetActive(false);
        shieldNewObj.SetActive(false);
        abilityNewObj.SetActive(false);

        // Update clears this once all four equipment fills have finished.
        isLoading = true;

        // Each StartFill call returns at once if UIToggle.current is a toggle that is off, so this
        // sequence only fills grids when no toggle or a toggle that is on is current.
        StartFillAbilityGrid();
        StartFillBottleGrid();
        StartFillClothGrid();
        StartFillHelmetGrid();
        StartFillShieldGrid();
        StartFillSwordGrid();

        // Assignment replaces any gesture callback registered before, routing recognised gestures
        // to ability buttons.
        GestureSystemMultitouch.runtime.gestureRecogniced = GestRecogniced;
    }

    /// <summary>
    /// Asks the editor to re-dress the character for the current category when the triggering
    /// toggle turned off or no toggle is current, and only while this screen is active in the
    /// hierarchy.
    /// </summary>
    public void WearWeared()
    {
        if (UIToggle.current != null && UIToggle.current.value)
            return;

        if (gameObject.activeInHierarchy)
            PlayerEditor.runtime.CheckWeared(GetIntType());
    }

	/// <summary>
	/// Runs three checks each frame: the ten-second timer, the delayed cloth tab, and the end of
	/// loading.
	/// </summary>
	private void Update ()
    {
        if (!wasDisactivated && Time.realtimeSinceStartup - t > 10.0f)
        {
            wasDisactivated = true;
        }

        if (needToToggleCloth)
        {
            // Counts frames since ChoosePanel asked for the cloth tab; the tab opens on the second
            // Update.
            curFrameCount++;
            if (curFrameCount == 2)
            {
                cloth_cb.value = true;
                // SetClothPanel reads UIToggle.current, so the cloth toggle is put there for the
                // call and cleared afterwards, as a real click would do.
                UIToggle.current = cloth_cb;
                SetClothPanel();

                UIToggle.current = null;

                needToToggleCloth = false;
            }
        }

        // Loading is over only when all four equipment flags are clear; ability and bottle fills
        // do not use flags.
        if (isLoading && !isLoadingCloth && !isLoadingHelmet && 
            !isLoadingShield && !isLoadingSword)
        {
            isLoading = false;

            if (MenuControllerEditor.runtime.invAnim != null)
            {
                // Once loading is done, the inventory open animation is set to disable its target
                // after playing forward.
                MenuControllerEditor.runtime.invAnim.disableWhenFinished =
                    AnimationOrTween.DisableCondition.DisableAfterForward;
            }
        }
    }

    /// <summary>
    /// Finds the first ability item whose gesture group matches the recognised gesture and
    /// simulates a click on its button.
    /// </summary>
    public void GestRecogniced(string gestName)
    {
        int buttonNumToClick = -1;

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].type == 6 && items[i].ability.gestureGroupName == gestName)
            {
                buttonNumToClick = i;
                break;
            }
        }

        // Ability buttons are named by item index; with no match the lookup uses "-1", no child
        // has that name, and nothing is clicked.
        Transform abilityButton = abilityGrid.FindChild(buttonNumToClick.ToString());
        if (abilityButton != null)
        {
            abilityButton.gameObject.SendMessage("OnClick");
        }
    }

    /// <summary>
    /// Opens the tab matching the externally chosen item's type: 1 cloth, 2 helmet, 3 shield, 4
    /// sword, 5 bottle, 6 ability; other types do nothing.
    /// </summary>
    public void ChooseCategory()
    {
        if (GlobalDataKeeper.runtime.chosenItem != null)
        {
            switch (GlobalDataKeeper.runtime.chosenItem.type)
            {
                case 1:
                    curType = "cloth";
                    clothTog.value = true;
                    break;
                case 2:
                    curType = "helmet";
                    helmetTog.value = true;
                    break;
                case 3:
                    curType = "shield";
                    shieldTog.value = true;
                    break;
                case 4:
                    curType = "sword";
                    swordTog.value = true;
                    break;
                case 5:
                    curType = "bottle";
                    bottlesTog.value = true;
                    break;
                case 6:
                    curType = "ability";
                    abilityTog.value = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Index into items of the element shown in the description, or -1 when none is toggled on;
    /// CheckItems, ChooseCloth and WearCloth set and read it.
    /// </summary>
    private int itemNum;

    /// <summary>
    /// Writes the description of items[itemNum], or an empty text when itemNum is out of range (for
    /// example -1); it acts when called directly or from a toggle that is on.
    /// </summary>
    public void ShowDesc()
    {
        if (UIToggle.current == null || (UIToggle.current != null && UIToggle.current.value))
        {
            if (items.Count > itemNum && itemNum >= 0)
            {
                desc_lbl.text = items[itemNum].itemDescription;
            }
            else
            {
                desc_lbl.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Logs the choice to the profile and shows the item's description.
    /// </summary>
    public void Choose(BaseItem item)
    {
        GlobalDataKeeper.runtime.selectedProfile.AddLog("Inventory choose item " + item.itemName);

        desc_lbl.text = item.itemDescription;
    }

    /// <summary>
    /// Incremental recheck used when the screen is shown again: it reconciles each grid with the
    /// current bought items, then marks the worn or chosen element.
    /// </summary>
    public void CheckAll()
    {
        items.Clear();

        // Returns before touching any grid when no character is selected or the profile has no
        // bought items, leaving the grids as they were.
        if (PlayerEditor.runtime.selected != null)
        {
            if (GlobalDataKeeper.runtime.selectedProfile.itemsBought != null)
                items.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsBought);
            else
                return;
        }
        else return;

        items.Sort(ShopEditor.SortByMult);

        // The group numbers (126, 127, 128, 239) match the ones used by the fill coroutines, so
        // elements created by either path share one toggle group per category.
        CheckGrid(clothGrid, 1, 126, ChooseCloth);
        CheckItems(clothGrid, GlobalDataKeeper.runtime.selectedProfile.getItemCloth().itemName);

        CheckGrid(helmetGrid, 2, 127, ChooseHelmet);
        CheckItems(helmetGrid, GlobalDataKeeper.runtime.selectedProfile.getItemHelmet().itemName);

        CheckGrid(shieldGrid, 3, 128, ChooseShield);
        CheckItems(shieldGrid, GlobalDataKeeper.runtime.selectedProfile.getItemShield().itemName);

        CheckGrid(swordGrid, 4, 239, ChooseSword);
        CheckItems(swordGrid, GlobalDataKeeper.runtime.selectedProfile.getItemSword().itemName);

        // Abilities have no worn item, so CheckItems gets its default name and only a chosen
        // ability can be toggled on.
        CheckGrid(abilityGrid, 6, 0, ChooseAbility);
        CheckItems(abilityGrid);

        FillBottleGrid();
    }

    /// <summary>
    /// Brings a grid in line with items without rebuilding it: elements whose label no longer names
    /// a bought item are destroyed, survivors are renamed to their new index, and missing visible
    /// items of the given type are added.
    /// </summary>
    private void CheckGrid(Transform grid, int type, int group, EventDelegate.Callback deleg)
    {
        List<string> exists = new List<string>();

        GameObject newObj = null;

        // Picks the category's "new" badge; it is hidden first and shown again only if an element
        // in the grid is listed as new.
        switch (type)
        {
            case 1:
                newObj = clothNewObj;
                break;
            case 2:
                newObj = helmetNewObj;
                break;
            case 3:
                newObj = shieldNewObj;
                break;
            case 4:
                newObj = swordNewObj;
                break;
            case 6:
                newObj = abilityNewObj;
                break;
        }

        newObj.SetActive(false);

        for (int i = 0; i < grid.childCount; i++)
        {
            var trans = grid.GetChild(i);
            // Elements are matched to items by the item name shown in their label, so two items
            // with the same name map to the first one.
            var removeItem = items.FirstOrDefault(a => a.itemName == trans.GetComponent<InventoryItem>().name_lbl.text);

            if (removeItem == null)
            {
                // DestroyImmediate removes the child at once and shifts the rest down, so the
                // index is decremented to look at the child that moved into this slot.
                DestroyImmediate(trans.gameObject);
                i--;
            }
            else
            {
                exists.Add(removeItem.itemName);

                if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(removeItem.itemName))
                {
                    // The first new item found becomes the chosen item when none is chosen yet,
                    // which CheckItems later toggles on.
                    if (GlobalDataKeeper.runtime.chosenItem == null)
                        GlobalDataKeeper.runtime.chosenItem = removeItem;

                    newObj.SetActive(true);
                }

                // Renaming keeps the name-to-index rule valid after items was re-sorted; for
                // example, a survivor whose item is now at index 5 is renamed "5".
                trans.name = items.IndexOf(removeItem).ToString();
            }
        }

        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];

            // Only items of this grid's type that have no element yet and are not hidden are
            // added.
            if (item.type == type && !exists.Contains(item.itemName) && !item.isHidden)
            {
                Transform newElement;

                if (type != 6)
                {
                    newElement = Instantiate(itemPrefab);
                    newElement.parent = grid;
                    newElement.localScale = Vector3.one;
                    newElement.localPosition = Vector3.zero;

                    UIToggle tog = newElement.GetComponent<UIToggle>();
                    tog.group = group;

                    EventDelegate.Add(tog.onChange, deleg);

                    newElement.gameObject.AddComponent<UIDragScrollView>().scrollView =
                    grid.parent.GetComponent<UIScrollView>();

                    newElement.name = i.ToString();

                    InitItem(item, newElement.GetComponent<InventoryItem>());
                }
                else
                {
                    newElement = Instantiate(abilityPrefab);
                    newElement.parent = grid;
                    newElement.localScale = Vector3.one;
                    newElement.localPosition = Vector3.zero;
                    newElement.name = i.ToString();
                    EventDelegate.Add(newElement.GetComponent<UIToggle>().onChange, deleg);
                    EventDelegate.Add(newElement.GetComponent<UIButton>().onClick, PlayAbility);

                    InitItem(item, newElement.GetComponent<InventoryItem>());
                }

                if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(items[i].itemName))
                {
                    if (GlobalDataKeeper.runtime.chosenItem == null)
                        GlobalDataKeeper.runtime.chosenItem = items[i];

                    newObj.SetActive(true);
                    newElement.GetComponent<InventoryItem>().newObj.SetActive(true);
                }
            }
        }

        // New elements are created at the local origin, so the grid is repositioned afterwards.
        ListUtility.Reposition(grid);
    }

    private bool shouldDeactivate;

    /// <summary>
    /// Clears "new" markers when a category is left: each element's badge is hidden and its item
    /// name is removed from the profile's newInventoryItems.
    /// </summary>
    private void NewDeactivate(Transform grid)
    {
        if (!shouldDeactivate) return;

        int count = grid.childCount;

        for (int i = 0; i < count; i++)
        {
            grid.GetChild(i).GetComponent<InventoryItem>().newObj.SetActive(false);

            if (GlobalDataKeeper.runtime.selectedProfile != null)
            {
                // Relies on the element name being the item's index in items, so this is only
                // valid while the grid matches the current list.
                var t = items[int.Parse(grid.GetChild(i).name)];

                if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(t.itemName))
                {
                    GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Remove(t.itemName);
                }
            }
        }
    }

    /// <summary>
    /// Scrolls to the first element whose toggle is on; every child must carry a UIToggle.
    /// </summary>
    public static void ScrollToChosen(Transform grid)
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            if (grid.GetChild(i).GetComponent<UIToggle>().value)
            {
                ListUtility.ScrollToItem(grid.GetChild(i));
                break;
            }
        }
    }

    /// <summary>
    /// Called by the cloth tab toggle. Turning it on shows the tab's animation target, re-dresses
    /// the character for the category, hides the badge and marks the worn or chosen element;
    /// turning it off clears "new" markers.
    /// </summary>
    public void SetClothPanel()
    {
        if (UIToggle.current.value)
        {
            UIToggle.current.GetComponent<UIPlayAnimation>().target.gameObject.SetActive(true);

            GlobalDataKeeper.runtime.selectedProfile.AddLog("Inventory cloth category entered");

            // Clearing the current toggle before the calls below lets code that checks
            // UIToggle.current, such as ShowDesc, treat the work as not coming from a toggle.
            UIToggle.current = null;

            PlayerEditor.runtime.CheckWeared(GetIntType());

            clothNewObj.SetActive(false);
            curType = "cloth";

            if (PlayerEditor.runtime.selected != null)
                CheckItems(clothGrid, GlobalDataKeeper.runtime.selectedProfile.getItemCloth().itemName);
        }
        else
        {
            NewDeactivate(clothGrid);
        }
    }

    /// <summary>
    /// Same sequence as SetClothPanel for the helmet tab and grid.
    /// </summary>
    public void SetHelmetPanel()
    {
        if (UIToggle.current.value)
        {
            UIToggle.current.GetComponent<UIPlayAnimation>().target.gameObject.SetActive(true);

            GlobalDataKeeper.runtime.selectedProfile.AddLog("Inventory helmet category entered");

            UIToggle.current = null;

            PlayerEditor.runtime.CheckWeared(GetIntType());

            helmetNewObj.SetActive(false);
            curType = "helmet";

            if (PlayerEditor.runtime.selected != null)
                CheckItems(helmetGrid, GlobalDataKeeper.runtime.selectedProfile.getItemHelmet().itemName);
        }
        else
        {
            NewDeactivate(helmetGrid);
        }
    }

    /// <summary>
    /// Same sequence as SetClothPanel for the shield tab and grid.
    /// </summary>
    public void SetShieldPanel()
    {
        if (UIToggle.current.value)
        {
            UIToggle.current.GetComponent<UIPlayAnimation>().target.gameObject.SetActive(true);

            GlobalDataKeeper.runtime.selectedProfile.AddLog("Inventory shield category entered");

            UIToggle.current = null;

            PlayerEditor.runtime.CheckWeared(GetIntType());
            shieldNewObj.SetActive(false);
            curType = "shield";

            if (PlayerEditor.runtime.selected != null)
                CheckItems(shieldGrid, GlobalDataKeeper.runtime.selectedProfile.getItemShield().itemName);
        }
        else
        {
            NewDeactivate(shieldGrid);
        }
    }

    /// <summary>
    /// Same sequence as SetClothPanel for the sword tab and grid.
    /// </summary>
    public void SetSwordPanel()
    {
        if (UIToggle.current.value)
        {
            UIToggle.current.GetComponent<UIPlayAnimation>().target.gameObject.SetActive(true);

            GlobalDataKeeper.runtime.selectedProfile.AddLog("Inventory sword category entered");

            UIToggle.current = null;

            PlayerEditor.runtime.CheckWeared(GetIntType());
            swordNewObj.SetActive(false);
            curType = "sword";

            if (PlayerEditor.runtime.selected != null)
                CheckItems(swordGrid, GlobalDataKeeper.runtime.selectedProfile.getItemSword().itemName);
        }
        else
        {
            NewDeactivate(swordGrid);
        }
    }

    /// <summary>
    /// Sets each element's toggle and worn/purchased markers, records the toggled element in
    /// itemNum, then updates the description and scrolls to it.
    /// </summary>
    private void CheckItems(Transform grid, string wearedItemName = "")
    {
        bool found = false;

        for (int i = 0; i < grid.childCount; i++)
        {
            var invElement = grid.GetChild(i);

            var tog = invElement.GetComponent<UIToggle>();
            var script = invElement.GetComponent<InventoryItem>();

            // With no usable chosen item, or one of another type than this element, the worn item
            // is toggled on; otherwise the chosen item is toggled on and the worn marker is set
            // separately.
            if (GlobalDataKeeper.runtime.chosenItem == null || 
                GlobalDataKeeper.runtime.chosenItem.itemName == string.Empty || 
                GlobalDataKeeper.runtime.chosenItem.type != items[int.Parse(invElement.name)].type)
            {
                // In this branch markers are only switched on, and only while the element is
                // active in the hierarchy.
                if (items[int.Parse(invElement.name)].itemName == wearedItemName)
                {
                    tog.value = true;

                    if (invElement.gameObject.activeInHierarchy)
                        script.weared.SetActive(true);
                }
                else
                {
                    tog.value = false;

                    if (invElement.gameObject.activeInHierarchy)
                        script.purchased.SetActive(true);
                }
            }
            else
            {
                if (items[int.Parse(invElement.name)].itemName == GlobalDataKeeper.runtime.chosenItem.itemName)
                {
                    tog.value = true;
                    // Clears the chosen item once the loading panel hides, so the selection
                    // applies to one opening of the screen.
                    GlobalDataKeeper.runtime.loadingPanelHided += NullChosen;
                }
                else
                {
                    tog.value = false;
                }

                if (items[int.Parse(invElement.name)].itemName == wearedItemName)
                {
                    script.weared.SetActive(true);
                    script.purchased.SetActive(false);
                }
                else
                {
                    script.weared.SetActive(false);
                    script.purchased.SetActive(true);
                }
            }

            // When several toggles end up on, the last one in child order sets itemNum.
            if (tog.value)
            {
                found = true;
                itemNum = int.Parse(invElement.name);
            }
        }

        if (!found)
        {
            itemNum = -1;
        }

        ShowDesc();

        ScrollToChosen(grid);
    }

    /// <summary>
    /// Handler for the loading panel's hidden event; drops the chosen item.
    /// </summary>
    public void NullChosen()
    {
        GlobalDataKeeper.runtime.chosenItem = null;
    }

    /// <summary>
    /// Ability tab handler: on switching on it shows the tab, clears the badge and scrolls to the
    /// toggled ability; on switching off it clears "new" markers.
    /// </summary>
    public void SetAbilitiesPanel()
    {
        if (UIToggle.current.value)
        {
            UIToggle.current.GetComponent<UIPlayAnimation>().target.gameObject.SetActive(true);

            GlobalDataKeeper.runtime.selectedProfile.AddLog("Inventory abilities category entered");

            UIToggle.current = null;

            abilityNewObj.SetActive(false);
            PlayerEditor.runtime.CheckWeared(GetIntType());
            curType = "ability";

            ScrollToChosen(abilityGrid);
        }
        else
        {
            NewDeactivate(abilityGrid);
        }
    }

    /// <summary>
    /// Bottle tab handler: on switching on it shows the tab and refreshes the potion counters;
    /// switching off does nothing.
    /// </summary>
    public void SetBottlePanel()
    {
        if (UIToggle.current.value)
        {
            UIToggle.current.GetComponent<UIPlayAnimation>().target.gameObject.SetActive(true);

            GlobalDataKeeper.runtime.selectedProfile.AddLog("Inventory bottle category entered");

            UIToggle.current = null;

            PlayerEditor.runtime.CheckWeared(GetIntType());

            curType = "bottle";

            StartFillBottleGrid();
        }
    }

    /// <summary>
    /// Maps the open category to an item type for CheckWeared and Back: cloth 1, helmet 2, shield
    /// 3, sword 4, and 5 for "bottle", "ability" and any other value including empty.
    /// </summary>
    private int GetIntType()
    {
        switch (curType)
        {
            case "cloth":
                return 1;
            case "helmet":
                return 2;
            case "shield":
                return 3;
            case "sword":
                return 4;
            case "bottle":
                return 5; 
            case "ability":
                return 5;
        }

        return 5;
    }

    /// <summary>
    /// Starts a fill coroutine by name, so the string must match the method; the flag is set first
    /// so Update does not see loading as finished.
    /// </summary>
    private void FillClothCoroutine()
    {
        isLoadingCloth = true;
        StartCoroutine("FillClothGrid");
    }

    private void FillHelmetCoroutine()
    {
        isLoadingHelmet = true;
        StartCoroutine("FillHelmetGrid");
    }

    private void FillShieldCoroutine()
    {
        isLoadingShield = true;
        StartCoroutine("FillShieldGrid");
    }

    private void FillSwordCoroutine()
    {
        isLoadingSword = true;
        StartCoroutine("FillSwordGrid");
    }

    private void FillAbilityCoroutine()
    {
        StartCoroutine("FillAbilityGrid");
    }

    private void FillBottleCoroutine()
    {
        StartCoroutine("FillBottleGrid");
    }

    /// <summary>
    /// Refills only the open category, starting its coroutine directly without showing the loading
    /// panel.
    /// </summary>
    public void ReFillCurrent()
    {
        switch (curType)
        {
            case "cloth":
                FillClothCoroutine();
                break;

            case "helmet":
                FillHelmetCoroutine();
                break;
            case "shield":
                FillShieldCoroutine();
                break;
            case "sword":
                FillSwordCoroutine();
                break;
            case "bottle":
                FillBottleCoroutine();
                break;
            case "ability":
                FillAbilityCoroutine();
                break;
        }
    }

    /// <summary>
    /// Ignores a call from a toggle that was switched off; otherwise it marks the cloth grid as
    /// loading and passes FillClothCoroutine as the callback to SetLoading.
    /// </summary>
    public void StartFillClothGrid()
    {
        if (UIToggle.current != null && !UIToggle.current.value) return;

        isLoadingCloth = true;
        GlobalDataKeeper.runtime.SetLoading(true, FillClothCoroutine, LoadingPanelController.LoadingPanelType.Inventory);
    }

    public void StartFillHelmetGrid()
    {
        if (UIToggle.current != null && !UIToggle.current.value) return;

        isLoadingHelmet = true;
        GlobalDataKeeper.runtime.SetLoading(true, FillHelmetCoroutine, LoadingPanelController.LoadingPanelType.Inventory);
    }

    public void StartFillShieldGrid()
    {
        if (UIToggle.current != null && !UIToggle.current.value) return;

        isLoadingShield = true;
        GlobalDataKeeper.runtime.SetLoading(true, FillShieldCoroutine, LoadingPanelController.LoadingPanelType.Inventory);
    }

    public void StartFillSwordGrid()
    {
        if (UIToggle.current != null && !UIToggle.current.value) return;

        isLoadingSword = true;
        GlobalDataKeeper.runtime.SetLoading(true, FillSwordCoroutine, LoadingPanelController.LoadingPanelType.Inventory);
    }

    /// <summary>
    /// Ability and bottle fills skip the loading panel and start their coroutines directly.
    /// </summary>
    public void StartFillAbilityGrid()
    {
        if (UIToggle.current != null && !UIToggle.current.value) return;

        FillAbilityCoroutine();
    }

    public void StartFillBottleGrid()
    {
        if (UIToggle.current != null && !UIToggle.current.value) return;

        FillBottleCoroutine();
    }

    /// <summary>
    /// Destroys every element of the five item grids, iterating backwards so that removing a child
    /// does not shift the ones still to visit.
    /// </summary>
    public void ClearGrids()
    {
        var count = clothGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(clothGrid.GetChild(i).gameObject);
        }

        count = helmetGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(helmetGrid.GetChild(i).gameObject);
        }

        count = shieldGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(shieldGrid.GetChild(i).gameObject);
        }

        count = swordGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(swordGrid.GetChild(i).gameObject);
        }

        count = abilityGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(abilityGrid.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the cloth grid over several frames: clears it, stops early if the tab was switched
    /// off, the screen is inactive or no character is selected, then creates one element per
    /// visible cloth item.
    /// </summary>
    private IEnumerator FillClothGrid()
    {
        desc_lbl.text = string.Empty;

        var count = clothGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(clothGrid.GetChild(i).gameObject);
        }

        // The early exit still clears the flag, releases the loading panel and runs CheckItems on
        // the now empty grid.
        if ((UIToggle.current != null && !UIToggle.current.value) || !isActive || PlayerEditor.runtime.selected == null)
        {
            isLoadingCloth = false;
            GlobalDataKeeper.runtime.SetLoading(false);
            CheckItems(clothGrid, GlobalDataKeeper.runtime.selectedProfile.getItemCloth().itemName);
            yield break;
        }
        
        // wearedTypes and itemsWeared are parallel arrays: the index of "cloth" in the first gives
        // the worn cloth in the second.
        List<string> wearedTypes = new List<string>();
        if (GlobalDataKeeper.runtime.selectedProfile.wearedTypes != null)
        {
            wearedTypes.AddRange(GlobalDataKeeper.runtime.selectedProfile.wearedTypes);
        }

        List<BaseItem> wearedItems = new List<BaseItem>();
        if (GlobalDataKeeper.runtime.selectedProfile.itemsWeared != null)
        {
            wearedItems.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsWeared);
        }

        bool isClothWeared = wearedTypes.Contains("cloth");
        BaseItem cloth = null;

        if (isClothWeared)
            cloth = wearedItems[wearedTypes.IndexOf("cloth")];

        int j = -1;

        Transform choosed = null;

        for (int i = 0; i < items.Count; i++)
        {
            BaseItem curItem = items[i];

            // j advances with i before the skip test, so element names are always indices into
            // items, hidden and null entries included.
            j++;

            if (curItem == null || (curItem.isHidden == true && showHidden == false))
                continue;
            if (curItem.type == 1)
            {
                Transform newElement = Instantiate(itemPrefab);
                newElement.parent = clothGrid;
                newElement.localScale = Vector3.one;
                newElement.localPosition = Vector3.zero;

                UIToggle tog = newElement.GetComponent<UIToggle>();
                tog.group = 126;

                EventDelegate.Add(tog.onChange, ChooseCloth);

                // The worn cloth is recognised by comparing cloth data with PlayerCloth.IsEqual
                // rather than by name, and its element starts switched on and is remembered for
                // scrolling.
                if (isClothWeared && PlayerCloth.IsEqual(curItem.cloth, cloth.cloth))
                {
                    choosed = newElement;
                    tog.startsActive = true;
                }
                else
                {
                    tog.startsActive = false;
                }

                newElement.gameObject.AddComponent<UIDragScrollView>().scrollView =
                    clothGrid.parent.GetComponent<UIScrollView>();
                newElement.name = j.ToString();

                InventoryItem invItem = newElement.GetComponent<InventoryItem>();

                InitItem(curItem, invItem);

                if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(curItem.itemName))
                {
                    clothNewObj.SetActive(true);
                    invItem.newObj.SetActive(true);
                }
            }
            
            // Yields a frame when j is a multiple of 7 (0, 7, 14...), spreading creation across
            // frames; entries skipped above never reach this check.
            if (j % 7 == 0)
            {
                yield return 0;
            }
        }

        ListUtility.Reposition(clothGrid);

        if (choosed != null)
        {
            ListUtility.ScrollToItem(choosed);
        }

        // The flag may already be clear if a choice made during loading released the panel, so the
        // panel is released here only when still held.
        if (isLoadingCloth)
        {
            isLoadingCloth = false;
            GlobalDataKeeper.runtime.SetLoading(false);
        }

        CheckItems(clothGrid, GlobalDataKeeper.runtime.selectedProfile.getItemCloth().itemName);
    }



    /// <summary>
    /// Cloth toggle handler: when the inventory is open and a preview copy exists, a newly
    /// switched-on cloth that differs from the worn one is recorded and worn through the loading
    /// panel.
    /// </summary>
    public void ChooseCloth()
    {
        if (MenuControllerEditor.runtime.inventoryToggle.value && UIToggle.current.value && PlayerEditor.runtime.selectedCopy != null)
        {
            var list = PlayerEditor.runtime.selectedCopy.wearedTypes.ToList();

            // Assumes the preview copy has a "cloth" slot; its worn item is compared by name with
            // the clicked element's item.
            BaseItem wearedItem = PlayerEditor.runtime.selectedCopy.itemsWeared[list.IndexOf("cloth")];

            if (wearedItem.itemName == items[int.Parse(UIToggle.current.name)].itemName)
            {
                return;
            }

            GlobalDataKeeper.runtime.selectedProfile.AddLog("Inventory cloth category entered");

            ListUtility.ScrollToItem(UIToggle.current.transform);

            // itemNum carries the clicked index to WearCloth, which runs later as the loading
            // callback after UIToggle.current is cleared.
            itemNum = int.Parse(UIToggle.current.name);
            UIToggle.current = null;

            GlobalDataKeeper.runtime.SetLoading(true, WearCloth, LoadingPanelController.LoadingPanelType.Inventory);

            if (isLoadingCloth)
            {
                isLoadingCloth = false;
                GlobalDataKeeper.runtime.SetLoading(false);
            }
        }
    }

    /// <summary>
    /// Loading callback for a cloth choice: clears the current cloth, rebuilds the preview copy
    /// from the selected profile with items[itemNum] in the cloth slot, dresses the character and
    /// releases the panel.
    /// </summary>
    public void WearCloth()
    {
        PlayerEditor.runtime.ClearCloth();

        PlayerEditor.runtime.selectedCopy = new BaseProfile(PlayerEditor.runtime.selected);

        var list = PlayerEditor.runtime.selectedCopy.wearedTypes.ToList();

        PlayerEditor.runtime.selectedCopy.itemsWeared[list.IndexOf("cloth")] = items[itemNum];

        Choose(items[itemNum]);

        PlayerEditor.runtime.WearWeared(PlayerEditor.runtime.selectedCopy, false, true);

        GlobalDataKeeper.runtime.SetLoading(false);
    }

    /// <summary>
    /// Same frame-spread rebuild as FillClothGrid for helmets; the worn helmet is recognised by
    /// matching bundle names.
    /// </summary>
    private IEnumerator FillHelmetGrid()
    {
        desc_lbl.text = string.Empty;

        var count = helmetGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(helmetGrid.GetChild(i).gameObject);
        }

        if ((UIToggle.current != null && !UIToggle.current.value) || !isActive || PlayerEditor.runtime.selected == null)
        {
            isLoadingHelmet = false;
            GlobalDataKeeper.runtime.SetLoading(false);
            CheckItems(helmetGrid, GlobalDataKeeper.runtime.selectedProfile.getItemHelmet().itemName);
            yield break;
        }

        List<string> wearedTypes = new List<string>();
        if (GlobalDataKeeper.runtime.selectedProfile.wearedTypes != null)
        {
            wearedTypes.AddRange(GlobalDataKeeper.runtime.selectedProfile.wearedTypes);
        }

        List<BaseItem> wearedItems = new List<BaseItem>();
        if (GlobalDataKeeper.runtime.selectedProfile.itemsWeared != null)
        {
            wearedItems.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsWeared);
        }

        bool isHelmetWeared = wearedTypes.Contains("helmet");
        CharacterElement helmet = null;

        if (isHelmetWeared)
            helmet = wearedItems[wearedTypes.IndexOf("helmet")].helmet;


        int j = -1;

        Transform choosed = null;

        for (int i = 0; i < items.Count; i++)
        {
            BaseItem curItem = items[i];

            j++;

            if (curItem == null || (curItem.isHidden == true && showHidden == false))
                continue;
            if (curItem.type == 2)
            {
                Transform newElement = Instantiate(itemPrefab);
                newElement.parent = helmetGrid;
                newElement.localScale = Vector3.one;
                newElement.localPosition = Vector3.zero;

                UIToggle tog = newElement.GetComponent<UIToggle>();
                tog.group = 127;

                EventDelegate.Add(tog.onChange, ChooseHelmet);

                if (isHelmetWeared && curItem.helmet.bundleName == helmet.bundleName)
                {
                    choosed = newElement;
                    tog.startsActive = true;
                }
                else
                {
                    tog.startsActive = false;
                }

                newElement.gameObject.AddComponent<UIDragScrollView>().scrollView =
                helmetGrid.parent.GetComponent<UIScrollView>();
                newElement.name = j.ToString();

                InventoryItem invItem = newElement.GetComponent<InventoryItem>();

                InitItem(curItem, invItem);

                if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(curItem.itemName))
                {
                    helmetNewObj.SetActive(true);
                    invItem.newObj.SetActive(true);
                }
            }

            if (j % 7 == 0)
            {
                yield return 0;
            }
        }

        ListUtility.Reposition(helmetGrid);

        if (choosed != null)
        {
            ListUtility.ScrollToItem(choosed);
        }

        if (isLoadingHelmet)
        {
            isLoadingHelmet = false;
            GlobalDataKeeper.runtime.SetLoading(false);
        }

        CheckItems(helmetGrid, GlobalDataKeeper.runtime.selectedProfile.getItemHelmet().itemName);
    }

    /// <summary>
    /// Helmet toggle handler: unlike cloth it needs no loading panel; it rebuilds the preview copy
    /// from the selected profile with the clicked helmet in the "helmet" slot and dresses the
    /// character at once.
    /// </summary>
    public void ChooseHelmet()
    {
        if (MenuControllerEditor.runtime.inventoryToggle.value && UIToggle.current.value && PlayerEditor.runtime.selectedCopy != null)
        {
            var list = PlayerEditor.runtime.selectedCopy.wearedTypes.ToList();

            BaseItem wearedItem = PlayerEditor.runtime.selectedCopy.itemsWeared[list.IndexOf("helmet")];

            if (wearedItem.itemName == items[int.Parse(UIToggle.current.name)].itemName)
            {
                return;
            }

            ListUtility.ScrollToItem(UIToggle.current.transform);

            PlayerEditor.runtime.selectedCopy = new BaseProfile(PlayerEditor.runtime.selected);
            var index = PlayerEditor.runtime.selectedCopy.wearedTypes.ToList().IndexOf("helmet");
            PlayerEditor.runtime.selectedCopy.itemsWeared[index] = items[int.Parse(UIToggle.current.name)];
            Choose(items[int.Parse(UIToggle.current.name)]);

            PlayerEditor.runtime.WearWeared(PlayerEditor.runtime.selectedCopy, false, true);

            if (isLoadingHelmet)
            {
                isLoadingHelmet = false;
                GlobalDataKeeper.runtime.SetLoading(false);
            }
        }
    }

    /// <summary>
    /// Same frame-spread rebuild as FillClothGrid for shields; the worn shield is recognised by
    /// matching bundle names.
    /// </summary>
    private IEnumerator FillShieldGrid()
    {
        desc_lbl.text = string.Empty;

        var count = shieldGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(shieldGrid.GetChild(i).gameObject);
        }

        if ((UIToggle.current != null && !UIToggle.current.value) || !isActive || PlayerEditor.runtime.selected == null)
        {
            isLoadingShield = false;
            GlobalDataKeeper.runtime.SetLoading(false);
            CheckItems(shieldGrid, GlobalDataKeeper.runtime.selectedProfile.getItemShield().itemName);
            yield break;
        }

        List<string> wearedTypes = new List<string>();
        if (GlobalDataKeeper.runtime.selectedProfile.wearedTypes != null)
        {
            wearedTypes.AddRange(GlobalDataKeeper.runtime.selectedProfile.wearedTypes);
        }

        List<BaseItem> wearedItems = new List<BaseItem>();
        if (GlobalDataKeeper.runtime.selectedProfile.itemsWeared != null)
        {
            wearedItems.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsWeared);
        }

        bool isShieldWeared = wearedTypes.Contains("shield");
        CharacterElement shield = null;

        if (isShieldWeared)
            shield = wearedItems[wearedTypes.IndexOf("shield")].shield;

        int j = -1;

        Transform choosed = null;

        for (int i = 0; i < items.Count; i++)
        {
            BaseItem curItem = items[i];

            j++;

            if (curItem == null || (curItem.isHidden == true && showHidden == false))
                continue;
            if (curItem.type == 3)
            {
                Transform newElement = Instantiate(itemPrefab);
                newElement.parent = shieldGrid;
                newElement.localScale = Vector3.one;
                newElement.localPosition = Vector3.zero;

                UIToggle tog = newElement.GetComponent<UIToggle>();
                tog.group = 128;

                EventDelegate.Add(tog.onChange, ChooseShield);

                if (isShieldWeared && curItem.shield.bundleName == shield.bundleName)
                {
                    choosed = newElement;
                    tog.startsActive = true;
                }
                else
                {
                    tog.startsActive = false;
                }

                newElement.gameObject.AddComponent<UIDragScrollView>().scrollView =
                shieldGrid.parent.GetComponent<UIScrollView>();
                newElement.name = j.ToString();

                InventoryItem invItem = newElement.GetComponent<InventoryItem>();

                InitItem(curItem, invItem);

                if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(curItem.itemName))
                {
                    shieldNewObj.SetActive(true);
                    invItem.newObj.SetActive(true);
                }
            }

            if (j % 7 == 0)
            {
                yield return 0;
            }
        }

        ListUtility.Reposition(shieldGrid);

        if (choosed != null)
        {
            ListUtility.ScrollToItem(choosed);
        }

        if (isLoadingShield)
        {
            isLoadingShield = false;
            GlobalDataKeeper.runtime.SetLoading(false);
        }

        CheckItems(shieldGrid, GlobalDataKeeper.runtime.selectedProfile.getItemShield().itemName);
    }

    /// <summary>
    /// Shield toggle handler, following the same steps as ChooseHelmet with the "shield" slot.
    /// </summary>
    public void ChooseShield()
    {
        if (MenuControllerEditor.runtime.inventoryToggle.value && UIToggle.current.value && PlayerEditor.runtime.selectedCopy != null)
        {
            var list = PlayerEditor.runtime.selectedCopy.wearedTypes.ToList();

            BaseItem wearedItem = PlayerEditor.runtime.selectedCopy.itemsWeared[list.IndexOf("shield")];

            if (wearedItem.itemName == items[int.Parse(UIToggle.current.name)].itemName)
            {
                return;
            }

            ListUtility.ScrollToItem(UIToggle.current.transform);

            PlayerEditor.runtime.selectedCopy = new BaseProfile(PlayerEditor.runtime.selected);
            var index = PlayerEditor.runtime.selectedCopy.wearedTypes.ToList().IndexOf("shield");
            PlayerEditor.runtime.selectedCopy.itemsWeared[index] = items[int.Parse(UIToggle.current.name)];
            Choose(items[int.Parse(UIToggle.current.name)]);

            PlayerEditor.runtime.WearWeared(PlayerEditor.runtime.selectedCopy, false, true);

            if (isLoadingShield)
            {
                isLoadingShield = false;
                GlobalDataKeeper.runtime.SetLoading(false);
            }
        }
    }

    /// <summary>
    /// Same frame-spread rebuild as FillClothGrid for swords; the worn sword's element gets its
    /// toggle value set directly while being built.
    /// </summary>
    private IEnumerator FillSwordGrid()
    {
        desc_lbl.text = string.Empty;

        var count = swordGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(swordGrid.GetChild(i).gameObject);
        }

        if ((UIToggle.current != null && !UIToggle.current.value) || !isActive || PlayerEditor.runtime.selected == null)
        {
            isLoadingSword = false;
            GlobalDataKeeper.runtime.SetLoading(false);
            CheckItems(swordGrid, GlobalDataKeeper.runtime.selectedProfile.getItemSword().itemName);
            yield break;
        }

        List<string> wearedTypes = new List<string>();
        if (GlobalDataKeeper.runtime.selectedProfile.wearedTypes != null)
        {
            wearedTypes.AddRange(GlobalDataKeeper.runtime.selectedProfile.wearedTypes);
        }

        List<BaseItem> wearedItems = new List<BaseItem>();
        if (GlobalDataKeeper.runtime.selectedProfile.itemsWeared != null)
        {
            wearedItems.AddRange(GlobalDataKeeper.runtime.selectedProfile.itemsWeared);
        }

        bool isSwordWeared = wearedTypes.Contains("sword");
        CharacterElement sword = null;

        if (isSwordWeared)
            sword = wearedItems[wearedTypes.IndexOf("sword")].sword;


        int j = -1;

        Transform choosed = null;

        for (int i = 0; i < items.Count; i++)
        {
            BaseItem curItem = items[i];

            j++;

            if (curItem == null || (curItem.isHidden == true && showHidden == false))
                continue;
            if (curItem.type == 4)
            {
                Transform newElement = Instantiate(itemPrefab);
                newElement.parent = swordGrid;
                newElement.localScale = Vector3.one;
                newElement.localPosition = Vector3.zero;

                UIToggle tog = newElement.GetComponent<UIToggle>();
                tog.group = 239;

                EventDelegate.Add(tog.onChange, ChooseSword);

                // Setting tog.value here can fire the onChange handler added just above.
                if (isSwordWeared && curItem.sword.bundleName == sword.bundleName)
                {
                    choosed = newElement;
                    tog.value = true;
                }
                else
                {
                    tog.value = false;
                }

                newElement.gameObject.AddComponent<UIDragScrollView>().scrollView =
                swordGrid.parent.GetComponent<UIScrollView>();
                newElement.name = j.ToString();

                InventoryItem invItem = newElement.GetComponent<InventoryItem>();

                InitItem(curItem, invItem);

                if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(curItem.itemName))
                {
                    swordNewObj.SetActive(true);
                    invItem.newObj.SetActive(true);
                }
            }

            if (j % 7 == 0)
            {
                yield return 0;
            }
        }

        ListUtility.Reposition(swordGrid);

        if (choosed != null)
        {
            ListUtility.ScrollToItem(choosed);
        }

        if (isLoadingSword)
        {
            isLoadingSword = false;
            GlobalDataKeeper.runtime.SetLoading(false);
        }

        CheckItems(swordGrid, GlobalDataKeeper.runtime.selectedProfile.getItemSword().itemName);
    }

    /// <summary>
    /// Sword toggle handler, following the same steps as ChooseHelmet with the "sword" slot.
    /// </summary>
    public void ChooseSword()
    {
        if (MenuControllerEditor.runtime.inventoryToggle.value && UIToggle.current.value && PlayerEditor.runtime.selectedCopy != null)
        {
            var list = PlayerEditor.runtime.selectedCopy.wearedTypes.ToList();

            BaseItem wearedItem = PlayerEditor.runtime.selectedCopy.itemsWeared[list.IndexOf("sword")];

            if (wearedItem.itemName == items[int.Parse(UIToggle.current.name)].itemName)
            {
                return;
            }

            ListUtility.ScrollToItem(UIToggle.current.transform);

            PlayerEditor.runtime.selectedCopy = new BaseProfile(PlayerEditor.runtime.selected);
            var index = PlayerEditor.runtime.selectedCopy.wearedTypes.ToList().IndexOf("sword");
            PlayerEditor.runtime.selectedCopy.itemsWeared[index] = items[int.Parse(UIToggle.current.name)];
            Choose(items[int.Parse(UIToggle.current.name)]);

            PlayerEditor.runtime.WearWeared(PlayerEditor.runtime.selectedCopy, false, true);

            if (isLoadingSword)
            {
                isLoadingSword = false;
                GlobalDataKeeper.runtime.SetLoading(false);
            }
        }
    }

    /// <summary>
    /// Shows the selected profile's health and energy potion counts when a character is selected,
    /// then yields once.
    /// </summary>
    private IEnumerator FillBottleGrid()
    {
        if (PlayerEditor.runtime.selected != null)
        {
            lifeCount.text = GlobalDataKeeper.runtime.selectedProfile.healthPotions.ToString();
            energyCount.text = GlobalDataKeeper.runtime.selectedProfile.energyPotions.ToString();
        }

        yield return 0;
    }

    /// <summary>
    /// Rebuilds the ability grid in one pass: only type 6 items with a non-empty ability name get
    /// an element, each wired to choose on toggle and to play on click.
    /// </summary>
    private IEnumerator FillAbilityGrid()
    {
        desc_lbl.text = string.Empty;

        var count = abilityGrid.childCount;

        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(abilityGrid.GetChild(i).gameObject);
        }

        if ((UIToggle.current != null && !UIToggle.current.value) || !isActive || PlayerEditor.runtime.selected == null)
        {
            CheckItems(abilityGrid);
            yield break;
        }

        int j = -1;

        Transform choosed = null;

        for (int i = 0; i < items.Count; i++)
        {
            BaseItem curItem = items[i];

            j++;

            if (curItem == null || (curItem.isHidden == true && showHidden == false))
                continue;
            if (curItem.type == 6 && curItem.ability.abilityName.Length != 0)
            {
                Transform newElement = Instantiate(abilityPrefab);
                newElement.parent = abilityGrid;
                newElement.localScale = Vector3.one;
                newElement.localPosition = Vector3.zero;

                newElement.name = j.ToString();

                EventDelegate.Add(newElement.GetComponent<UIToggle>().onChange, ChooseAbility);
                EventDelegate.Add(newElement.GetComponent<UIButton>().onClick, PlayAbility);

                InventoryItem invItem = newElement.GetComponent<InventoryItem>();

                InitItem(curItem, invItem);

                if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(curItem.itemName))
                {
                    abilityNewObj.SetActive(true);
                    invItem.newObj.SetActive(true);
                }
            }
        }

        var grid = abilityGrid.GetComponent<UIGrid>();

        // Repositions at once and again on the grid's next update via repositionNow.
        grid.Reposition();
        grid.repositionNow = true;

        if (choosed != null)
        {
            ListUtility.ScrollToItem(choosed);
        }

        // j ends at items.Count - 1, so one frame passes before CheckItems only when that is a
        // multiple of 7; with 8 items j ends at 7 and it yields, with 9 it does not.
        if (j % 7 == 0)
        {
            yield return 0;
        }

        CheckItems(abilityGrid);
    }

    /// <summary>
    /// Last ability toggle switched on; AbilityEnded switches it off when the animation ends.
    /// </summary>
    private UIToggle curAbility;
    /// <summary>
    /// Keeps AbilityEnded subscribed at most once to the character's animation-ended event.
    /// </summary>
    private bool hasEvent = false;

    /// <summary>
    /// Remembers, scrolls to and describes an ability when its toggle turns on.
    /// </summary>
    public void ChooseAbility()
    {
        if (UIToggle.current != null && UIToggle.current.value)
        {
            curAbility = UIToggle.current;
            ListUtility.ScrollToItem(UIToggle.current.transform);
            Choose(items[int.Parse(UIToggle.current.name)]);
        }
    }

    /// <summary>
    /// Plays a non-health ability with at least one animation set on the preview character; the set
    /// is the first in animSet whose name equals the ability's RandomSet, or null if none matches.
    /// </summary>
    public void PlayAbility()
    {
        BaseItem tmpItem = items[int.Parse(UIButton.current.name)];

        if (PlayerEditor.runtime.characterPrefab.character != null && !tmpItem.ability.isHealth && tmpItem.ability.animationSetName.Count > 0)
        {
            if (!hasEvent)
            {
                hasEvent = true;
                PlayerEditor.runtime.characterPrefab.character.GetComponent<PlayAnimSet>().animationEnded += AbilityEnded;
            }
            
            PlayerEditor.runtime.characterPrefab.character.GetComponent<PlayAnimSet>().CurrentSet =
                GlobalDataKeeper.runtime.animSet.FirstOrDefault(a => a.setName == tmpItem.ability.RandomSet);
        }
    }

    /// <summary>
    /// optionCanBeNone is enabled for the moment of switching the toggle off so the toggle can be
    /// turned off, then disabled again; the handler then unsubscribes itself.
    /// </summary>
    public void AbilityEnded()
    {
        if (curAbility != null)
        { 
            curAbility.optionCanBeNone = true;
            curAbility.value = false;
            curAbility.optionCanBeNone = false;
        }

        PlayerEditor.runtime.characterPrefab.character.GetComponent<PlayAnimSet>().animationEnded -= AbilityEnded;

        hasEvent = false;
    }

    /// <summary>
    /// Fills an element's label, sprite, id and owner, marks it worn if any entry in the profile's
    /// worn items has the same name, and shows or hides its "new" badge.
    /// </summary>
    private void InitItem(BaseItem item, InventoryItem invItem)
    {
        invItem.name_lbl.text = item.itemName;

        invItem.image.spriteName = item.spriteName;

        invItem.inventory = this;

        if (StaticVariables.enableDebugLogs)
            Debug.Log(item.itemName + " id = " + item.id);

        invItem.itemId = item.id;

        if (item.type == 6 && item.ability != null)
        {
            // Abilities get a one-letter type label: "L" for health abilities, "A" for others.
            invItem.abilityType_lbl.text = item.ability.isHealth ? "L" : "A";
        }

        if (invItem.weared != null)
        {
            invItem.weared.SetActive(false);

            if (GlobalDataKeeper.runtime.selectedProfile.itemsWeared != null)
            {
                for (int i = 0; i < GlobalDataKeeper.runtime.selectedProfile.itemsWeared.Length; i++)
                {
                    BaseItem tmpWeared = GlobalDataKeeper.runtime.selectedProfile.itemsWeared[i];

                    if (tmpWeared == null)
                        continue;

                    if (tmpWeared.itemName == item.itemName)
                    {
                        invItem.weared.SetActive(true);
                        invItem.purchased.SetActive(false);
                    }
                }
            }

            // When no worn entry matched, the purchased marker is shown instead.
            if (!invItem.weared.activeSelf)
            {
                invItem.purchased.SetActive(true);
                invItem.weared.SetActive(false);
            }
        }
        else if (invItem.purchased != null)
        {
            invItem.purchased.SetActive(true);
            invItem.weared.SetActive(false);
        }

        if (GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Contains(item.itemName))
        {
            invItem.newObj.SetActive(true);
        }
        else
        {
            invItem.newObj.SetActive(false);
        }
    }
    
    /// <summary>
    /// Deletes the preview character while keeping its profile, restores the profile afterwards,
    /// restarts loading through the character and releases the loading panel.
    /// </summary>
    public void Unload()
    {
        BaseProfile tmpProfile = PlayerEditor.runtime.characterPrefab.profile;

        PlayerEditor.runtime.characterPrefab.DeleteCharacter(true);
        PlayerEditor.runtime.characterPrefab.profile = tmpProfile;

        PlayerEditor.runtime.characterPrefab.StartLoading_panel(false);

        GlobalDataKeeper.runtime.SetLoading(false);
    }

    /// <summary>
    /// Leaving the inventory rebuilds the profile's ability button setup, re-dresses the character
    /// for the current category, drops the chosen item and clears "new" markers in that category's
    /// grid.
    /// </summary>
    public void Back()
    {
        int type = GetIntType();

        GlobalDataKeeper.runtime.selectedProfile.InitAbilityButtonsConfiguration();
        
        PlayerEditor.runtime.CheckWeared(type);

        GlobalDataKeeper.runtime.chosenItem = null;

        switch (type)
        {
            case 1:
                NewDeactivate(clothGrid);
                break;
            case 2:
                NewDeactivate(helmetGrid);
                break;
            case 3:
                NewDeactivate(shieldGrid);
                break;
            case 4:
                NewDeactivate(swordGrid);
                break;
            case 6:
                NewDeactivate(abilityGrid);
                break;
        }
    }
}
