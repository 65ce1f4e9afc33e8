using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// MainScene (build index 1): the main menu and the campaign map, with the managers, the data
    /// keeper and the fighters shown in the menu.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The menu's toggle groups: the screens, and the play menu's panels.</summary>
        const int ScreensGroup = 1;
        const int PlayPanelsGroup = 2;
        /// <summary>The map's view of the chosen entry: a level, a level group, or a locked one.</summary>
        const int MapInfoGroup = 30;

        static void BuildMainScene()
        {
            // ---- the data keeper: it outlives the scene; a reloaded scene's copy removes itself.
            // It comes first in the script execution order (made first here, so it wakes first):
            // the other scripts read the data it loads in its Awake. ----
            GameObject keeper = Add("GlobalDataKeeper", null, typeof(GlobalDataKeeper));
            var gdk = keeper.GetComponent<GlobalDataKeeper>();
            var audio = Add("AudioControllerWrapper", keeper.transform, typeof(AudioControllerWrapper)).GetComponent<AudioControllerWrapper>();
            Link(gdk, nameof(GlobalDataKeeper.audioControllerWrapper), audio);
            BuildKeeperDCP(gdk);

            // The audio toolkit's controller object: its music playlists (scene data), by the names
            // the config's playlists have, each with placeholder clips.
            AudioController.musicPlaylists = new[]
            {
                Playlist("MainMenu", "MainMenuTheme", "MainMenuTheme2"),
                Playlist("Multiplayer", "MultiplayerTheme"),
                Playlist("Fight", "FightTheme", "FightTheme2"),
                Playlist("Victory", "VictoryTheme"),
                Playlist("Defeat", "DefeatTheme"),
            };

            // ---- the NGUI root: camera, windows, loading panel, menu ----
            GameObject root = Add("UI Root", null);
            GameObject camera = Add("Camera", root.transform, typeof(Camera), typeof(UICamera), typeof(CameraEffects));

            // The windows IWUIManager opens by name (SceneInitilizer names them), each closed until
            // it is shown.
            GameObject windows = Add("Windows", root.transform, typeof(IWUIManager));
            Add("TournamentsWindow", windows.transform, typeof(IWUIWindow), typeof(UITournamentsWindowController), typeof(UITournamentsWindowView)).SetActive(false);
            Add("MultiplayerWindow", windows.transform, typeof(IWUIWindow), typeof(UIMultiplayerWindowController), typeof(UIMultiplayerWindowView)).SetActive(false);
            Add("DuelWindow", windows.transform, typeof(IWUIWindow), typeof(UIDuelWindowController), typeof(UIDuelWindowView)).SetActive(false);
            Add("BattleWindow", windows.transform, typeof(IWUIWindow), typeof(UIBattleWindowController), typeof(UIBattleWindowView)).SetActive(false);
            Add("ResultWindow", windows.transform, typeof(IWUIWindow), typeof(UIResultWindowController), typeof(UIResultWindowView)).SetActive(false);
            Add("TournamentWindow", windows.transform, typeof(IWUIWindow), typeof(UITournamentWindowController), typeof(UITournamentWindowView)).SetActive(false);
            Add("ReconnectionWindow", windows.transform, typeof(IWUIWindow), typeof(UIReconnectionWindowController), typeof(UIReconnectionWindowView)).SetActive(false);
            Add("LoadingWindow", windows.transform, typeof(IWUIWindow), typeof(UILoadingWindowController), typeof(UILoadingWindowView)).SetActive(false);

            LoadingPanelController loading = BuildLoadingPanel(root.transform);
            GameObject smallLoading = Label("SmallLoading", root.transform, "Loading...").gameObject;
            smallLoading.SetActive(false);

            // ---- the menu: its screens are switched by toggles (NGUI), each showing its panel ----
            GameObject menu = Add("Menu", root.transform, typeof(MenuControllerEditor), typeof(UIController));
            var mce = menu.GetComponent<MenuControllerEditor>();
            var ui = menu.GetComponent<UIController>();
            Transform tabs = Add("Tabs", menu.transform).transform;
            // The menu starts at the campaign map (the play screen with its levels panel); the map
            // goes back to the root screen itself when the player's settings ask for it.
            UIToggle rootTab = Toggle("Root", tabs, ScreensGroup, false);
            UIToggle playTab = Toggle("Play", tabs, ScreensGroup, true);
            UIToggle fightTab = Toggle("Fight", tabs, ScreensGroup, false);
            UIToggle levelsTab = Toggle("Levels", tabs, PlayPanelsGroup, true);
            UIToggle inventoryTab = Toggle("Inventory", tabs, PlayPanelsGroup, false);
            UIToggle shopTab = Toggle("Shop", tabs, PlayPanelsGroup, false);
            Link(mce, nameof(MenuControllerEditor.rootToggle), rootTab);
            Link(mce, nameof(MenuControllerEditor.playToggle), playTab);
            Link(mce, nameof(MenuControllerEditor.fightToggle), fightTab);
            Link(mce, nameof(MenuControllerEditor.levelsToggle), levelsTab);
            Link(mce, nameof(MenuControllerEditor.inventoryToggle), inventoryTab);
            Link(mce, nameof(MenuControllerEditor.shopToggle), shopTab);
            Link(mce, nameof(MenuControllerEditor.cam), camera);
            // This menu runs the map of levels.
            mce.isML = true;

            // The main menu's first screen.
            GameObject rootPanel = Add("Root", menu.transform, typeof(UIPanelBase));
            SetField(rootPanel.GetComponent<UIPanelBase>(), "m_panelType", UIPanelType.MainMenu);
            GameObject playButton = ForwardButton("Play", rootPanel.transform, playTab.gameObject);
            playButton.AddComponent<AudioControllerHelper>();
            Link(mce, nameof(MenuControllerEditor.buildInfo), Label("BuildInfo", rootPanel.transform, ""));
            Shows(rootTab, rootPanel);

            // The play menu: the campaign map, the inventory and the shop, and the training list.
            GameObject playPanel = Add("Play", menu.transform, typeof(MenuPlayController), typeof(UITrainingController));
            ForwardButton("Campaign", playPanel.transform, levelsTab.gameObject);
            GameObject inventoryButton = ForwardButton("Inventory", playPanel.transform, inventoryTab.gameObject);
            GameObject shopButton = ForwardButton("Shop", playPanel.transform, shopTab.gameObject);
            ForwardButton("Back", playPanel.transform, rootTab.gameObject);
            var play = playPanel.GetComponent<MenuPlayController>();
            Link(play, nameof(MenuPlayController.inventoryNew), Sprite("New", inventoryButton.transform, "new").gameObject);
            Link(play, nameof(MenuPlayController.shopNew), Sprite("New", shopButton.transform, "new").gameObject);
            var training = playPanel.GetComponent<UITrainingController>();
            Link(training, nameof(UITrainingController.levelsGrid), Grid("Training", "Levels", playPanel.transform));
            Link(training, nameof(UITrainingController.levelPrefab), Prefabs.LevelRow(false));
            play.inventoryNew.SetActive(false);
            play.shopNew.SetActive(false);
            playPanel.SetActive(false);
            Shows(playTab, playPanel);

            // The shop keeps the profile's goods in view (MapLevelsPanel shows them through it). It
            // is saved open in the scene, so it wakes with the scene, and its tab closes it at start.
            BuildShop(menu.transform, shopTab);

            // The fight screen, closed in the menu until a fight starts.
            GameObject fightPanel = Add("Fight", root.transform);
            fightPanel.SetActive(false);
            var fightUI = Add("GamePlayUI", fightPanel.transform, typeof(GamePlayUI)).GetComponent<GamePlayUI>();
            Shows(fightTab, fightPanel);

            // The campaign map: open in the scene, so it wakes with the scene (reading the player's
            // data).
            GameObject map = BuildMap(menu.transform, fightPanel);
            Shows(levelsTab, map);
            // Opening the campaign checks what has been unlocked and fills the lists again.
            levelsTab.onChange.Add(new EventDelegate(map.GetComponent<MapLevelsPanel>(), nameof(MapLevelsPanel.CheckLocks)));

            // ---- the 3D menu scene: the fighters and the camera points ----
            GameObject scene = Add("MenuScene", null, typeof(MenuSceneController), typeof(CamerasController), typeof(EffectsController));
            var msc = scene.GetComponent<MenuSceneController>();
            // The knight's animation clips that CharacterGenerator copies onto each character.
            Add("AnimWrapper", scene.transform, typeof(AnimWrapper), typeof(Animation));
            var gpf = BuildFighters(scene.transform);
            MenuFightersContainer(scene, gpf);
            GameObject fighters = gpf.gameObject;
            var profileLoader = gpf.profile;
            var enemyLoader = gpf.enemy;
            Link(msc, nameof(MenuSceneController.fightersPrefab), fighters);
            Link(mce, nameof(MenuControllerEditor.playProfile_CL), profileLoader.transform);
            Link(mce, nameof(MenuControllerEditor.playEnemy_CL), enemyLoader.transform);
            Link(msc, nameof(MenuSceneController.fence), Add("Fence", scene.transform));
            Transform heroPosition = Add("MainMenuHeroPosition", scene.transform).transform;
            Link(ui, "m_mainMenuHeroPosition", heroPosition);
            // The camera points of the map, by the names the config gives (BuildConfig, Tournament.mlPointName).
            Transform points = Add("Points", scene.transform).transform;
            var cameras = scene.GetComponent<CamerasController>();
            foreach (string point in MapPoints)
            {
                SpawnPoint sp = Add(point, points, typeof(SpawnPoint)).GetComponent<SpawnPoint>();
                GameObject cam = Add("Camera", sp.transform, typeof(Camera));
                cam.SetActive(false);
                Link(sp, nameof(SpawnPoint.cam), cam);
                cameras.points.Add(sp);
            }

            // The fight's controller: it drives the menu's fighters once a fight starts; its labels
            // (FightAnimations) are on the fight screen.
            var fte = Add("FightTestEditor", scene.transform, typeof(FightTestEditor)).GetComponent<FightTestEditor>();
            Link(fte, nameof(FightTestEditor.player), profileLoader);
            Link(fte, nameof(FightTestEditor.enemy), enemyLoader);
            Link(fte, nameof(FightTestEditor.player_set), null);
            Link(fte, nameof(FightTestEditor.enemy_set), null);
            Link(fte, nameof(FightTestEditor.fa), Add("FightAnimations", fightPanel.transform, typeof(FightAnimations)).GetComponent<FightAnimations>());
            Link(map.GetComponent<MapLevelsPanel>(), nameof(MapLevelsPanel.fte), fte);

            var savedInfo = Add("ML_SavedInfoHelper", null, typeof(ML_SavedInfoHelper)).GetComponent<ML_SavedInfoHelper>();
            Link(savedInfo, nameof(ML_SavedInfoHelper.fighters), fighters.transform);

            // ---- managers: gameplay (it outlives the scene, with the music that follows its
            // fights), network and services ----
            GameObject managers = Add("Managers", null);
            var gameplay = Add("GameplayController", null, typeof(GameplayController)).GetComponent<GameplayController>();
            Link(gameplay, nameof(GameplayController.fighters), gpf);
            Link(gameplay, nameof(GameplayController.gpInterface), fightUI);
            var ost = Add("OSTManager", gameplay.transform, typeof(OSTManager)).GetComponent<OSTManager>();
            ost.MainMenuPlaylistName = "MainMenu";
            ost.MultiplayerMenuPlaylistName = "Multiplayer";
            Add("PUNNetworkManager", managers.transform, typeof(PUNNetworkManager));
            Add("UserSessionManager", managers.transform, typeof(UserSessionManager));
            Add("ParseManager", managers.transform, typeof(ParseManager));
            Add("TournamentsManager", managers.transform, typeof(TournamentsManager));
            Add("NetworkInitializer", managers.transform, typeof(NetworkInitializer));
            Add("SceneInitilizer", managers.transform, typeof(SceneInitilizer));

            // ---- the uGUI canvas: title, languages, profile stats and the uGUI panels ----
            GameObject canvas = Add("Canvas", null);
            SetField(Add("Title", canvas.transform, typeof(TextLocalizer)).GetComponent<TextLocalizer>(), "m_code", "LabelLanguage");
            // The language list: LanguageDebugger fills it with a row a language from its template row,
            // whose button calls the row's OnChangeLanguageClick.
            var row = Add("LanguagePanel", canvas.transform, typeof(LanguageDebugger)).GetComponentInChildren<UILanguageListElement>();
            row.GetComponentInChildren<Button>().onClick.AddListener(row.OnChangeLanguageClick);

            GameObject stats = Add("ProfileStats", canvas.transform, typeof(UIProfileStatsController));
            var statsController = stats.GetComponent<UIProfileStatsController>();
            Link(statsController, "m_nameLabel", Add("Name", stats.transform, typeof(Text)).GetComponent<Text>());
            Link(statsController, "m_silverLabel", Add("Silver", stats.transform, typeof(Text)).GetComponent<Text>());
            Link(statsController, "m_goldLabel", Add("Gold", stats.transform, typeof(Text)).GetComponent<Text>());
            Link(statsController, "m_medalsLabel", Add("Medals", stats.transform, typeof(Text)).GetComponent<Text>());
            Link(statsController, "m_panelButtons", new[] { UButton("ShopButton", stats.transform, null, "Shop"), UButton("FreeCoinsButton", stats.transform, null, "Free coins") });
            Button back = UButton("BackButton", stats.transform, ui.OnBackButtonClick, "Back");
            back.gameObject.SetActive(false);
            Link(ui, "m_profileStatsPanelBackButton", back.gameObject);
            Link(ui, "m_smallLoading", smallLoading);

            UIPanelBase multiplayer = Panel("Multiplayer", canvas.transform, typeof(UIMultiplayerPanel), UIPanelType.Multiplayer);
            UIPanelBase duels = Panel("DuelsList", canvas.transform, typeof(UIPanelBase), UIPanelType.DuelsList);
            UIPanelBase authorization = BuildAuthorization(canvas.transform);
            Link(ui, "m_panels", new[] { rootPanel.GetComponent<UIPanelBase>(), multiplayer, duels, authorization });
            BuildDuel(root.transform, rootPanel, multiplayer, duels, gpf, scene.transform);

            GameObject loadingCanvas = Add("LoadingCanvas", canvas.transform);
            Add("Text", loadingCanvas.transform, typeof(Text)).GetComponent<Text>().text = "Loading...";
            loadingCanvas.SetActive(false);

            // ---- the data keeper's references ----
            Link(gdk, nameof(GlobalDataKeeper.loading), loading);
            Link(gdk, nameof(GlobalDataKeeper.loadingCanvas), loadingCanvas);

            WireShop(mce, canvas);
            BuildDaily(root.transform, canvas.transform);
            BuildMenuPanels(ui, rootPanel.transform, canvas.transform, scene.transform);
            BuildSurvival(rootPanel, canvas.transform);
            BuildLan(root.transform, canvas.transform, managers.transform);
        }

        static Playlist Playlist(string name, params string[] clips)
        {
            return new Playlist { name = name, playlistItems = clips };
        }

        /// <summary>
        /// The sign-in window. It stays active: its animator's Show and Hide states bring its
        /// content in and out (AnimatorStates). The choice of login type (Facebook or guest), and
        /// the guest's name with its sign-in button, each a uGUI button calling the window.
        /// </summary>
        static UIPanelBase BuildAuthorization(Transform parent)
        {
            GameObject go = Add("Authorization", parent, typeof(UIAuthorizationWindow), typeof(Animator), typeof(AnimatorStates));
            var window = go.GetComponent<UIAuthorizationWindow>();
            SetField(window, "m_panelType", UIPanelType.Authorization);
            GameObject content = Add("Window", go.transform);
            go.GetComponent<AnimatorStates>().Init(go.GetComponent<Animator>(), content);
            content.SetActive(false);
            Link(window, "m_animator", go.GetComponent<Animator>());

            GameObject choose = Add("ChooseLoginType", content.transform);
            UButton("FacebookButton", choose.transform, window.OnFacebookButtonClick, "Log in with Facebook");
            UButton("PlayAsGuestButton", choose.transform, window.OnPlayAsGuestButtonClick, "Play as guest");
            Link(window, "m_chooseLoginTypePanelDummy", choose);

            GameObject guest = Add("GuestLogin", content.transform);
            Link(window, "usernameInput", Add("usernameInput", guest.transform, typeof(InputField)).GetComponent<InputField>());
            Button signIn = UButton("GuestLoginButton", guest.transform, window.OnGuestRegistrationButtonClick, "Play");
            Link(window, "m_guestLoginButton", signIn);
            Link(window, "m_guestLoginButtonBackground", Add("Background", signIn.transform, typeof(Image)).GetComponent<Image>());
            Link(window, "m_guestLoginPanelDummy", guest);
            guest.SetActive(false);

            Link(window, "errorLabel", Add("ErrorLabel", content.transform, typeof(Text)).GetComponent<Text>());
            return window;
        }

        /// <summary>
        /// The fighters' root: the player's and the enemy's fighter, each a character loader with
        /// its fighter script and its effects. fighter1 is the enemy's and fighter2 the player's, as the
        /// game's fight code reads them outside PvP (GamePlayOutputUI's bars, PvPPanel's NPC).
        /// </summary>
        static GamePlayFighters BuildFighters(Transform parent)
        {
            GameObject fighters = Add("Fighters", parent, typeof(GamePlayFighters), typeof(FightersEffectsContainer));
            var gpf = fighters.GetComponent<GamePlayFighters>();
            GameObject profileObject = Add("Profile", fighters.transform, typeof(CharacterLoader), typeof(ProfileFighter), typeof(FighterEffectsContainer));
            GameObject enemyObject = Add("Enemy", fighters.transform, typeof(CharacterLoader), typeof(EnemyFighter), typeof(FighterEffectsContainer));
            var profileLoader = profileObject.GetComponent<CharacterLoader>();
            var enemyLoader = enemyObject.GetComponent<CharacterLoader>();
            enemyLoader.isEnemy = true;
            foreach (CharacterLoader loader in new[] { profileLoader, enemyLoader }) NoCharacterYet(loader);
            Bleeds(profileObject);
            Bleeds(enemyObject);
            Link(profileObject.GetComponent<Fighter>(), nameof(Fighter.character), profileLoader);
            Link(enemyObject.GetComponent<Fighter>(), nameof(Fighter.character), enemyLoader);
            Link(gpf, nameof(GamePlayFighters.profile), profileLoader);
            Link(gpf, nameof(GamePlayFighters.enemy), enemyLoader);
            Link(gpf, nameof(GamePlayFighters.profileFighter), profileObject.GetComponent<ProfileFighter>());
            Link(gpf, nameof(GamePlayFighters.enemyFighter), enemyObject.GetComponent<EnemyFighter>());
            Link(gpf, nameof(GamePlayFighters.fighter1), enemyObject.GetComponent<Fighter>());
            Link(gpf, nameof(GamePlayFighters.fighter2), profileObject.GetComponent<Fighter>());
            return gpf;
        }

        /// <summary>
        /// A character loader as the scene holds it: its character, the character's animation player
        /// and its generator are made when it loads (the scene's fields are empty); the character
        /// is put under the loader's Model object.
        /// </summary>
        static void NoCharacterYet(CharacterLoader loader)
        {
            Link(loader, nameof(CharacterLoader.character), null);
            Link(loader, nameof(CharacterLoader.playSet), null);
            Link(loader, nameof(CharacterLoader.generator), null);
            // The model goes under its own object below the loader (PlayAnimSet finds the loader
            // two levels up from the model).
            Link(loader, nameof(CharacterLoader.parentGameObject), Add("Model", loader.transform));
        }

        /// <summary>A uGUI panel of the given type, closed until shown.</summary>
        static UIPanelBase Panel(string name, Transform parent, System.Type type, UIPanelType panelType)
        {
            GameObject go = Add(name, parent, type);
            var panel = (UIPanelBase)go.GetComponent(type);
            SetField(panel, "m_panelType", panelType);
            go.SetActive(false);
            return panel;
        }

        /// <summary>
        /// The loading panel: its toggle plays the panel's animation (UIPlayAnimation), whose end calls
        /// LoadingPanelController.PanelStopped. Each kind of panel (global, shop, ...) has its own
        /// animated object; the global one shows the overlay while the panel is on.
        /// </summary>
        static LoadingPanelController BuildLoadingPanel(Transform parent)
        {
            GameObject go = Add("LoadingPanel", parent, typeof(UIToggle), typeof(UIPlayAnimation), typeof(LoadingPanelController));
            var lpc = go.GetComponent<LoadingPanelController>();
            Link(lpc, nameof(LoadingPanelController.cb), go.GetComponent<UIToggle>());
            GameObject global = Add("Global", go.transform, typeof(Animation));
            GameObject overlay = Add("Overlay", global.transform);
            Label("Label", overlay.transform, "Loading...");
            Link(lpc, nameof(LoadingPanelController.loadingPanelAnimation), global);
            Link(lpc, nameof(LoadingPanelController.loadingPanelAnimation_Global), global);
            Link(lpc, nameof(LoadingPanelController.loadingPanelAnimation_Black), Add("Black", go.transform, typeof(Animation)));
            Link(lpc, nameof(LoadingPanelController.loadingPanelAnimation_Shop), Add("Shop", go.transform, typeof(Animation)));
            Link(lpc, nameof(LoadingPanelController.loadingPanelAnimation_Inventory), Add("Inventory", go.transform, typeof(Animation)));
            Link(lpc, nameof(LoadingPanelController.loadingPanelAnimation_ML), Add("MapLevels", go.transform, typeof(Animation)));
            Link(lpc, nameof(LoadingPanelController.loadingPanelAnimation_PvP), Add("PvP", go.transform, typeof(Animation)));

            var play = go.GetComponent<UIPlayAnimation>();
            play.trigger = UIPlayAnimation.Trigger.OnActivate;
            play.target = global.GetComponent<Animation>();
            play.clipName = "LoadingPanel";
            play.onFinished.Add(new EventDelegate(lpc, nameof(LoadingPanelController.PanelStopped)));
            Shows(go.GetComponent<UIToggle>(), overlay);
            overlay.SetActive(false);
            return lpc;
        }

        /// <summary>The counters of the player's goods.</summary>
        static ProfileInfo BuildProfileInfo(Transform parent)
        {
            var info = Add("ProfileInfo", parent, typeof(ProfileInfo)).GetComponent<ProfileInfo>();
            Link(info, nameof(ProfileInfo.energyBottles), Label("EnergyBottles", info.transform, ""));
            Link(info, nameof(ProfileInfo.lifeBottles), Label("LifeBottles", info.transform, ""));
            Link(info, nameof(ProfileInfo.medalCount), Label("Medals", info.transform, ""));
            Link(info, nameof(ProfileInfo.silverCount), Label("Silver", info.transform, ""));
            Link(info, nameof(ProfileInfo.goldCount), Label("Gold", info.transform, ""));
            Link(info, nameof(ProfileInfo.realValue), Label("Real", info.transform, ""));
            return info;
        }

        /// <summary>
        /// The campaign map: the list of level groups and levels (rows copied from the row prefabs),
        /// the view of the chosen entry (level, group, or locked with what it needs), the player's
        /// goods, and the buttons that move through the campaign.
        /// </summary>
        static GameObject BuildMap(Transform parent, GameObject fightPanel)
        {
            GameObject map = Add("Map", parent, typeof(UIScrollView), typeof(MapLevelsPanel));
            var mlp = map.GetComponent<MapLevelsPanel>();
            Link(mlp, nameof(MapLevelsPanel.fightPanel), fightPanel);
            Link(mlp, nameof(MapLevelsPanel.levelsGrid), Add("Levels", map.transform, typeof(UIGrid)).transform);
            Link(mlp, nameof(MapLevelsPanel.levelPrefab), Prefabs.LevelRow(true));
            Link(mlp, nameof(MapLevelsPanel.tournamentPrefab), Prefabs.FolderRow());
            Link(mlp, nameof(MapLevelsPanel.info), BuildProfileInfo(map.transform));
            Link(mlp, nameof(MapLevelsPanel.progressSlider), Add("Progress", map.transform, typeof(UISlider)).GetComponent<UISlider>());

            // The chosen entry's view: one of three, by the toggles the panel switches.
            Transform info = Add("Info", map.transform).transform;
            UIToggle levelToggle = Toggle("LevelToggle", info, MapInfoGroup, false);
            UIToggle folderToggle = Toggle("FolderToggle", info, MapInfoGroup, false);
            UIToggle lockedToggle = Toggle("LockedToggle", info, MapInfoGroup, false);
            Link(mlp, nameof(MapLevelsPanel.level), levelToggle);
            Link(mlp, nameof(MapLevelsPanel.folder), folderToggle);
            Link(mlp, nameof(MapLevelsPanel.locked), lockedToggle);

            GameObject levelView = Add("Level", info);
            UILabel levelDescription = Label("Description", levelView.transform, "");
            levelDescription.gameObject.AddComponent<TypewriterEffect>();
            Link(mlp, nameof(MapLevelsPanel.levelDescription), levelDescription.GetComponent<TypewriterEffect>());
            Link(mlp, nameof(MapLevelsPanel.levelDesc), levelDescription);
            Link(mlp, nameof(MapLevelsPanel.buttonPlay), Add("Fight", levelView.transform, typeof(UIButton), typeof(SL_StartButton)));
            Link(mlp, nameof(MapLevelsPanel.bossPanel), Sprite("Boss", levelView.transform, "boss").gameObject);
            Link(mlp, nameof(MapLevelsPanel.profileRating), Rating("ProfileRating", levelView.transform));
            Link(mlp, nameof(MapLevelsPanel.enemyRating), Rating("EnemyRating", levelView.transform));
            levelView.SetActive(false);
            Shows(levelToggle, levelView);

            GameObject folderView = Add("Folder", info);
            UILabel tournamentDescription = Label("Description", folderView.transform, "");
            tournamentDescription.gameObject.AddComponent<TypewriterEffect>();
            Link(mlp, nameof(MapLevelsPanel.tournamentDescription), tournamentDescription.GetComponent<TypewriterEffect>());
            Link(mlp, nameof(MapLevelsPanel.tournamentDesc), tournamentDescription);
            Link(mlp, nameof(MapLevelsPanel.enterFolderButton), Button("Enter", folderView.transform, mlp, nameof(MapLevelsPanel.EnterFolder)).gameObject);
            folderView.SetActive(false);
            Shows(folderToggle, folderView);

            // A locked entry lists what it still needs (NeedForUnlockPanel reads the chosen entry when shown).
            GameObject lockedView = Add("Locked", info, typeof(NeedForUnlockPanel));
            var unlock = lockedView.GetComponent<NeedForUnlockPanel>();
            Link(unlock, nameof(NeedForUnlockPanel.needGrid), Grid("NeedList", "Need", lockedView.transform));
            Link(unlock, nameof(NeedForUnlockPanel.getGrid), Grid("GetList", "Get", lockedView.transform));
            Link(unlock, nameof(NeedForUnlockPanel.itemPrefab), Prefabs.UnlockItemRow("NeedItem", true));
            Link(unlock, nameof(NeedForUnlockPanel.progressPrefab), Prefabs.UnlockProgressRow("NeedProgress"));
            Link(unlock, nameof(NeedForUnlockPanel.getItemPrefab), Prefabs.UnlockItemRow("GetItem", false));
            Link(unlock, nameof(NeedForUnlockPanel.getProgressPrefab), Prefabs.UnlockProgressRow("GetProgress"));
            Link(unlock, nameof(NeedForUnlockPanel.buyFullVersion), Add("BuyFullVersion", lockedView.transform, typeof(UIButton)));
            lockedView.SetActive(false);
            Shows(lockedToggle, lockedView);

            // Moving through the campaign.
            Link(mlp, nameof(MapLevelsPanel.buttonPrevious), Button("Up", map.transform, mlp, nameof(MapLevelsPanel.ExitFolder)).gameObject);
            Button("Previous", map.transform, mlp, nameof(MapLevelsPanel.GoToPrev));
            Button("Next", map.transform, mlp, nameof(MapLevelsPanel.GoToNext));
            Button("Last", map.transform, mlp, nameof(MapLevelsPanel.GoToLast));
            Button("Back", map.transform, mlp, nameof(MapLevelsPanel.Back));

            Link(mlp, nameof(MapLevelsPanel.theEnd), Toggle("TheEnd", map.transform, 0, false));
            Link(mlp, nameof(MapLevelsPanel.buyFullToggle), Toggle("BuyFull", map.transform, 0, false));
            BuildMapEndPanels(mlp, unlock);
            Link(mlp, nameof(MapLevelsPanel.checkLocks), Add("CheckLocks", map.transform, typeof(UnlockProgressHelper)));

            // The developer's lists of profiles and enemies.
            var dcp = Add("DCP", map.transform, typeof(MapLevelsDCP)).GetComponent<MapLevelsDCP>();
            Link(dcp, nameof(MapLevelsDCP.profileGrid), Grid("Profiles", "Grid", dcp.transform));
            Link(dcp, nameof(MapLevelsDCP.enemyGrid), Grid("Enemies", "Grid", dcp.transform));
            Link(dcp, nameof(MapLevelsDCP.profilePrefab), Prefabs.ListRow("ProfileItem"));
            Link(dcp, nameof(MapLevelsDCP.enemyPrefab), Prefabs.ListRow("EnemyItem"));
            BuildMapDCPToggle(map.transform, dcp);
            return map;
        }

        static LifeBarHelper Rating(string name, Transform parent)
        {
            var rating = Add(name, parent, typeof(LifeBarHelper)).GetComponent<LifeBarHelper>();
            Link(rating, nameof(LifeBarHelper.bar), Add("Bar", rating.transform, typeof(UIProgressBar)).GetComponent<UIProgressBar>());
            return rating;
        }
    }
}
