using UnityEngine;

namespace Host
{
    /// <summary>
    /// The developer menu's enemies editor (EnemiesEditorController), opened by its menu tab: the
    /// config's enemies as a list, the chosen enemy's name field and the list's buttons, its
    /// character (MenuControllerEditor.enemies_CL), and the equipment, combos and tweaks panels
    /// (ClothEditorController, CombosEditorController, TweaksEditorController).
    /// </summary>
    public static partial class Scenes
    {
        const int DeveloperSectionsGroup = 0x3E0;

        static void BuildEnemiesEditor(Transform menu, MenuControllerEditor mce, Transform scene)
        {
            // The editor's character, loaded when an enemy is chosen.
            GameObject character = Add("EnemiesEditorCharacter", scene, typeof(CharacterLoader));
            var loader = character.GetComponent<CharacterLoader>();
            loader.isEnemy = true;
            loader.loadOnStart = false;
            NoCharacterYet(loader);
            Link(mce, nameof(MenuControllerEditor.enemies_CL), character.transform);

            // The panel is closed until its tab is chosen; its scripts wake when it opens. The
            // editor and the map of levels are sections of the menu, one open at a time.
            Transform map = menu.Find("Map");
            UIToggle levelsTab = Toggle("LevelsTab", menu, DeveloperSectionsGroup, true);
            Shows(levelsTab, map.gameObject);
            UIToggle tab = Toggle("EnemiesTab", menu, DeveloperSectionsGroup, false);
            GameObject panel = Add("Enemies", menu);
            panel.SetActive(false);
            Shows(tab, panel);

            var eec = panel.AddComponent<EnemiesEditorController>();
            Link(eec, nameof(EnemiesEditorController.enemiesGrid), Grid("List", "Grid", panel.transform));
            UIInput nameInput = Add("Name", panel.transform, typeof(UIInput)).GetComponent<UIInput>();
            nameInput.label = Label("lbl", nameInput.transform, "");
            Link(eec, nameof(EnemiesEditorController.enemyName), nameInput.label);
            Link(eec, nameof(EnemiesEditorController.menuItemPrefab), EnemyRow());
            Link(eec, nameof(EnemiesEditorController.characterPrefab), null);
            Link(eec, nameof(EnemiesEditorController.curEnemyToggle), null);
            Button("Add", panel.transform, eec, nameof(EnemiesEditorController.AddEnemy));
            Button("Delete", panel.transform, eec, nameof(EnemiesEditorController.DeleteEnemy));
            Button("Rename", panel.transform, eec, nameof(EnemiesEditorController.RenameEnemy));
            Button("Copy", panel.transform, eec, nameof(EnemiesEditorController.CopyEnemy));
            Link(eec, nameof(EnemiesEditorController.pasteBtn), Button("Paste", panel.transform, eec, nameof(EnemiesEditorController.PasteEnemy)).gameObject);
            Button("SortName", panel.transform, eec, nameof(EnemiesEditorController.SortName));
            Button("SortRating", panel.transform, eec, nameof(EnemiesEditorController.SortRating));
            Button("Save", panel.transform, eec, nameof(EnemiesEditorController.SaveEnemies));

            // The three panels of the chosen enemy, shown beside the list.
            GameObject cloth = Add("Cloth", panel.transform, typeof(ClothEditorController));
            var cec = cloth.GetComponent<ClothEditorController>();
            Transform clothGrid = Grid("List", "Grid", cloth.transform);
            Link(cec, nameof(ClothEditorController.elementsGrid), clothGrid);
            Link(cec, nameof(ClothEditorController.elementPrefab), Prefabs.ListRow("ClothItem"));

            GameObject combos = Add("Combos", panel.transform, typeof(CombosEditorController));
            var coec = combos.GetComponent<CombosEditorController>();
            Transform combosGrid = Grid("List", "Grid", combos.transform);
            Link(coec, nameof(CombosEditorController.combosGrid), combosGrid);
            Link(coec, nameof(CombosEditorController.comboPrefab), InputRow("EnemyComboItem", true));

            GameObject tweaks = Add("Tweaks", panel.transform, typeof(TweaksEditorController));
            var tec = tweaks.GetComponent<TweaksEditorController>();
            Transform tweaksGrid = Grid("List", "Grid", tweaks.transform);
            Link(tec, nameof(TweaksEditorController.tweaksGrid), tweaksGrid);
            Link(tec, nameof(TweaksEditorController.tweakPrefab), InputRow("EnemyTweakItem", false));

            // The editor's tab is marked as the panel opens (EnemiesEditorController.OnEnable).
            Link(eec, nameof(EnemiesEditorController.firstToggle), tab);
        }

        /// <summary>A row of the enemies editor's list: the enemy's name, weapon mode and rating.</summary>
        static Transform EnemyRow()
        {
            return Prefabs.Scene("EnEEnemyElement", () =>
            {
                GameObject go = Add("EnEEnemyElement", null, typeof(UIToggle), typeof(UIDragScrollView), typeof(EnEEnemyElement));
                var el = go.GetComponent<EnEEnemyElement>();
                Link(el, nameof(EnEEnemyElement.enemy_name), Label("enemy_name", go.transform, ""));
                Link(el, nameof(EnEEnemyElement.enemy_mode), Label("enemy_mode", go.transform, ""));
                Link(el, nameof(EnEEnemyElement.enemy_rate), Label("enemy_rate", go.transform, ""));
                return go;
            });
        }

        /// <summary>A row with a name (ListItem.lbl) and a text field below it, and a toggle if asked.</summary>
        static Transform InputRow(string name, bool toggle)
        {
            return Prefabs.Scene(name, () =>
            {
                GameObject go = Add(name, null, typeof(ListItem));
                var item = go.GetComponent<ListItem>();
                Link(item, nameof(ListItem.lbl), Label("lbl", go.transform, ""));
                Link(item, nameof(ListItem.value_lbl), Label("value_lbl", go.transform, ""));
                if (toggle) Toggle("Have", go.transform, 0, false);
                UIInput input = Add("Value", go.transform, typeof(UIInput)).GetComponent<UIInput>();
                input.label = Label("lbl", input.transform, "");
                return go;
            });
        }
    }
}
