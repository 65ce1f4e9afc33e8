using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The developer scene (SL_Preloader.SetDeveloperScene): the developer menu
    /// (MenuControllerEditor.isDeveloper) with the test panel for picking a profile and an enemy
    /// (SelectCharacters, its lists filled from the config), the fight's editor, the gameplay
    /// controller and the fighters of a test fight in the same scene.
    /// </summary>
    public static partial class Scenes
    {
        public const string Developer = "Developer";

        static void BuildDeveloperScene()
        {
            // The data keeper comes first, as in the menu: the other scripts read its data when they wake.
            GameObject keeper = Add("GlobalDataKeeper", null, typeof(GlobalDataKeeper));
            var gdk = keeper.GetComponent<GlobalDataKeeper>();
            var audio = Add("AudioControllerWrapper", keeper.transform, typeof(AudioControllerWrapper)).GetComponent<AudioControllerWrapper>();
            Link(gdk, nameof(GlobalDataKeeper.audioControllerWrapper), audio);
            BuildKeeperDCP(gdk);

            GameObject root = Add("UI Root", null);
            Add("Camera", root.transform, typeof(Camera), typeof(UICamera));
            LoadingPanelController loading = BuildLoadingPanel(root.transform);
            Link(gdk, nameof(GlobalDataKeeper.loading), loading);
            // The developer menu has no small loading panels (the player's menu shows them through
            // its UIController): every loading here shows the global one.
            Link(loading, nameof(LoadingPanelController.loadingPanelAnimation_Shop), null);
            GameObject loadingCanvas = Add("LoadingCanvas", null);
            loadingCanvas.SetActive(false);
            Link(gdk, nameof(GlobalDataKeeper.loadingCanvas), loadingCanvas);

            // The developer menu.
            GameObject menu = Add("Menu", root.transform, typeof(MenuControllerEditor));
            var mce = menu.GetComponent<MenuControllerEditor>();
            mce.isDeveloper = true;
            // The tuning panels are enabled before the test panel, whose first loading step
            // (SelectCharacters.OnEnable) must not be dropped by FightTestTuning.OnEnable's ClearShown.
            BuildFightTuning(menu.transform);

            // The gameplay controller wakes before the test panel, which reads it when it is enabled.
            GameObject managers = Add("Managers", null);
            var gameplay = Add("GameplayController", managers.transform, typeof(GameplayController)).GetComponent<GameplayController>();

            // The test panel: SelectCharacters with its lists, the fight's editor and the fight screen's links.
            GameObject fight = Add("Fight", menu.transform, typeof(SelectCharacters), typeof(FightTestEditor), typeof(GamePlayUI), typeof(LoadMainMenu));
            var sc = fight.GetComponent<SelectCharacters>();
            var fte = fight.GetComponent<FightTestEditor>();
            var gpui = fight.GetComponent<GamePlayUI>();
            Link(sc, nameof(SelectCharacters.ft), fte);
            Link(sc, nameof(SelectCharacters.enemyGrid), Grid("Enemies", "Grid", fight.transform));
            Link(sc, nameof(SelectCharacters.profileGrid), Grid("Profiles", "Grid", fight.transform));
            Link(sc, nameof(SelectCharacters.enemyPrefab), Prefabs.ListRow("EnemyItem"));
            Link(sc, nameof(SelectCharacters.profilePrefab), Prefabs.ListRow("ProfileItem"));
            // The fighters of the test fight, driven by the gameplay controller. They wake after the
            // test panel, which chooses their profile and enemy when it is enabled.
            GameObject scene = Add("Scene", null, typeof(CamerasController), typeof(EffectsController));
            Add("AnimWrapper", scene.transform, typeof(AnimWrapper), typeof(Animation));
            GamePlayFighters gpf = BuildFighters(scene.transform);
            Link(mce, nameof(MenuControllerEditor.playProfile_CL), gpf.profile.transform);
            Link(mce, nameof(MenuControllerEditor.playEnemy_CL), gpf.enemy.transform);
            Link(gameplay, nameof(GameplayController.fighters), gpf);
            Link(sc, nameof(SelectCharacters.enemy), gpf.enemy);
            Link(sc, nameof(SelectCharacters.profile), gpf.profile);
            Link(fte, nameof(FightTestEditor.player), gpf.profile);
            Link(fte, nameof(FightTestEditor.enemy), gpf.enemy);
            Link(fte, nameof(FightTestEditor.player_set), null);
            Link(fte, nameof(FightTestEditor.enemy_set), null);
            Link(gameplay, nameof(GameplayController.gpInterface), gpui);
            // The test fight's gesture input, and its win and loss windows (over the test panel,
            // closed by the way back, SelectCharacters.Rechoose, which turns af_rootToggle on).
            GestureInput(fight.transform, gpui, fte);
            GameObject exit = Button("ExitToMain", fight.transform, sc, nameof(SelectCharacters.Rechoose)).gameObject;
            Link(gpui, nameof(GamePlayUI.exitToMainButton), exit);
            Link(gpui, nameof(GamePlayUI.win), ResultWindow<WinWIndow>("Win", fight.transform, exit));
            Link(gpui, nameof(GamePlayUI.loose), ResultWindow<LooseWindow>("Loose", fight.transform, exit));
            foreach (UIToggle tab in new[] { gpui.af_rootToggle, gpui.af_winToggle, gpui.af_looseToggle }) tab.group = AfterFightGroup;
            Shows(gpui.af_winToggle, gpui.win.gameObject);
            Shows(gpui.af_looseToggle, gpui.loose.gameObject);

            // The levels panel of the developer menu (FightTestTuning.ChooseEnemy writes the chosen
            // enemy into its chosen level).
            var savedInfo = Add("ML_SavedInfoHelper", null, typeof(ML_SavedInfoHelper)).GetComponent<ML_SavedInfoHelper>();
            Link(savedInfo, nameof(ML_SavedInfoHelper.fighters), gpf.transform);
            GameObject map = BuildMap(menu.transform, fight);
            Link(map.GetComponent<MapLevelsPanel>(), nameof(MapLevelsPanel.fte), fte);
            BuildEnemiesEditor(menu.transform, mce, scene.transform);
            BuildOptionsEditor(menu.transform);
            BuildTestFight(menu.transform, sc, fte, menu.transform.Find("Tuning").GetComponent<FightTestTuning>());
            BuildDeveloperServices(menu.transform, managers.transform, mce);
            BuildPlayerEditor(menu.transform, mce, scene.transform);
        }

        /// <summary>
        /// The fight test's tuning panels (FightTestTuning, which FightTestEditor.Enable enables):
        /// its own enemy and profile lists, a NamedSlider with its value label for every slider,
        /// the gesture parameters, the correction popup's owner, the profile statistics, the two
        /// analyzing outputs and the main panel's profile list.
        /// </summary>
        static void BuildFightTuning(Transform menu)
        {
            GameObject tuning = Add("Tuning", menu, typeof(FightTestTuning));
            var ftt = tuning.GetComponent<FightTestTuning>();
            Link(ftt, nameof(FightTestTuning.enemyGrid), Grid("Enemies", "Grid", tuning.transform));
            Link(ftt, nameof(FightTestTuning.profileGrid), Grid("Profiles", "Grid", tuning.transform));
            Link(ftt, nameof(FightTestTuning.enemyCombosGrid), Grid("Combos", "Grid", tuning.transform));
            Link(ftt, nameof(FightTestTuning.enemyPrefab), Prefabs.ListRow("EnemyItem"));
            Link(ftt, nameof(FightTestTuning.profilePrefab), Prefabs.ListRow("ProfileItem"));
            Link(ftt, nameof(FightTestTuning.enemyComboPrefab), Prefabs.ListRow("ComboItem"));
            Link(ftt, nameof(FightTestTuning.select), null);
            Link(ftt, nameof(FightTestTuning.curEnemy), null);
            Link(ftt, nameof(FightTestTuning.curProfile), null);
            Link(ftt, nameof(FightTestTuning.tunCor), Add("TuningCorrection", tuning.transform, typeof(TuningCorrection)).GetComponent<TuningCorrection>());
            Link(ftt, nameof(FightTestTuning.paramsTuning), Add("GestureParams", tuning.transform, typeof(GestureParamsTuning)).GetComponent<GestureParamsTuning>());
            Link(ftt, nameof(FightTestTuning.profileStatsPanel), Add("ProfileStatistic", tuning.transform, typeof(ProfileStatisticPanel)).GetComponent<ProfileStatisticPanel>());
            Link(ftt, nameof(FightTestTuning.profileAnalyze), Add("ProfileAnalyze", tuning.transform, typeof(AnalyzingOutput)).GetComponent<AnalyzingOutput>());
            Link(ftt, nameof(FightTestTuning.enemyAnalyze), Add("EnemyAnalyze", tuning.transform, typeof(AnalyzingOutput)).GetComponent<AnalyzingOutput>());
            NameSliders(ftt);
            NameSliders(ftt.paramsTuning);
            BuildTuningTools(ftt);

            GameObject main = Add("MainPanel", menu, typeof(MainPanelProfilesList));
            var mppl = main.GetComponent<MainPanelProfilesList>();
            Link(mppl, nameof(MainPanelProfilesList.profilesGrid), Grid("Profiles", "Grid", main.transform));
            Link(mppl, nameof(MainPanelProfilesList.profilePrefab), Prefabs.ListRow("ProfileItem"));
        }

        /// <summary>Each slider of the panel is a NamedSlider, with its value label (value_lbl) beside it.</summary>
        static void NameSliders(MonoBehaviour panel)
        {
            foreach (FieldInfo f in panel.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(UISlider) && f.GetValue(panel) is UISlider slider && slider.GetComponent<NamedSlider>() == null)
                    slider.gameObject.AddComponent<NamedSlider>();
        }
    }
}
