using UnityEngine;

namespace Host
{
    /// <summary>
    /// MainScene's part for the online duel: the main menu's entry to the multiplayer panel, the
    /// panel's online duel button, the duels list, the multiplayer window's duel button, the PvP
    /// panel with its two sets of fighters (the PvP set, and the menu's fighters that a bot battle
    /// is fought with), the scene camera and the arena's middle that frame a duel, and on the
    /// menu's fight screen the gesture input, the fight canvas and the panel after a duel.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>How many duels (stakes) the duels list offers, one row each.</summary>
        const int DuelsListRows = 3;

        static void BuildDuel(Transform uiRoot, GameObject rootPanel, UIPanelBase multiplayer, UIPanelBase duels, GamePlayFighters menuFighters, Transform menuScene)
        {
            var ui = uiRoot.GetComponentInChildren<UIController>(true);

            // The main menu's entry: its button opens the multiplayer panel.
            Button("Multiplayer", rootPanel.transform, multiplayer, nameof(UIPanelBase.Show));

            // The multiplayer panel: a scroll list, centred on one entry, of the duel modes (online here).
            var panel = (UIMultiplayerPanel)multiplayer;
            GameObject list = Add("List", panel.transform, typeof(CenterInScrollRect));
            Transform content = Add("Content", list.transform).transform;
            SetField(list.GetComponent<CenterInScrollRect>(), "m_content", content);
            Link(panel, "m_scrollListContent", content);
            Link(panel, "m_centerInScroll", list.GetComponent<CenterInScrollRect>());
            UButton("PUNDuelsButton", content, panel.OnPUNDuelsButtonClick, "Online duel");

            // The duels list: a row a duel; choosing one makes it the duel fought.
            for (int i = 0; i < DuelsListRows; i++)
            {
                int index = i;
                UButton("Duel" + (i + 1), duels.transform, () => ui.SelectDuel(index), "Duel " + (i + 1));
            }

            // The multiplayer window's mode buttons.
            Transform windows = uiRoot.Find("Windows");
            var multiplayerWindow = windows.Find("MultiplayerWindow").GetComponent<UIMultiplayerWindowController>();
            Button("Duel", multiplayerWindow.transform, multiplayerWindow, nameof(UIMultiplayerWindowController.OnDuelModeButtonEvent));
            Button("Close", multiplayerWindow.transform, multiplayerWindow, nameof(UIMultiplayerWindowController.CloseMultiplayer));

            // The PvP panel: the PvP fighters (fighter1 is the local player's) and the menu's fighters.
            GamePlayFighters pvpFighters = BuildFighters(menuScene);
            pvpFighters.name = "PvPFighters";
            Link(pvpFighters, nameof(GamePlayFighters.fighter1), pvpFighters.profileFighter);
            Link(pvpFighters, nameof(GamePlayFighters.fighter2), pvpFighters.enemyFighter);
            pvpFighters.gameObject.SetActive(false);
            var pvp = Add("PvP", uiRoot.Find("Menu"), typeof(PvPPanel)).GetComponent<PvPPanel>();
            Link(pvp, nameof(PvPPanel.pve_fighters), menuFighters);
            Link(pvp, nameof(PvPPanel.pvp_fighters), pvpFighters);

            // The scene camera (a duel turns its control off and frames the fighters from the
            // arena's middle).
            Add("Main Camera", menuScene, typeof(Camera), typeof(CameraController));
            Add("ArenaCenter", menuScene, typeof(ArenaCenter));

            // The menu's fight screen takes the gestures as the fight scenes' does: the input
            // object's gesture systems are the fight editor's.
            Transform fightScreen = uiRoot.Find("Fight");
            var gpii = fightScreen.GetComponentInChildren<GamePlayInputIUI>(true);
            GameObject input = gpii.gameObject;
            foreach (System.Type t in new[] { typeof(GestureSystemMultitouch), typeof(InGameEDITGestureSystem), typeof(GestureInterface) })
            {
                input.AddComponent(t);
            }
            Link(input.GetComponent<GestureInterface>(), nameof(GestureInterface.groupName), null);
            Link(input.GetComponent<GestureInterface>(), nameof(GestureInterface.actionBtn), null);
            var fte = menuScene.GetComponentInChildren<FightTestEditor>(true);
            Link(fte, nameof(FightTestEditor.gsm), input.GetComponent<GestureSystemMultitouch>());
            Link(fte, nameof(FightTestEditor.igegs), input.GetComponent<InGameEDITGestureSystem>());

            // The fight's side of a network duel (the session's gameplay adapter listens to it).
            Add("FightController", menuScene, typeof(FightController));

            // The fight canvas of the menu's fight screen (a bot battle is fought in the menu).
            BuildFightCanvas(fightScreen);

            // The fight screen's panels are one toggle group, as are the after-fight windows.
            var gpui = fightScreen.GetComponentInChildren<GamePlayUI>(true);
            foreach (UIToggle t in new[] { gpui.bf_panelToggle, gpui.if_panelToggle, gpui.eof_panelToggle, gpui.af_panelToggle, gpui.bf_panelToggle_PvP, gpui.af_panelToggle_PvP })
            {
                t.group = FightPanelsGroup;
            }
            foreach (UIToggle t in new[] { gpui.af_rootToggle, gpui.af_winToggle, gpui.af_looseToggle, gpui.af_askForBuyToggle, gpui.af_win_PvP, gpui.af_loose_PvP })
            {
                t.group = AfterFightGroup;
            }

            // After a duel: the win or the loss, and the button back to the menu (the PvP panel's
            // way back, then the play screen with the map).
            GameObject afterDuel = Add("AfterFightPvP", fightScreen);
            Shows(gpui.af_panelToggle_PvP, afterDuel);
            Shows(gpui.af_win_PvP, Label("Win", afterDuel.transform, "Victory").gameObject);
            Shows(gpui.af_loose_PvP, Label("Loose", afterDuel.transform, "Defeat").gameObject);
            GameObject back = ForwardButton("Back", afterDuel.transform, uiRoot.GetComponentInChildren<MenuControllerEditor>(true).playToggle.gameObject);
            back.GetComponent<UIButton>().onClick.Add(new EventDelegate(pvp, nameof(PvPPanel.Back)));
            // The result window the battle window opened closes with it.
            back.GetComponent<UIButton>().onClick.Add(new EventDelegate(windows.Find("ResultWindow").GetComponent<IWUIWindow>(), nameof(IWUIWindow.Close)));
            foreach (Transform child in afterDuel.transform)
            {
                child.gameObject.SetActive(false);
            }
            back.SetActive(true);
            afterDuel.SetActive(false);
        }
    }
}
