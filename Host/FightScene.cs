using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The fight scenes (the levels' sceneName: Arena, Castle): the level controller with the
    /// level's fighter points, the cameras and effects, the fight screen
    /// (before the fight, in the fight with the gesture input, the end of the fight with the
    /// recovery, after the fight with the win and loss windows) and the fight canvas's health bars.
    /// The gameplay controller comes from the menu, which it outlives; so do the fighters
    /// (ML_SavedInfoHelper); the scene's own copy is for a scene
    /// opened without the menu.
    /// </summary>
    public static partial class Scenes
    {
        public const string Arena = "Arena";
        public const string Castle = "Castle";

        /// <summary>The fight screen's toggle groups.</summary>
        const int FightScreensGroup = 50;
        const int FightPanelsGroup = 51;
        const int EndOfFightGroup = 52;
        const int AfterFightGroup = 53;

        static void RegisterFightScenes()
        {
            EngineLoop.RegisterScene(Arena, 2, () => BuildFightScene(ArenaPoints));
            EngineLoop.RegisterScene(Castle, 3, () => BuildFightScene(CastlePoints));
        }

        static void BuildFightScene(params string[] pointNames)
        {
            // The level controller comes first: the scripts of the fight screen read
            // LevelControllerNew.runtime when they wake.
            var lcn = Add("LevelController", null, typeof(LevelControllerNew)).GetComponent<LevelControllerNew>();
            Link(lcn, nameof(LevelControllerNew.fighters), BuildFighters(lcn.transform));
            Transform pointsParent = Add("CreationPoints", null).transform;
            Link(lcn, nameof(LevelControllerNew.creationPointsParent), pointsParent);
            foreach (string point in pointNames)
            {
                SpawnPoint sp = Add(point, pointsParent, typeof(SpawnPoint)).GetComponent<SpawnPoint>();
                GameObject cam = Add("Camera", sp.transform, typeof(Camera), typeof(CameraShake));
                cam.SetActive(false);
                Link(sp, nameof(SpawnPoint.cam), cam);
                lcn.creationPoints.Add(sp.gameObject);
            }
            Link(lcn, nameof(LevelControllerNew.dayNight), Add("DayNight", null, typeof(DayNightController)).GetComponent<DayNightController>());
            Link(lcn, nameof(LevelControllerNew.unlockHelper), Add("UnlockProgressHelper", lcn.transform, typeof(UnlockProgressHelper)).GetComponent<UnlockProgressHelper>());

            FightEffects(Add("Scene", null, typeof(CamerasController), typeof(EffectsController)).GetComponent<EffectsController>());

            // ---- the NGUI root: camera, loading panel, fight screen ----
            GameObject root = Add("UI Root", null);
            GameObject camera = Add("Camera", root.transform, typeof(Camera), typeof(UICamera));
            Link(lcn, nameof(LevelControllerNew.cameraUI), camera.GetComponent<UICamera>());
            Link(lcn, nameof(LevelControllerNew.loading), BuildLoadingPanel(root.transform));
            Link(lcn, nameof(LevelControllerNew.root2D), root);
            BuildFightDCP(lcn, root.transform);

            // The fight screen: SelectCharacters, the fight's editor, the screen's links and the way
            // back to the menu sit on one object.
            GameObject fight = Add("Fight", root.transform, typeof(SelectCharacters), typeof(FightTestEditor), typeof(GamePlayUI), typeof(LoadMainMenu));
            var sc = fight.GetComponent<SelectCharacters>();
            var fte = fight.GetComponent<FightTestEditor>();
            var gpui = fight.GetComponent<GamePlayUI>();
            Link(sc, nameof(SelectCharacters.ft), fte);
            Link(sc, nameof(SelectCharacters.enemy), null);
            Link(sc, nameof(SelectCharacters.profile), null);
            Link(fte, nameof(FightTestEditor.player), null);
            Link(fte, nameof(FightTestEditor.enemy), null);
            Link(fte, nameof(FightTestEditor.player_set), null);
            Link(fte, nameof(FightTestEditor.enemy_set), null);
            Link(lcn, nameof(LevelControllerNew.gpInterface), gpui);

            Transform tabs = Add("Tabs", fight.transform).transform;
            UIToggle ftRoot = Toggle("Root", tabs, FightScreensGroup, false);
            UIToggle ftFight = Toggle("Fight", tabs, FightScreensGroup, false);
            UIToggle bfTab = Toggle("BeforeFight", tabs, FightPanelsGroup, true);
            UIToggle ifTab = Toggle("InFight", tabs, FightPanelsGroup, false);
            UIToggle eofTab = Toggle("EndOfFight", tabs, FightPanelsGroup, false);
            UIToggle afTab = Toggle("AfterFight", tabs, FightPanelsGroup, false);
            UIToggle bfPvPTab = Toggle("BeforeFightPvP", tabs, FightPanelsGroup, false);
            UIToggle afPvPTab = Toggle("AfterFightPvP", tabs, FightPanelsGroup, false);
            UIToggle eofRecover = Toggle("Recover", tabs, EndOfFightGroup, false);
            UIToggle eofFinish = Toggle("Finish", tabs, EndOfFightGroup, false);
            UIToggle afRoot = Toggle("AfterFightRoot", tabs, AfterFightGroup, true);
            UIToggle afWin = Toggle("Win", tabs, AfterFightGroup, false);
            UIToggle afLoose = Toggle("Loose", tabs, AfterFightGroup, false);
            UIToggle afAskForBuy = Toggle("AskForBuy", tabs, AfterFightGroup, false);
            UIToggle afWinPvP = Toggle("WinPvP", tabs, AfterFightGroup, false);
            UIToggle afLoosePvP = Toggle("LoosePvP", tabs, AfterFightGroup, false);
            UIToggle recomTab = Toggle("Recommendations", tabs, AfterFightGroup, false);
            Link(gpui, nameof(GamePlayUI.ft_root), ftRoot);
            Link(gpui, nameof(GamePlayUI.ft_fight), ftFight);
            Link(gpui, nameof(GamePlayUI.bf_panelToggle), bfTab);
            Link(gpui, nameof(GamePlayUI.if_panelToggle), ifTab);
            Link(gpui, nameof(GamePlayUI.eof_panelToggle), eofTab);
            Link(gpui, nameof(GamePlayUI.af_panelToggle), afTab);
            Link(gpui, nameof(GamePlayUI.bf_panelToggle_PvP), bfPvPTab);
            Link(gpui, nameof(GamePlayUI.af_panelToggle_PvP), afPvPTab);
            Link(gpui, nameof(GamePlayUI.eof_recoverToggle), eofRecover);
            Link(gpui, nameof(GamePlayUI.eof_finishToggle), eofFinish);
            Link(gpui, nameof(GamePlayUI.af_rootToggle), afRoot);
            Link(gpui, nameof(GamePlayUI.af_winToggle), afWin);
            Link(gpui, nameof(GamePlayUI.af_looseToggle), afLoose);
            Link(gpui, nameof(GamePlayUI.af_askForBuyToggle), afAskForBuy);
            Link(gpui, nameof(GamePlayUI.af_win_PvP), afWinPvP);
            Link(gpui, nameof(GamePlayUI.af_loose_PvP), afLoosePvP);
            Link(gpui, nameof(GamePlayUI.recomToggle), recomTab.gameObject);

            // The screen of the fight, open while ft_fight is on.
            GameObject screen = Add("Screen", fight.transform);
            screen.SetActive(false);
            Shows(ftFight, screen);

            // Before the fight: its Fight button starts the fight (StartGP) and opens the in-fight panel.
            GameObject bf = Add("BeforeFight", screen.transform);
            GameObject bfContinue = ForwardButton("Continue", bf.transform, ifTab.gameObject);
            bfContinue.GetComponent<UIButton>().onClick.Add(new EventDelegate(fte, nameof(FightTestEditor.StartGP)));
            Link(fte, nameof(FightTestEditor.bf_continueButton), bfContinue);
            // Its exit button goes back to the menu without fighting (the game's scene-exit button).
            Add("Exit", bf.transform, typeof(UIButton), typeof(SL_exit_scene));
            Shows(bfTab, bf);

            // In the fight: the gesture input over its touch panel, the block button, the bars.
            GameObject inFight = Add("InFight", screen.transform);
            inFight.SetActive(false);
            Shows(ifTab, inFight);
            Link(gpui, nameof(GamePlayUI.inFightPanel), inFight.transform);
            BuildSurvivalInFightScene(inFight.transform);
            Add("AbilityButtons", inFight.transform, typeof(AbilityButtonsController));
            GameObject input = GestureInput(inFight.transform, gpui, fte);
            var gpii = input.GetComponent<GamePlayInputIUI>();
            GameObject block = Add("Block", input.transform, typeof(UIButton), typeof(GestureButton), typeof(NGUI_Image_Button_New));
            Link(block.GetComponent<GestureButton>(), nameof(GestureButton.activeBtn), block.GetComponent<NGUI_Image_Button_New>());
            Link(gpii, nameof(GamePlayInputIUI.blockButton), block);
            Link(gpii, nameof(GamePlayInputIUI.exitPauseButton), BuildPause(inFight.transform, tabs, fte, gpui));
            BuildBottles(inFight.transform, fight.transform, fte);
            Link(fte, nameof(FightTestEditor.fa), Add("FightAnimations", inFight.transform, typeof(FightAnimations)).GetComponent<FightAnimations>());

            var gpoi = Add("Output", inFight.transform, typeof(GamePlayOutputUI)).GetComponent<GamePlayOutputUI>();
            Link(gpoi, nameof(GamePlayOutputUI.profileEnergy), Add("ProfileEnergy", gpoi.transform, typeof(UISlider)).GetComponent<UISlider>());
            Link(gpoi, nameof(GamePlayOutputUI.profileEnergy_lbl), Label("ProfileEnergyValue", gpoi.transform, ""));
            Link(gpoi, nameof(GamePlayOutputUI.enemyEnergy), Add("EnemyEnergy", gpoi.transform, typeof(UISlider)).GetComponent<UISlider>());
            Link(gpoi, nameof(GamePlayOutputUI.enemyEnergy_lbl), Label("EnemyEnergyValue", gpoi.transform, ""));
            Link(gpoi, nameof(GamePlayOutputUI.profileEnergyHelper), null);
            Link(gpoi, nameof(GamePlayOutputUI.enemyEnergyHelper), null);
            Link(gpui, nameof(GamePlayUI.gpoi), gpoi);
            Link(gpui, nameof(GamePlayUI.log_lbl), null);

            // The end of the fight: a lost fight may be recovered (bought back) until its time runs out.
            GameObject eof = Add("EndOfFight", screen.transform);
            eof.SetActive(false);
            Shows(eofTab, eof);
            var recover = Add("Recover", eof.transform, typeof(RecoverWindow)).GetComponent<RecoverWindow>();
            Link(recover, nameof(RecoverWindow.fight), ifTab);
            Link(recover, nameof(RecoverWindow.timeToRecover), Label("Time", recover.transform, ""));
            Link(recover, nameof(RecoverWindow.priceToRecover), Label("Price", recover.transform, ""));
            Link(recover, nameof(RecoverWindow.priceTypeToRecover), Label("Currency", recover.transform, ""));
            Button("RecoverButton", recover.transform, recover, nameof(RecoverWindow.Recover));
            Button("GiveUp", recover.transform, recover, nameof(RecoverWindow.EndCountDown));
            recover.gameObject.SetActive(false);
            Shows(eofRecover, recover.gameObject);
            Link(gpui, nameof(GamePlayUI.recover), recover);

            // After the fight: the win or loss window with its prizes; its close button goes on to
            // the button back to the menu (SelectCharacters.Rechoose).
            GameObject af = Add("AfterFight", screen.transform);
            af.SetActive(false);
            Shows(afTab, af);
            GameObject exit = Button("ExitToMain", af.transform, sc, nameof(SelectCharacters.Rechoose)).gameObject;
            Link(gpui, nameof(GamePlayUI.exitToMainButton), exit);
            var win = ResultWindow<WinWIndow>("Win", af.transform, exit);
            Link(gpui, nameof(GamePlayUI.win), win);
            Shows(afWin, win.gameObject);
            var loose = ResultWindow<LooseWindow>("Loose", af.transform, exit);
            Link(gpui, nameof(GamePlayUI.loose), loose);
            Shows(afLoose, loose.gameObject);
            // Before its close button passes the click on, each window fills the recommendations it may open.
            foreach (WinWIndow window in new WinWIndow[] { win, loose })
                window.closeButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(window, nameof(WinWIndow.FillRecom)));
            // The recommendations: the level's prizes for money that the player can buy, and the player's goods.
            var recom = Add("Recommendations", af.transform, typeof(RecommendToBuyWindow)).GetComponent<RecommendToBuyWindow>();
            Link(recom, nameof(RecommendToBuyWindow.recomItemsGrid), Grid("Items", "Grid", recom.transform));
            Link(recom, nameof(RecommendToBuyWindow.recomItemPrefab), Prefabs.RecomItemRow());
            Link(recom, nameof(RecommendToBuyWindow.haveInfo), BuildProfileInfo(Add("Have", recom.transform).transform));
            recom.gameObject.SetActive(false);
            Shows(recomTab, recom.gameObject);
            Link(gpui, nameof(GamePlayUI.recom), recom);
            BuildBuyCurrency(recom, tabs, screen.transform);

            Link(gpui, nameof(GamePlayUI.af_winPanel), win.gameObject);
            Link(gpui, nameof(GamePlayUI.af_loosePanel), loose.gameObject);
            Link(gpui, nameof(GamePlayUI.af_askForBuyPanel), null);

            BuildFightCanvas(null);
        }

        /// <summary>
        /// The gesture input of a fight screen: the gesture system over its touch panel, which
        /// GamePlayInputIUI.Init makes the running one, and the fight's editor that plays what it recognizes.
        /// </summary>
        static GameObject GestureInput(Transform parent, GamePlayUI gpui, FightTestEditor fte)
        {
            GameObject input = Add("Input", parent, typeof(GamePlayInputIUI), typeof(GestureSystemMultitouch), typeof(InGameEDITGestureSystem), typeof(GestureInterface));
            Link(input.GetComponent<GamePlayInputIUI>(), nameof(GamePlayInputIUI.touchPanel), Add("TouchPanel", input.transform));
            Link(input.GetComponent<GestureInterface>(), nameof(GestureInterface.groupName), null);
            Link(input.GetComponent<GestureInterface>(), nameof(GestureInterface.actionBtn), null);
            Link(gpui, nameof(GamePlayUI.gpii), input.GetComponent<GamePlayInputIUI>());
            Link(fte, nameof(FightTestEditor.gsm), input.GetComponent<GestureSystemMultitouch>());
            Link(fte, nameof(FightTestEditor.igegs), input.GetComponent<InGameEDITGestureSystem>());
            return input;
        }

        /// <summary>The fight canvas (uGUI): the health bars and the countdown.</summary>
        static UIFightCanvasController BuildFightCanvas(Transform parent)
        {
            GameObject canvas = Add("FightCanvas", parent, typeof(UIFightCanvasController));
            var fcc = canvas.GetComponent<UIFightCanvasController>();
            var bars = Add("HealthBars", canvas.transform, typeof(UIFightHealthBars)).GetComponent<UIFightHealthBars>();
            Link(bars, nameof(UIFightHealthBars.Enemy), HealthBar("Enemy", bars.transform));
            Link(bars, nameof(UIFightHealthBars.Player), HealthBar("Player", bars.transform));
            Link(fcc, nameof(UIFightCanvasController.HealthBars), bars);
            Text countDown = Add("CountDown", canvas.transform, typeof(Text)).GetComponent<Text>();
            countDown.gameObject.SetActive(false);
            Link(fcc, "m_countDownLabel", countDown);
            return fcc;
        }

        /// <summary>A health bar of the fight canvas: a slider.</summary>
        static UIFightHealthBar HealthBar(string name, Transform parent)
        {
            var bar = Add(name, parent, typeof(UIFightHealthBar)).GetComponent<UIFightHealthBar>();
            Link(bar, "m_slider", Add("Slider", bar.transform, typeof(Slider)).GetComponent<Slider>());
            return bar;
        }

        /// <summary>
        /// A win or loss window: the prizes given (a row each, and the counters), the player's goods,
        /// and its close button, which passes its click on (to the way back to the menu).
        /// </summary>
        static T ResultWindow<T>(string name, Transform parent, GameObject closeTo) where T : WinWIndow
        {
            var window = Add(name, parent, typeof(T)).GetComponent<T>();
            Label("Title", window.transform, name == "Win" ? "Victory" : "Defeat");
            Link(window, nameof(WinWIndow.giveItemsGrid), Grid("Prizes", "Grid", window.transform));
            Link(window, nameof(WinWIndow.giveItemPrefab), Prefabs.WinGiveItemRow());
            Transform give = Add("Given", window.transform).transform;
            Link(window, nameof(WinWIndow.giveInfo), BuildProfileInfo(give));
            Transform have = Add("Have", window.transform).transform;
            Link(window, nameof(WinWIndow.haveInfo), BuildProfileInfo(have));
            GameObject close = Add("Close", window.transform, typeof(UIButton), typeof(UIForwardEvents));
            close.GetComponent<UIForwardEvents>().target = closeTo;
            Link(window, nameof(WinWIndow.closeButton), close.GetComponent<UIForwardEvents>());
            window.gameObject.SetActive(false);
            return window;
        }
    }
}
