using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// MainScene's part for the LAN duel: the NetworkController with its NetworkView among the
    /// managers, the multiplayer panel's LAN button, the PvP panel (the LAN lobby) with its Create,
    /// Join and Back buttons, and on the menu's fight screen the before-fight panel of a duel against
    /// a player, whose countdown starts the fight, and the way back or the rematch after it.
    /// </summary>
    public static partial class Scenes
    {
        static void BuildLan(Transform uiRoot, Transform canvas, Transform managers)
        {
            Add("NetworkController", managers, typeof(NetworkView), typeof(NetworkController));

            var multiplayer = canvas.Find("Multiplayer").GetComponent<UIMultiplayerPanel>();
            UButton("LANDuelsButton", canvas.Find("Multiplayer/List/Content"), multiplayer.OnLANDuelsButtonClick, "LAN duel");

            // The lobby is saved open in the scene, so it wakes with it; its toggle closes it at start,
            // and entering the lobby opens it again.
            var mce = uiRoot.GetComponentInChildren<MenuControllerEditor>(true);
            var pvp = uiRoot.GetComponentInChildren<PvPPanel>(true);
            // The opponent of a duel against a player is loaded from a player's profile.
            pvp.pvp_fighters.enemy.isEnemy = false;
            Shows(Toggle("PvP", mce.transform.Find("Tabs"), 0, false), pvp.gameObject);
            Button("Create", pvp.transform, pvp, nameof(PvPPanel.CreateGame));
            Button("Join", pvp.transform, pvp, nameof(PvPPanel.JoinGame));
            // A way back that leaves the match (the other side leaves with it) and closes the lobby.
            void LeavesTheMatch(List<EventDelegate> onClick)
            {
                onClick.Insert(0, new EventDelegate(() => pvp.ExitFight()));
                onClick.Add(new EventDelegate(() => pvp.gameObject.SetActive(false)));
            }
            // Back leaves the game and goes back to the map, as the way back after a duel does.
            GameObject back = ForwardButton("Back", pvp.transform, mce.playToggle.gameObject);
            back.GetComponent<UIButton>().onClick.Add(new EventDelegate(pvp, nameof(PvPPanel.Back)));
            LeavesTheMatch(back.GetComponent<UIButton>().onClick);

            // Before a duel against a player: the panel's countdown starts as its animation has
            // brought it in, and its end starts the fight.
            Transform fightScreen = uiRoot.Find("Fight");
            var gpui = fightScreen.GetComponentInChildren<GamePlayUI>(true);
            var before = Add("BeforeFightPvP", fightScreen, typeof(BeforeFightPanel_PvP)).GetComponent<BeforeFightPanel_PvP>();
            Link(before, nameof(BeforeFightPanel_PvP.countDown), Label("CountDown", before.transform, ""));
            before.gameObject.SetActive(false);
            Shows(gpui.bf_panelToggle_PvP, before.gameObject);
            var play = gpui.bf_panelToggle_PvP.gameObject.AddComponent<UIPlayAnimation>();
            play.trigger = UIPlayAnimation.Trigger.OnActivateTrue;
            play.target = play.gameObject.AddComponent<Animation>();
            play.clipName = "BeforeFightPvP";
            play.onFinished.Add(new EventDelegate(() => before.StartCountDown()));

            // After a duel against a player: its Back leaves the match, as the lobby's Back does. The
            // lobby shows a rematch while the after-fight panel is open, which starts the fight again
            // on both sides.
            LeavesTheMatch(fightScreen.Find("AfterFightPvP/Back").GetComponent<UIButton>().onClick);
            GameObject rematch = Button("Rematch", pvp.transform, pvp, nameof(PvPPanel.RestartFight)).gameObject;
            rematch.SetActive(false);
            Shows(gpui.af_panelToggle_PvP, rematch);
        }
    }
}
