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

            GameObject root = Add("UI Root", null);
            Add("Camera", root.transform, typeof(Camera), typeof(UICamera));
            LoadingPanelController loading = BuildLoadingPanel(root.transform);
            Link(gdk, nameof(GlobalDataKeeper.loading), loading);
            GameObject loadingCanvas = Add("LoadingCanvas", null);
            loadingCanvas.SetActive(false);
            Link(gdk, nameof(GlobalDataKeeper.loadingCanvas), loadingCanvas);

            // The developer menu.
            GameObject menu = Add("Menu", root.transform, typeof(MenuControllerEditor));
            var mce = menu.GetComponent<MenuControllerEditor>();
            mce.isDeveloper = true;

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
            Link(sc, nameof(SelectCharacters.levelsGrid), null);
            Link(sc, nameof(SelectCharacters.enemyPrefab), Prefabs.ListRow("EnemyItem"));
            Link(sc, nameof(SelectCharacters.profilePrefab), Prefabs.ListRow("ProfileItem"));
            Link(sc, nameof(SelectCharacters.levelPrefab), null);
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
        }
    }
}
