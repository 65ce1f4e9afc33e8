using UnityEngine;

namespace Host
{
    /// <summary>
    /// The fight test's tools of the developer scene: the tuning's correction popup (TuningCorrection)
    /// with its rows, the tuning's Save button and profile multipliers.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The enemy AI parameters that TuningCorrection tells apart by a row's name ("X_Speed").</summary>
        static readonly string[] TunedParams =
        {
            "BodyHelmetArmour", "ShieldArmour", "Attack1Power", "Speed", "BlockRatio", "BlockFrequency", "StayOnBlockMin",
            "StayOnBlockMax", "AttackRatio", "AttackFrequency", "AttacksIgnoreRestrictRatio", "Attacks1Ratio", "Attacks2Ratio",
            "UnbreakableAttackRatio", "ReactionRatio", "ReactionIgnoreRestrictRatio", "ReactionBlockRatio", "ReactionAttackRatio",
            "ReactionAttack1Ratio", "ReactionAttack2Ratio", "ReactionUseAIForceRatio", "RestrictRatio", "MaxSameAttacks",
            "MaxAttacks1", "MaxAttacks2", "MaxBlockAttacks", "MaxReactionAttacks", "MissedHitsRatio", "MaxMissedHits",
            "MHBlockRatio", "MHAttackRatio", "MHReactionRatio", "MHUseAIForce", "MaxMissedHitsB", "MHBAttackRatio",
            "MHBReactionRatio", "MHBUseAIForce", "MaxMissedHitsA",
        };

        /// <summary>
        /// A row "X_&lt;Param&gt;" for each parameter: its toggle opens the correction popup into the
        /// settings panel below it (PanelTweakSettings, whose first child is the panel sprite). The
        /// tuning's Save button keeps the edited enemy; the cloth and helmet multipliers are set on
        /// the profile's items; the log toggle turns the animation events log on.
        /// </summary>
        static void BuildTuningTools(FightTestTuning ftt)
        {
            TuningCorrection tc = ftt.tunCor;
            Link(tc, nameof(TuningCorrection.tunCorPrefab), TunCorPrefab());
            foreach (string param in TunedParams)
            {
                GameObject row = Add("X_" + param, ftt.transform);
                UIToggle open = Toggle("Settings", row.transform, 0, false);
                GameObject settings = Add("PanelTweakSettings", open.transform);
                Add("Panel", settings.transform, typeof(UISprite), typeof(BoxCollider));
                settings.SetActive(false);
                Shows(open, settings);
                EventDelegate.Add(open.onChange, tc.OpenTunCorr);
            }
            Button("Save", ftt.transform, ftt, nameof(FightTestTuning.SaveCurrentEnemy));
            EventDelegate.Add(ftt.profileClothMultiplyer.onChange, ftt.SetClothMult);
            EventDelegate.Add(ftt.profileHelmetMultiplyer.onChange, ftt.SetHelmetMult);
            // The log toggle is bound to isLogWorks (a property binding in the scene): the fight's animation events are logged while it is on.
            EventDelegate.Add(ftt.logWorksToggle.onChange, () => ftt.isLogWorks = ftt.logWorksToggle.value);
        }

        /// <summary>
        /// The test fight of the developer scene: the test panel's level list (SelectCharacters, a
        /// level's row choosing its enemy), its Start button (FightTestEditor.StartGP, also the
        /// button that ClickContinue presses, counting a run as SL_StartButton does) with the fight
        /// canvas's countdown, the play menu's controllers (the training list that the map's Fight
        /// button reads in SL_StartButton, the markers that the map's CheckLocks sets), and the
        /// tuning's tab, which marks the chosen enemy and profile in the tuning's lists as it opens
        /// (CheckSelected).
        /// </summary>
        static void BuildTestFight(Transform menu, SelectCharacters sc, FightTestEditor fte, FightTestTuning ftt)
        {
            Link(sc, nameof(SelectCharacters.levelsGrid), Grid("Levels", "Grid", sc.transform));
            Link(sc, nameof(SelectCharacters.levelPrefab), Prefabs.Scene("FT_LevelItem", () =>
                Add("FT_LevelItem", null, typeof(UIToggle), typeof(UIDragScrollView), typeof(FT_LevelItem))));
            UIButton start = Button("Start", sc.transform, fte, nameof(FightTestEditor.StartGP));
            EventDelegate.Add(start.onClick, SL_StartButton.CountRun);
            Link(fte, nameof(FightTestEditor.bf_continueButton), start.gameObject);
            BuildFightCanvas(null);

            var training = Add("Play", menu, typeof(MenuPlayController), typeof(UITrainingController)).GetComponent<UITrainingController>();
            Link(training, nameof(UITrainingController.levelsGrid), Grid("Levels", "Grid", training.transform));
            Link(training, nameof(UITrainingController.levelPrefab), Prefabs.LevelRow(false));

            UIToggle tuningTab = Toggle("TuningTab", menu, 0, true);
            Shows(tuningTab, ftt.gameObject);
            EventDelegate.Add(tuningTab.onChange, ftt.CheckSelected);
        }

        /// <summary>
        /// The services the options' upload and download go through (the player's account over the
        /// Parse stand-in), registered by SceneInitilizer as in the menu (whose window manager has no
        /// window here), and the animation events
        /// editor, a section of the menu: it wakes with the scene and its tab closes it at start.
        /// </summary>
        static void BuildDeveloperServices(Transform menu, Transform managers, MenuControllerEditor mce)
        {
            Add("UserSessionManager", managers, typeof(UserSessionManager));
            Add("ParseManager", managers, typeof(ParseManager));
            Add("SceneInitilizer", managers, typeof(SceneInitilizer));
            Add("Windows", menu.parent, typeof(IWUIManager));

            // The shop keeps the profile's goods in view for the map (MapLevelsPanel.FillLevelsGrid,
            // as the map's CheckLocks runs after a download): as in the menu, it wakes with the
            // scene and the menu's shop toggle closes it at start.
            BuildShop(menu, mce.shopToggle);

            UIToggle tab = Toggle("AnimationEventsTab", menu, DeveloperSectionsGroup, false);
            Shows(tab, Add("AnimationEvents", menu, typeof(AnimationEventsEditor)));
        }

        /// <summary>
        /// The correction popup (TunCorElement): the rule toggles two levels below it (in Rules, named
        /// as TuningCorrection.SetCorrParam tells them apart), the reverse, abs and offset toggles and
        /// the sliders with their value labels directly below it.
        /// </summary>
        static Transform TunCorPrefab()
        {
            return Prefabs.Scene("TunCor", () =>
            {
                GameObject go = Add("TunCor", null, typeof(TunCorElement));
                var el = go.GetComponent<TunCorElement>();
                Link(el, nameof(TunCorElement.showTog), null);
                Transform rules = Add("Rules", go.transform).transform;
                var ruleToggles = new (UIToggle Toggle, string Name)[]
                {
                    (el.profileLifeCorrection, "Rule1"), (el.analyzeCorrection, "Rule2"), (el.profileAttackFreqCorrection, "Rule3"),
                    (el.profileBlockTimeCorrection, "Rule4"), (el.profileSameAttackCorrection, "Rule5"),
                    (el.profileSameTypeSuccessfullAttackCorrection, "Rule6"), (el.enemyLifeLimitCorrection, "Rule7"),
                    (el.bfRatingCorrection, "BF1_Rule"), (el.bfHistoryCorrection, "BF2_Rule"),
                };
                foreach (var (toggle, name) in ruleToggles)
                {
                    toggle.name = name;
                    toggle.transform.SetParent(rules, false);
                }
                el.reverseCorrection.name = "RulesCorrectReverse";
                NameSliders(el);
                return go;
            });
        }
    }
}
