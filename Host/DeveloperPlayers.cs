using UnityEngine;

namespace Host
{
    /// <summary>
    /// The developer menu's player editor (PlayerEditor in developer mode): the profiles as a list
    /// whose row chooses the profile, the chosen profile's name field and the list's buttons, its
    /// character (MenuControllerEditor.profiles_CL), the mark shown while no profile is chosen, and
    /// the menu's shop and inventory toggles, which open the shop and the inventory editor of the
    /// chosen profile.
    /// </summary>
    public static partial class Scenes
    {
        static void BuildPlayerEditor(Transform menu, MenuControllerEditor mce, Transform scene)
        {
            // The editor's character, loaded when a profile is chosen.
            GameObject character = Add("PlayerEditorCharacter", scene, typeof(CharacterLoader));
            var loader = character.GetComponent<CharacterLoader>();
            loader.loadOnStart = false;
            NoCharacterYet(loader);
            Link(mce, nameof(MenuControllerEditor.profiles_CL), character.transform);

            // The editor wakes once it is linked (its Awake hooks the name field's input), with the
            // scene: the inventory editor below it is saved open and wakes after it.
            GameObject panel = Add("Players", menu);
            panel.SetActive(false);
            var editor = panel.AddComponent<PlayerEditor>();
            Link(editor, nameof(PlayerEditor.characterPrefab), loader);
            UIInput nameInput = Add("Name", panel.transform, typeof(UIInput)).GetComponent<UIInput>();
            nameInput.label = Label("lbl", nameInput.transform, "");
            Link(editor, nameof(PlayerEditor.nameLabel), nameInput.label);
            Link(editor, nameof(PlayerEditor.playersGrid), Grid("List", "Grid", panel.transform));
            Link(editor, nameof(PlayerEditor.itemPrefab), Prefabs.ListRow("ProfileItem"));
            Link(editor, nameof(PlayerEditor.profileIncorrect), Label("ProfileIncorrect", panel.transform, "No profile").gameObject);
            Button("Add", panel.transform, editor, nameof(PlayerEditor.AddPlayer));
            Button("Rename", panel.transform, editor, nameof(PlayerEditor.Rename));
            Button("Delete", panel.transform, editor, nameof(PlayerEditor.Delete));
            Link(editor, nameof(PlayerEditor.shopBtn), mce.shopToggle.gameObject);
            Link(editor, nameof(PlayerEditor.shop), menu.Find("Shop").GetComponent<ShopEditor>());
            InventoryEditor1 inventory = BuildInventoryEditor(panel.transform);
            Link(editor, nameof(PlayerEditor.inventory), inventory);
            panel.SetActive(true);
            // The menu's inventory toggle comes after it, so that the inventory starts (to close as
            // the scene's loading panel hides) before the toggle closes it.
            UIToggle inventoryToggle = Toggle(nameof(MenuControllerEditor.inventoryToggle), menu, 0, false);
            Link(mce, nameof(MenuControllerEditor.inventoryToggle), inventoryToggle);
            Link(editor, nameof(PlayerEditor.inventoryBtn), inventoryToggle.gameObject);
            Shows(inventoryToggle, inventory.gameObject);
        }
    }
}
