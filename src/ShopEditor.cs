using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The shop screen of the menu: the catalogue's items of one category at a time, as ShopItem
/// entries in a grid, each with its price and its buy button. A grid child's name is the index of
/// its item in items.
/// </summary>
public class ShopEditor : MonoBehaviour
{
    public static ShopEditor runtime;

    /// <summary>
    /// The catalogue items on sale (hidden ones left out), sorted by SortByMult.
    /// </summary>
    public List<BaseItem> items = new List<BaseItem>();

    public ProfileInfo profileInfo;

    /// <summary>
    /// Shown when the player has the medals for an item but not the money.
    /// </summary>
    public UINotEnoughMoneyMessage notEnoughMoneyMessage;

    public Transform itemPrefab;
    public Transform grid;

    /// <summary>
    /// The category toggles, one for each item type the shop sells.
    /// </summary>
    public UIToggle packsTog;
    public UIToggle clothTog;
    public UIToggle helmetTog;
    public UIToggle shieldTog;
    public UIToggle swordTog;
    public UIToggle bottlesTog;
    public UIToggle abilityTog;
    public UIToggle moneyTog;

    public bool isActive = false;

    /// <summary>
    /// Set when the items or the profile changed; the next showing rebuilds through Enable.
    /// </summary>
    public bool needToRefill = true;

    /// <summary>
    /// Set by a caller that opens the shop and picks the category itself; the opening then leaves
    /// the category alone.
    /// </summary>
    public bool forceGroup = false;

    /// <summary>
    /// The item type (BaseItem.type) of the category shown.
    /// </summary>
    private int curType = 1;

    private void Awake()
    {
        runtime = this;

        AddCategory(packsTog, 0);
        AddCategory(clothTog, 1);
        AddCategory(helmetTog, 2);
        AddCategory(shieldTog, 3);
        AddCategory(swordTog, 4);
        AddCategory(bottlesTog, 5);
        AddCategory(abilityTog, 6);
        AddCategory(moneyTog, 7);
    }

    private void OnEnable()
    {
        isActive = true;

        if (needToRefill)
            Enable();

        if (forceGroup)
            forceGroup = false;
        else
            ChooseCategory();
    }

    private void OnDisable()
    {
        isActive = false;
    }

    /// <summary>
    /// Lower itemMultiplyer first.
    /// </summary>
    public static int SortByMult(BaseItem a, BaseItem b)
    {
        return a.itemMultiplyer.CompareTo(b.itemMultiplyer);
    }

    /// <summary>
    /// Takes the items on sale afresh from the catalogue and rebuilds the grid.
    /// </summary>
    public void Enable()
    {
        isActive = true;
        needToRefill = false;

        items = GlobalDataKeeper.runtime.items.Where(a => a != null && !a.isHidden).ToList();
        items.Sort(SortByMult);

        profileInfo.Enable();

        FillGrid();
    }

    /// <summary>
    /// Shows the category of GlobalDataKeeper's chosenItem, or the current one when no item is
    /// chosen.
    /// </summary>
    public void ChooseCategory()
    {
        if (GlobalDataKeeper.runtime.chosenItem != null)
            curType = GlobalDataKeeper.runtime.chosenItem.type;

        UIToggle tog = GetToggle(curType);
        if (tog != null)
            tog.value = true;

        FillGrid();
    }

    public void ClearGrids()
    {
        // From the last child down, because DestroyImmediate takes each child out at once.
        for (int i = grid.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(grid.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// A ShopItem's buy button sends this with itself. The price is paid from the profile's
    /// balance of its kind (priceValue 1 silver, 2 gold, 3 real; 0 is free) once the medals it
    /// requires are reached. Coin packs and bottles add their amount each time they are bought;
    /// other items are bought once and go to the inventory as new (a pack with the items it holds).
    /// With the medals but not the money, the not-enough-money message is shown.
    /// </summary>
    public void Buy(GameObject button)
    {
        Transform entry = button.transform;
        while (entry.parent != grid)
        {
            entry = entry.parent;
        }
        BaseItem item = items[int.Parse(entry.name)];

        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        ItemInfo info = profile.shopInfo.FirstOrDefault(a => a.itemName == item.itemName);

        bool isOwned = item.type != 5 && item.type != 7 && profile.itemsBought.Any(a => a.id == item.id);
        if (isOwned || profile.medalsCount < item.medalsRequired || !CanPay(profile, item))
        {
            if (info != null)
                info.attemptsToBuy++;

            if (!isOwned && profile.medalsCount >= item.medalsRequired)
                notEnoughMoneyMessage.Show();
            return;
        }

        switch (item.priceValue)
        {
            case 1:
                profile.silverCount -= item.price;
                break;
            case 2:
                profile.goldCount -= item.price;
                break;
            case 3:
                profile.realCount -= item.price;
                break;
        }

        if (info != null)
        {
            info.numberOfPurchases++;
            info.boughtTime = DateTime.UtcNow.ToString();
            info.unlockType = item.priceValue == 0 ? "Free" : "Bought";
        }

        if (item.type == 7)
        {
            if (item.isGold)
                profile.goldCount += item.currAmount;
            if (item.isSilver)
                profile.silverCount += item.currAmount;
        }
        else if (item.type == 5)
        {
            // A potion gives reserved bottles, as a prize does (WinWIndow.GetPrize).
            if (item.isHealth)
                profile.healthPotions += item.reserved;
            if (item.isEnergy)
                profile.energyPotions += item.reserved;
        }
        else
        {
            // The four bought arrays run in parallel, so all are rebuilt from one list.
            List<BaseItem> bought = new List<BaseItem>(profile.itemsBought);
            List<BaseItem> added = new List<BaseItem> { item };

            // A pack (type 0) also brings the items it holds that are not owned yet, so that
            // wearing it puts them on.
            if (item.type == 0)
            {
                added.AddRange(item.itemsInPack
                    .Select(id => GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == id))
                    .Where(a => a != null && !bought.Any(b => b.id == a.id)));
            }

            bought.AddRange(added);
            profile.itemsBought = bought.ToArray();
            profile.itemsBoughtNames = bought.Select(a => a.itemName).ToArray();
            profile.itemsBoughtTypes = bought.Select(a => a.type).ToArray();
            profile.itemsBoughtMults = bought.Select(a => a.itemMultiplyer).ToArray();

            profile.newInventoryItems.AddRange(added.Select(a => a.itemName));

            if (item.isUnlockFullVersion || item.id == GlobalDataKeeper.runtime.fullVersionItemID)
                profile.fullVersionBought = true;
        }

        profileInfo.Enable();
        // The developer menu has no profile stats panel.
        if (UIProfileStatsController.runtime != null)
            UIProfileStatsController.runtime.UpdateStats();
        GlobalDataKeeper.runtime.SaveSelectedInventory();

        FillGrid();
    }

    private static bool CanPay(BaseProfile profile, BaseItem item)
    {
        switch (item.priceValue)
        {
            case 1:
                return profile.silverCount >= item.price;
            case 2:
                return profile.goldCount >= item.price;
            case 3:
                return profile.realCount >= item.price;
        }
        return true;
    }

    private void AddCategory(UIToggle tog, int type)
    {
        EventDelegate.Add(tog.onChange, () =>
        {
            if (UIToggle.current != null && UIToggle.current.value && curType != type)
            {
                curType = type;
                FillGrid();
            }
        });
    }

    private UIToggle GetToggle(int type)
    {
        switch (type)
        {
            case 0:
                return packsTog;
            case 1:
                return clothTog;
            case 2:
                return helmetTog;
            case 3:
                return shieldTog;
            case 4:
                return swordTog;
            case 5:
                return bottlesTog;
            case 6:
                return abilityTog;
            case 7:
                return moneyTog;
        }
        return null;
    }

    /// <summary>
    /// Builds an entry for each item of the current category and marks the chosen item's entry.
    /// </summary>
    private void FillGrid()
    {
        ClearGrids();

        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        if (profile == null)
            return;

        Transform chosen = null;

        for (int i = 0; i < items.Count; i++)
        {
            BaseItem item = items[i];
            if (item.type != curType)
                continue;

            Transform newElement = Instantiate(itemPrefab);
            newElement.parent = grid;
            newElement.localScale = Vector3.one;
            newElement.name = i.ToString();

            ShopItem shopItem = newElement.GetComponent<ShopItem>();
            InitItem(item, shopItem, profile);

            if (GlobalDataKeeper.runtime.chosenItem != null && GlobalDataKeeper.runtime.chosenItem.id == item.id)
                chosen = newElement;
        }

        ListUtility.Reposition(grid);

        if (chosen != null)
            ListUtility.ScrollToItem(chosen);
    }

    private void InitItem(BaseItem item, ShopItem shopItem, BaseProfile profile)
    {
        shopItem.image.spriteName = item.spriteName;
        shopItem.itemName.text = item.itemName;
        shopItem.price.text = item.price.ToString();
        shopItem.multiplyer.text = item.itemMultiplyer.ToString();
        shopItem.medalsCount.text = item.medalsRequired.ToString();

        // "L" marks a health ability and "A" any other, as in the inventory.
        shopItem.abilityType.text = item.type == 6 && item.ability != null ? (item.ability.isHealth ? "L" : "A") : string.Empty;

        shopItem.isFree.SetActive(item.priceValue == 0);
        shopItem.isSilver.SetActive(item.priceValue == 1);
        shopItem.isGold.SetActive(item.priceValue == 2);
        shopItem.isReal.SetActive(item.priceValue == 3);

        bool isBought = item.type != 5 && item.type != 7 && profile.itemsBought.Any(a => a.id == item.id);
        bool isWeared = profile.itemsWeared.Any(a => a != null && a.id == item.id);
        bool medalsOk = profile.medalsCount >= item.medalsRequired;
        bool moneyOk = CanPay(profile, item);

        shopItem.isBought.SetActive(isBought);
        shopItem.isPurchased.SetActive(isBought && !isWeared);
        shopItem.isWeared.SetActive(isWeared);
        shopItem.isMedalsNeed.SetActive(!isBought && !medalsOk);
        shopItem.isMoneyOk.SetActive(!isBought && medalsOk && moneyOk);
        shopItem.isMoneyNeed.SetActive(!isBought && medalsOk && !moneyOk);
        shopItem.newObj.SetActive(profile.newShopItems.Contains(item.itemName));

        shopItem.buyButton.gameObject.SetActive(!isBought);
        shopItem.buyButton.target = gameObject;
        shopItem.buyButton.functionName = "Buy";
    }
}
