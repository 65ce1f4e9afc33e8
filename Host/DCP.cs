using UnityEngine;

namespace Host
{
    /// <summary>
    /// The developer control panel (DCP): the data keeper's play panel (GlobalDataKeeper.dcpPlay,
    /// which a level shows under its own DCP and PvP hides) with the scenes' camera points the
    /// keeper holds as scene data, the map's lists of profiles and enemies opened by their toggle
    /// (MapLevelsDCP.Enable), and a fight scene's DCP (LevelControllerNew.dcp) with the play panel's
    /// spot and the level's location settings (LocationSettingsController).
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The camera points of the map (the menu's, "Main" for the location settings) and of the fight scenes.</summary>
        static readonly string[] MapPoints = { "MapRoot", "MapVillage", "MapCastle" };
        static readonly string[] ArenaPoints = { "ArenaCenter" };
        static readonly string[] CastlePoints = { "CastleYard", "CastleHall" };

        /// <summary>The keeper's play panel of the DCP, and the camera point names of each scene.</summary>
        static void BuildKeeperDCP(GlobalDataKeeper gdk)
        {
            GameObject play = Add("DCP", gdk.transform);
            Label("Title", play.transform, "DCP");
            Link(gdk, nameof(GlobalDataKeeper.dcpPlay), play.transform);
            foreach (var (scene, points) in new[] { ("Main", MapPoints), (Arena, ArenaPoints), (Castle, CastlePoints) })
                gdk.scenePoints.Add(new ScenePoints { sceneName = scene, pointNames = new System.Collections.Generic.List<string>(points) });
        }

        /// <summary>The map's DCP lists, closed until their toggle opens them; the toggle fills them (Enable).</summary>
        static void BuildMapDCPToggle(Transform map, MapLevelsDCP dcp)
        {
            UIToggle toggle = Toggle("DCPToggle", map, 0, false);
            Shows(toggle, dcp.gameObject);
            EventDelegate.Add(toggle.onChange, dcp.Enable);
        }

        /// <summary>
        /// A fight scene's DCP: the spot for the keeper's play panel, and the level's location
        /// settings, opened by their toggle: the time of day (which follows the level's day and sets
        /// it), the map's and the fight's camera points, the fight mode and time, and the panels used.
        /// </summary>
        static void BuildFightDCP(LevelControllerNew lcn, Transform root)
        {
            GameObject dcp = Add("DCP", root);
            Link(lcn, nameof(LevelControllerNew.dcp), dcp);
            Link(lcn, nameof(LevelControllerNew.dcpPlay_parent), Add("Play", dcp.transform).transform);

            UIToggle open = Toggle("LocationToggle", dcp.transform, 0, false);
            var lsc = Add("Location", dcp.transform, typeof(LocationSettingsController)).GetComponent<LocationSettingsController>();
            lsc.gameObject.SetActive(false);
            Shows(open, lsc.gameObject);
            EventDelegate.Add(lsc.timeSlider.onChange, lcn.dayNight.SetTime);
            lsc.fightTime.gameObject.AddComponent<NamedSlider>();
            EventDelegate.Add(lsc.fightTime.onChange, lsc.SetFightTime);
            var toggles = new (UIToggle Toggle, EventDelegate.Callback Set)[]
            {
                (lsc.useBF, lsc.SetUseBF), (lsc.useAF, lsc.SetUseAF), (lsc.useAFRecovery, lsc.SetUseAFRecovery),
                (lsc.useAFWin, lsc.SetUseAFWin), (lsc.useAFLoose, lsc.SetUseAFLoose),
                (lsc.useAFRecomendations, lsc.SetUseAFRecommendations), (lsc.useBFRecomendations, lsc.SetUseBFRecommendations),
                (lsc.useIFRecomendations, lsc.SetUseIFRecommendations), (lsc.useLifebars, lsc.SetUseLifebars),
                (lsc.useEnemyLifebar, lsc.SetUseEnemyLifebar), (lsc.useProfileLifebar, lsc.SetUseProfileLifebar),
                (lsc.useExitToMM, lsc.SetUseExitToMM), (lsc.comebackToMM, lsc.SetUseComebackToMM),
            };
            foreach (var (toggle, set) in toggles) EventDelegate.Add(toggle.onChange, set);
        }
    }
}
