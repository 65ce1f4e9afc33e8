using UnityEngine;

namespace Host
{
    /// <summary>
    /// The fight's controls and effects: the life and energy bottles with the player's counts, the
    /// pause panel (resume, the options, the way back to the map) opened by the pause button or
    /// the back key, the fighters' blood and hit effects, the screen effect, and the menu's
    /// fighters handed to the gameplay controller that outlives the scenes.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The bottles of the in-fight panel; the counts are shown on the whole fight screen.</summary>
        static void BuildBottles(Transform inFight, Transform fight, FightTestEditor fte)
        {
            Link(fte, nameof(FightTestEditor.healthBottleButton), Button("HealthBottle", inFight, fte, nameof(FightTestEditor.OnUseHealthPotion)).gameObject);
            Link(fte, nameof(FightTestEditor.energyBottleButton), Button("EnergyBottle", inFight, fte, nameof(FightTestEditor.OnUseEnergyPotion)).gameObject);
            BuildProfileInfo(fight);
        }

        /// <summary>
        /// The pause button (the back key clicks it) and the pause panel it opens and closes through
        /// the Paused toggle: resume, the options editor, and the exit, which stops the fight and
        /// goes back to the map.
        /// </summary>
        static GameObject BuildPause(Transform inFight, Transform tabs, FightTestEditor fte, GamePlayUI gpui)
        {
            UIToggle paused = Toggle("Paused", tabs, 0, false);
            GameObject pause = ForwardButton("Pause", inFight, paused.gameObject);
            pause.GetComponent<UIButton>().onClick.Add(new EventDelegate(fte, nameof(FightTestEditor.PauseGP)));
            pause.AddComponent<UIKeyBinding>().keyCode = KeyCode.Escape;

            GameObject panel = Add("PausePanel", inFight);
            panel.SetActive(false);
            Shows(paused, panel);
            Link(gpui, nameof(GamePlayUI.pausePanel), panel.transform);
            GameObject resume = ForwardButton("Resume", panel.transform, paused.gameObject);
            resume.GetComponent<UIButton>().onClick.Add(new EventDelegate(fte, nameof(FightTestEditor.PauseGP)));
            Link(gpui, nameof(GamePlayUI.optionsEditor), OptionsControls(Add("Options", panel.transform)));
            UIButton exit = Button("Exit", panel.transform, fte, nameof(FightTestEditor.StopGP));
            EventDelegate.Add(exit.onClick, LevelControllerNew.openMainMenu);
            return pause;
        }

        /// <summary>The fight scene's effects: the screen effect that the events copy, and the swords' hit effects.</summary>
        static void FightEffects(EffectsController effects)
        {
            Link(effects, nameof(EffectsController.ScreenEffectsPrefab), Prefabs.Scene("ScreenEffects", () => Add("ScreenEffects", null, typeof(ScreenEffectsController))).gameObject);
            effects.hitEffects.Add(Prefabs.Scene("HitSparks", () => Add("HitSparks", null)).gameObject);
        }

        /// <summary>A fighter's blood (BloodEffect, where the blood events look for it), at its one blood position.</summary>
        static void Bleeds(GameObject fighter)
        {
            var blood = fighter.AddComponent<BloodEffect>();
            blood.bloodMaster = true;
            blood.baseBloodPosition.Add(Add("BloodPosition", fighter.transform).transform);
            blood.bloodPrefabs.Add(Prefabs.Scene("Blood", () => Add("Blood", null)));
            Link(blood, nameof(BloodEffect.bodyColliders), null);
            Link(blood, nameof(BloodEffect.swordHitBone), null);
        }

        /// <summary>
        /// The menu's fighters, which the gameplay controller kept from an earlier scene takes again
        /// as the menu wakes (FightTestEditor.Awake).
        /// </summary>
        static void MenuFightersContainer(GameObject scene, GamePlayFighters fighters)
        {
            var container = scene.AddComponent<FightersContainer>();
            Link(container, nameof(FightersContainer.gamePlay), fighters);
            foreach (string unused in new[] { nameof(FightersContainer.fastFight), nameof(FightersContainer.enemy_vs_enemy), nameof(FightersContainer.fastFight_ui), nameof(FightersContainer.enemy_vs_enemy_ui) })
            {
                Link(container, unused, null);
            }
        }
    }
}
