using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory panel of the menu: a category (sets, swords or shields) lists the player's
/// bought items one at a time. The item shown is tried on the preview character (PlayerEditor's
/// selectedCopy) and becomes the player's own only through the wear button; choosing a category
/// drops any item tried on and not worn.
/// </summary>
public class UIInventoryController : UIPanelBase
{
    [SerializeField]
    private Text m_itemNameLabel;
    [SerializeField]
    private GameObject m_wearButton;
    [SerializeField]
    private GameObject m_itemWearedDummy;

    private readonly List<BaseItem> m_categoryItems = new List<BaseItem>();
    private int m_selectedItemIndex;

    /// <summary>
    /// Raised with the item shown, before the preview character starts reloading in it.
    /// </summary>
    public event Action<BaseItem> EventItemSelected;

    public override void Show()
    {
        base.Show();

        SelectCategory(ItemType.Pack);
    }

    public override void Hide()
    {
        // The preview goes back to what the player wears.
        PlayerEditor.runtime.SetCopy();
        PlayerEditor.runtime.WearWeared(PlayerEditor.runtime.selectedCopy, false, false);

        base.Hide();
    }

    public void OnSetsCategoryButtonClick()
    {
        SelectCategory(ItemType.Pack);
    }

    public void OnSwordsCategoryButtonClick()
    {
        SelectCategory(ItemType.Sword);
    }

    public void OnShieldsCategoryButtonClick()
    {
        SelectCategory(ItemType.Shield);
    }

    /// <summary>
    /// Shows the next item of the category, going round from the last to the first.
    /// </summary>
    public void OnNextItemButtonClick()
    {
        if (m_categoryItems.Count == 0)
            return;

        m_selectedItemIndex = (m_selectedItemIndex + 1) % m_categoryItems.Count;
        ShowSelectedItem();
    }

    /// <summary>
    /// The shown item becomes the player's worn item of its category. The preview already wears
    /// it, so the character is not reloaded.
    /// </summary>
    public void OnWearButtonClick()
    {
        if (m_categoryItems.Count == 0)
            return;

        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        Wear(profile, m_categoryItems[m_selectedItemIndex]);
        UpdateWearState();

        GlobalDataKeeper.runtime.SaveSelectedInventory();
        if (profile.IsRegistered)
        {
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(callback: null, errorCallback: (error) => {
                Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
            });
        }
    }

    /// <summary>
    /// Lists the bought, not hidden items of the type in the inventory's order and shows the one
    /// the player wears (or the first).
    /// </summary>
    private void SelectCategory(ItemType type)
    {
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;

        m_categoryItems.Clear();
        m_categoryItems.AddRange(profile.itemsBought.Where(item => !item.isHidden && item.ItemType == type));
        m_categoryItems.Sort(ShopEditor.SortByMult);

        BaseItem weared = profile.itemsWeared.FirstOrDefault(item => item != null && item.ItemType == type);
        m_selectedItemIndex = Mathf.Max(0, m_categoryItems.IndexOf(weared));

        PlayerEditor.runtime.SetCopy();

        if (m_categoryItems.Count == 0)
        {
            m_itemNameLabel.text = string.Empty;
            m_wearButton.SetActive(false);
            m_itemWearedDummy.SetActive(false);
            PlayerEditor.runtime.WearWeared(PlayerEditor.runtime.selectedCopy, false, false);
            return;
        }

        ShowSelectedItem();
    }

    private void ShowSelectedItem()
    {
        BaseItem item = m_categoryItems[m_selectedItemIndex];

        m_itemNameLabel.text = item.itemName;
        UpdateWearState();

        // The copy keeps the items tried on in this category until another category is chosen.
        Wear(PlayerEditor.runtime.selectedCopy, item);

        EventItemSelected.SafeInvoke(item);

        PlayerEditor.runtime.WearWeared(PlayerEditor.runtime.selectedCopy, false, false);
    }

    private void UpdateWearState()
    {
        BaseItem item = m_categoryItems[m_selectedItemIndex];
        bool isWeared = GlobalDataKeeper.runtime.selectedProfile.itemsWeared.Contains(item);

        m_wearButton.SetActive(!isWeared);
        m_itemWearedDummy.SetActive(isWeared);
    }

    /// <summary>
    /// Puts the item in the profile's worn slot of its type (named as in Common.itemType), keeping
    /// the four worn arrays in step. A set also puts on the cloth and helmet it holds.
    /// </summary>
    private static void Wear(BaseProfile profile, BaseItem item)
    {
        List<BaseItem> wearedItems = new List<BaseItem>(profile.itemsWeared);
        List<string> wearedNames = new List<string>(profile.itemsWearedNames);
        List<int> wearedMults = new List<int>(profile.itemsWearedMults);
        List<string> wearedTypes = new List<string>(profile.wearedTypes);

        string typeName = Common.itemType[item.type];
        int index = wearedTypes.IndexOf(typeName);
        if (index < 0)
        {
            wearedTypes.Add(typeName);
            wearedItems.Add(item);
            wearedNames.Add(item.itemName);
            wearedMults.Add(item.itemMultiplyer);
        }
        else
        {
            wearedItems[index] = item;
            wearedNames[index] = item.itemName;
            wearedMults[index] = item.itemMultiplyer;
        }

        profile.itemsWeared = wearedItems.ToArray();
        profile.itemsWearedNames = wearedNames.ToArray();
        profile.itemsWearedMults = wearedMults.ToArray();
        profile.wearedTypes = wearedTypes.ToArray();

        if (item.ItemType == ItemType.Pack)
        {
            foreach (string itemInPackId in item.itemsInPack)
            {
                BaseItem itemInPack = GlobalDataKeeper.runtime.items.FirstOrDefault(i => i.id == itemInPackId);
                if (itemInPack != null && (itemInPack.ItemType == ItemType.Cloth || itemInPack.ItemType == ItemType.Helmet))
                {
                    Wear(profile, itemInPack);
                }
            }
        }
    }
}
