using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// MainScene's shop and inventory as the menu reaches them: the shop's category toggles and its
    /// not-enough-money message, the profile stats' shop button, the inventory panel opened from
    /// the play menu, and the player editor that dresses the inventory's preview character.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The shop's category toggles.</summary>
        const int ShopCategoriesGroup = 3;

        static void WireShop(MenuControllerEditor mce, GameObject canvas)
        {
            Transform menu = mce.transform;
            var shop = menu.Find("Shop").GetComponent<ShopEditor>();

            // One toggle a category, as ShopEditor names them by item type.
            Transform categories = Add("Categories", shop.transform).transform;
            ShopCategory(shop, nameof(ShopEditor.packsTog), "Packs", categories);
            ShopCategory(shop, nameof(ShopEditor.clothTog), "Cloth", categories);
            ShopCategory(shop, nameof(ShopEditor.helmetTog), "Helmets", categories);
            ShopCategory(shop, nameof(ShopEditor.shieldTog), "Shields", categories);
            ShopCategory(shop, nameof(ShopEditor.swordTog), "Swords", categories);
            ShopCategory(shop, nameof(ShopEditor.bottlesTog), "Bottles", categories);
            ShopCategory(shop, nameof(ShopEditor.abilityTog), "Abilities", categories);
            ShopCategory(shop, nameof(ShopEditor.moneyTog), "Money", categories);

            // The message the shop shows when the money is short: it offers real money for silver.
            var message = (UINotEnoughMoneyMessage)Panel("NotEnoughMoneyMessage", canvas.transform, typeof(UINotEnoughMoneyMessage), UIPanelType.Undefined);
            Add("Text", message.transform, typeof(Text)).GetComponent<Text>().text = "Not enough money";
            UButton("BuyButton", message.transform, message.OnBuyButtonClick, "10 real for 10000 silver");
            UButton("CloseButton", message.transform, message.OnCloseButtonClick, "Close");
            Link(shop, nameof(ShopEditor.notEnoughMoneyMessage), message);

            // The profile stats' shop button opens the shop's tab.
            canvas.transform.Find("ProfileStats/ShopButton").GetComponent<Button>().onClick.AddListener(() => mce.shopToggle.value = true);

            // The player editor of the play menu: its character is the menu's player fighter.
            var editor = Add("PlayerEditor", menu, typeof(PlayerEditor)).GetComponent<PlayerEditor>();
            Link(editor, nameof(PlayerEditor.characterPrefab), mce.playProfile_CL.GetComponent<CharacterLoader>());
            Link(editor, nameof(PlayerEditor.shop), shop);
            Link(editor, nameof(PlayerEditor.inventory), BuildInventoryEditor(menu));
            // The developer's profile list (its name input) is not shown in the player's menu.
            editor.nameLabel.gameObject.SetActive(false);

            // The inventory panel: the bought sets, swords and shields one at a time on the preview
            // character, the wear button, and a close button. The play menu's inventory button opens it.
            var inventory = (UIInventoryController)Panel("Inventory", canvas.transform, typeof(UIInventoryController), UIPanelType.Inventory);
            Transform panel = inventory.transform;
            UButton("SetsButton", panel, inventory.OnSetsCategoryButtonClick, "Sets");
            UButton("SwordsButton", panel, inventory.OnSwordsCategoryButtonClick, "Swords");
            UButton("ShieldsButton", panel, inventory.OnShieldsCategoryButtonClick, "Shields");
            Link(inventory, "m_itemNameLabel", Add("ItemName", panel, typeof(Text)).GetComponent<Text>());
            UButton("NextButton", panel, inventory.OnNextItemButtonClick, "Next");
            Link(inventory, "m_wearButton", UButton("WearButton", panel, inventory.OnWearButtonClick, "Wear").gameObject);
            Link(inventory, "m_itemWearedDummy", UText("Weared", panel, "Worn"));
            UButton("CloseButton", panel, inventory.Hide, "Close");
            menu.Find("Play/Inventory").GetComponent<UIButton>().onClick.Add(new EventDelegate(inventory, nameof(UIInventoryController.Show)));
        }

        /// <summary>The shop (ShopEditor) with the player's goods, its list and its rows, shown by its tab.</summary>
        static ShopEditor BuildShop(Transform menu, UIToggle tab)
        {
            var shop = Add("Shop", menu, typeof(ShopEditor)).GetComponent<ShopEditor>();
            Link(shop, "profileInfo", BuildProfileInfo(shop.transform));
            Link(shop, nameof(ShopEditor.grid), Grid("Goods", "Grid", shop.transform));
            Link(shop, nameof(ShopEditor.itemPrefab), Prefabs.ShopItemRow());
            Shows(tab, shop.gameObject);
            return shop;
        }

        /// <summary>A category toggle of the shop, with its name shown.</summary>
        static void ShopCategory(ShopEditor shop, string field, string name, Transform parent)
        {
            UIToggle toggle = Toggle(name, parent, ShopCategoriesGroup, false);
            Label("Label", toggle.transform, name);
            Link(shop, field, toggle);
        }
    }
}
