using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// MainScene's own panels of the menu: free coins (the profile stats' button), the daily
    /// tasks and the sound options (main menu buttons), each added to UIController's panels; the
    /// chicken of the daily task; the cross promotion's manager with its messages.
    /// </summary>
    public static partial class Scenes
    {
        static void BuildMenuPanels(UIController ui, Transform mainMenu, Transform canvas, Transform menuScene)
        {
            UIFreeCoinsPanel freeCoins = BuildFreeCoins(canvas);
            canvas.Find("ProfileStats/FreeCoinsButton").GetComponent<Button>().onClick.AddListener(freeCoins.Show);

            UIDailyTasksPanel dailyTasks = BuildDailyTasks(canvas);
            Button("DailyTasks", mainMenu, dailyTasks, nameof(UIDailyTasksPanel.Show));
            UIPanelBase options = BuildOptions(canvas);
            Button("Options", mainMenu, options, nameof(UIPanelBase.Show));

            var panels = (UIPanelBase[])typeof(UIController).GetField("m_panels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
            Link(ui, "m_panels", panels.Concat(new[] { freeCoins, dailyTasks, options }).ToArray());

            // The chicken of the daily task runs about the menu scene (placeholder art); a click kills it.
            Sprite("Chicken", menuScene, "chicken").gameObject.AddComponent<Server.ChickenController>();

            BuildCrossPromo();
        }

        /// <summary>
        /// The free coins: the hourly coins' button with its countdown, the rewarded videos for
        /// silver and gold, the Facebook bonus (its button, or a note that it was taken) and close.
        /// </summary>
        static UIFreeCoinsPanel BuildFreeCoins(Transform canvas)
        {
            var panel = (UIFreeCoinsPanel)Panel("FreeCoins", canvas, typeof(UIFreeCoinsPanel), UIPanelType.Money);
            Transform p = panel.transform;
            Button coins = UButton("GetCoinsButton", p, panel.OnGetCoinsButtonClick);
            Link(panel, "m_freeMoneyLabel", Add("Text", coins.transform, typeof(Text)).GetComponent<Text>());
            UButton("SilverVideoButton", p, panel.OnShowSilverRewardedVideoButtonClick, "Silver for a video");
            UButton("GoldVideoButton", p, panel.OnShowGoldRewardedVideoButtonClick, "Gold for a video");
            GameObject facebook = Add("FacebookReward", p);
            UButton("FacebookButton", facebook.transform, panel.OnRegisterInFacebookButtonClick, "Log in with Facebook for 5 gold");
            Link(panel, "m_takeFacebookRewardDummy", facebook);
            Link(panel, "m_facebookRewardAlreadyTakenDummy", UText("FacebookRewardTaken", p, "Facebook bonus taken"));
            UButton("CloseButton", p, panel.Hide, "Close");
            return panel;
        }

        /// <summary>The daily tasks: the rows' container, the template row (task, progress, take button), a new task for a video, close.</summary>
        static UIDailyTasksPanel BuildDailyTasks(Transform canvas)
        {
            var panel = (UIDailyTasksPanel)Panel("DailyTasks", canvas, typeof(UIDailyTasksPanel), UIPanelType.Undefined);
            Link(panel, "m_tasksContainer", Add("Tasks", panel.transform).transform);
            GameObject row = Add("Task", panel.transform);
            Link(panel, "m_taskTemplate", row);
            Link(panel, "m_taskNameLabel", Add("Name", row.transform, typeof(Text)).GetComponent<Text>());
            Link(panel, "m_taskProgressLabel", Add("Progress", row.transform, typeof(Text)).GetComponent<Text>());
            Link(panel, "m_takeButton", UButton("TakeButton", row.transform, null, "Take").gameObject);
            Link(panel, "m_newTaskForAdButton", UButton("NewTaskForAdButton", panel.transform, panel.OnNewTaskForAdButtonClick, "New task for a video").gameObject);
            UButton("CloseButton", panel.transform, panel.Hide, "Close");
            return panel;
        }

        /// <summary>
        /// The sound options (OptionsEditor's Unity UI controls): the volume slider and the sound and
        /// music toggles, each calling the editor's handler, and close; closing saves them.
        /// </summary>
        static UIPanelBase BuildOptions(Transform canvas)
        {
            UIPanelBase panel = Panel("Options", canvas, typeof(UIPanelBase), UIPanelType.Options);
            var oe = panel.gameObject.AddComponent<OptionsEditor>();
            foreach (string ngui in new[] { nameof(OptionsEditor.sliderAudio), nameof(OptionsEditor.toggleAudio), nameof(OptionsEditor.toggleSound), nameof(OptionsEditor.toggleMusic), nameof(OptionsEditor.effectsToggle) })
                Link(oe, ngui, null);
            Slider volume = Add("Volume", panel.transform, typeof(Slider)).GetComponent<Slider>();
            volume.onValueChanged.AddListener(v => oe.SetVolumeNew());
            Link(oe, nameof(OptionsEditor.volumeSlider), volume);
            Toggle sound = Add("Sound", panel.transform, typeof(Toggle)).GetComponent<Toggle>();
            sound.onValueChanged.AddListener(on => oe.ChangeSoundVolumeNew());
            Link(oe, nameof(OptionsEditor.sfxToggle), sound);
            Toggle music = Add("Music", panel.transform, typeof(Toggle)).GetComponent<Toggle>();
            music.onValueChanged.AddListener(on => oe.ChangeMusicVolumeNew());
            Link(oe, nameof(OptionsEditor.musicToggle), music);
            UButton("CloseButton", panel.transform, panel.Hide, "Close");
            return panel;
        }

        /// <summary>
        /// The cross promotion's manager (it outlives the scene) with two messages, each a prefab
        /// with its promoted game's type and store address.
        /// </summary>
        static void BuildCrossPromo()
        {
            var manager = Add("CrossPromoManager", null, typeof(CrossPromoManager)).GetComponent<CrossPromoManager>();
            var settings = (IList)typeof(CrossPromoManager).GetField("m_crossPromoMessagesSettings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
            Type settingsType = typeof(CrossPromoManager).GetNestedType("CrossPromoMessageSettings", BindingFlags.NonPublic);
            foreach (string game in new[] { "GameA", "GameB" })
            {
                object entry = Activator.CreateInstance(settingsType, true);
                SetField(entry, "Message", Prefabs.CrossPromoMessage(game, "https://store.example/apps/" + game));
                settings.Add(entry);
            }
        }
    }
}
