using UnityEngine;

namespace Host
{
    /// <summary>
    /// The developer menu's options panel (OptionsEditor), a section of the menu opened by its tab:
    /// the volume slider and the audio, sound and music toggles, each calling the editor's handler,
    /// the button that saves the options, and the developer's buttons that upload and download the
    /// profile base and reset the profile.
    /// </summary>
    public static partial class Scenes
    {
        static void BuildOptionsEditor(Transform menu)
        {
            UIToggle tab = Toggle("OptionsTab", menu, DeveloperSectionsGroup, false);
            GameObject panel = Add("Options", menu);
            panel.SetActive(false);
            Shows(tab, panel);
            OptionsEditor oe = OptionsControls(panel);
            Button("Upload", panel.transform, oe, nameof(OptionsEditor.UploadDB2));
            // The download enters the map's panel again (MapLevelsPanel.Enable loads its opponent in
            // the panel's coroutine), so the map's section opens first, the options saving as they close.
            UIButton download = Button("Download", panel.transform, null, null);
            EventDelegate.Add(download.onClick, () => menu.Find("LevelsTab").GetComponent<UIToggle>().value = true);
            EventDelegate.Add(download.onClick, oe.DownloadDB2);
            Button("Reset", panel.transform, oe, nameof(OptionsEditor.ResetCurrentProfile));
        }

        /// <summary>The options editor on the panel, with its controls.</summary>
        static OptionsEditor OptionsControls(GameObject panel)
        {
            var oe = panel.AddComponent<OptionsEditor>();
            UISlider volume = Add("Volume", panel.transform, typeof(UISlider)).GetComponent<UISlider>();
            EventDelegate.Add(volume.onChange, oe.SetVolume);
            Link(oe, nameof(OptionsEditor.sliderAudio), volume);
            Link(oe, nameof(OptionsEditor.toggleAudio), OptionToggle("Audio", panel.transform, oe.ChangeVolume));
            Link(oe, nameof(OptionsEditor.toggleSound), OptionToggle("Sound", panel.transform, oe.ChangeSoundVolume));
            Link(oe, nameof(OptionsEditor.toggleMusic), OptionToggle("Music", panel.transform, oe.ChangeMusicVolume));
            Button("Save", panel.transform, oe, nameof(OptionsEditor.SaveOptions));
            return oe;
        }

        static UIToggle OptionToggle(string name, Transform parent, EventDelegate.Callback onChange)
        {
            UIToggle toggle = Toggle(name, parent, 0, false);
            EventDelegate.Add(toggle.onChange, onChange);
            return toggle;
        }
    }
}
