using UnityEngine;

namespace Host
{
    /// <summary>
    /// The inventory editor (InventoryEditor1, NGUI): a category toggle and a list a kind of item
    /// (cloth, helmets, shields, swords, bottles, abilities), each with its new-item marker, the
    /// item rows it copies, the chosen item's description and the bottle counts. It is saved open
    /// in a scene, so it wakes with it (InventoryEditor1.runtime) and closes itself as the scene's
    /// loading panel hides; the player editor's inventory is this one.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The inventory editor's category toggles.</summary>
        const int InventoryCategoriesGroup = 4;

        public static InventoryEditor1 BuildInventoryEditor(Transform parent)
        {
            GameObject go = Add("InventoryEditor", parent);
            var inv = go.AddComponent<InventoryEditor1>();
            Transform categories = Add("Categories", go.transform).transform;
            InventoryCategory(inv, categories, "Cloth", "cloth", nameof(InventoryEditor1.SetClothPanel));
            InventoryCategory(inv, categories, "Helmets", "helmet", nameof(InventoryEditor1.SetHelmetPanel));
            InventoryCategory(inv, categories, "Shields", "shield", nameof(InventoryEditor1.SetShieldPanel));
            InventoryCategory(inv, categories, "Swords", "sword", nameof(InventoryEditor1.SetSwordPanel));
            InventoryCategory(inv, categories, "Bottles", "bottles", nameof(InventoryEditor1.SetBottlePanel));
            InventoryCategory(inv, categories, "Abilities", "ability", nameof(InventoryEditor1.SetAbilitiesPanel));
            Link(inv, nameof(InventoryEditor1.cloth_cb), inv.clothTog);

            Link(inv, nameof(InventoryEditor1.desc_lbl), Label("Description", go.transform, ""));
            Transform bottles = inv.bottlesGrid.parent.parent;
            Link(inv, nameof(InventoryEditor1.lifeCount), Label("LifeCount", bottles, ""));
            Link(inv, nameof(InventoryEditor1.energyCount), Label("EnergyCount", bottles, ""));
            Link(inv, nameof(InventoryEditor1.itemPrefab), InventoryItemRow("InventoryItem", false));
            Link(inv, nameof(InventoryEditor1.abilityPrefab), InventoryItemRow("InventoryAbility", true));
            Link(inv, nameof(InventoryEditor1.lifePrefab), null);
            Link(inv, nameof(InventoryEditor1.energyPrefab), null);
            return inv;
        }

        /// <summary>
        /// A category: its toggle (the field "&lt;kind&gt;Tog") shows its panel, whose list is the
        /// field "&lt;kind&gt;Grid", and calls the editor's handler; the new-item marker
        /// ("&lt;kind&gt;NewObj") is on the toggle.
        /// </summary>
        static void InventoryCategory(InventoryEditor1 inv, Transform parent, string name, string kind, string handler)
        {
            UIToggle toggle = Toggle(name, parent, InventoryCategoriesGroup, false);
            Label("Label", toggle.transform, name);
            GameObject panel = Add(name, inv.transform, typeof(Animation));
            var play = toggle.gameObject.AddComponent<UIPlayAnimation>();
            play.target = panel.GetComponent<Animation>();
            play.clipName = name;
            Shows(toggle, panel);
            panel.SetActive(false);
            toggle.onChange.Add(new EventDelegate(inv, handler));
            Link(inv, kind + "Tog", toggle);
            Link(inv, kind + "Grid", Grid("List", "Grid", panel.transform));
            if (kind != "bottles") Link(inv, kind + "NewObj", Sprite("New", toggle.transform, "new").gameObject);
        }

        /// <summary>A row of an inventory list: a toggle (an ability's also a button that plays it) with the item's name, picture and markers.</summary>
        static Transform InventoryItemRow(string name, bool ability)
        {
            return Prefabs.Scene(name, () =>
            {
                GameObject go = Add(name, null, typeof(UIToggle), typeof(InventoryItem));
                if (ability) go.AddComponent<UIButton>();
                var item = go.GetComponent<InventoryItem>();
                Link(item, nameof(InventoryItem.name_lbl), Label("name_lbl", go.transform, ""));
                Link(item, nameof(InventoryItem.abilityType_lbl), Label("abilityType_lbl", go.transform, ""));
                Link(item, nameof(InventoryItem.image), Sprite("image", go.transform, ""));
                foreach (string marker in new[] { "weared", "purchased", "newObj" })
                    Link(item, marker, Sprite(marker, go.transform, marker).gameObject);
                Link(item, nameof(InventoryItem.inventory), null);
                return go;
            });
        }
    }
}
