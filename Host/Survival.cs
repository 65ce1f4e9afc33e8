using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The survival mode: the main menu's button and the survival panel (uGUI) with its dummies,
    /// timer and start button; the message after a lost run with its cooldown and buttons; and in
    /// the fight scenes, what a run needs there.
    /// </summary>
    public static partial class Scenes
    {
        static void BuildSurvival(GameObject rootPanel, Transform canvas)
        {
            var panel = (UISurvivalModePanel)Panel("Survival", canvas, typeof(UISurvivalModePanel), UIPanelType.Undefined);
            Button("Survival", rootPanel.transform, panel, nameof(UIPanelBase.Show));

            GameObject available = Add("Available", panel.transform);
            UButton("StartButton", available.transform, panel.OnStartSurvivalModeButtonClick, "Start");
            Link(panel, "m_survivalFightAvailableDummy", available);
            Link(panel, "m_survivalFightNotAvailableByTimerDummy", CooldownAndPremium(panel, "NotAvailableByTimer", panel.OnResetTimerForAdButtonClick, panel.OnBuyPremiumButtonClick));
            Link(panel, "m_survivalFightNotAvailableByChallengeProgressDummy", UText("NotAvailableByChallengeProgress", panel.transform, "Win 7 challenge fights to open the survival mode."));
            Link(panel, "m_descriptionDummy", UText("Description", panel.transform, "Fight one enemy after another; each one beaten scores 100."));
            UButton("CloseButton", panel.transform, panel.Hide, "Close");

            EngineLoop.RegisterPrefab("Prefabs/UI/ModalMessages/NextSurvivalFightIsNotAvailableMessage", NextSurvivalFightMessage);
        }

        /// <summary>The message after a lost run: retry once the cooldown is over, else its timer and a video; premium; close.</summary>
        static GameObject NextSurvivalFightMessage()
        {
            GameObject go = Add("NextSurvivalFightIsNotAvailableMessage", null, typeof(NextSurvivalFightIsNotAvailableMessage));
            var message = go.GetComponent<NextSurvivalFightIsNotAvailableMessage>();
            GameObject available = Add("NextFightAvailable", go.transform);
            UButton("RetryButton", available.transform, message.OnRetryButtonClick, "Fight again");
            Link(message, "m_nextFightAvailableDummy", available);
            Link(message, "m_nextFightNotAvailableDummy", CooldownAndPremium(message, "NextFightNotAvailable", message.OnResetTimerForAdButtonClick, message.OnBuyPremiumButtonClick));
            UButton("CloseButton", go.transform, message.OnCloseButtonClick, "OK");
            return go;
        }

        /// <summary>
        /// A fight scene's part: the knight's clips (AnimWrapper) that the enemies a run loads there
        /// are made with, and the run's score and high score on the in-fight panel.
        /// </summary>
        static void BuildSurvivalInFightScene(Transform inFight)
        {
            Add("AnimWrapper", null, typeof(AnimWrapper), typeof(Animation));
            var score = Add("SurvivalScore", inFight, typeof(UISurvivalModeScore)).GetComponent<UISurvivalModeScore>();
            Link(score, "m_scoreLabel", Label("Score", score.transform, ""));
            Link(score, "m_highScoreLabel", Label("HighScore", score.transform, ""));
            foreach (Transform label in score.transform) label.gameObject.SetActive(false);
        }

        /// <summary>
        /// What the panel and the message share: the dummy shown while the cooldown runs (returned),
        /// with its timer and the video that resets it, and the premium account's dummies.
        /// </summary>
        static GameObject CooldownAndPremium(MonoBehaviour owner, string name, UnityEngine.Events.UnityAction resetTimerForAd, UnityEngine.Events.UnityAction buyPremium)
        {
            GameObject waiting = Add(name, owner.transform);
            Link(owner, "m_timerLabel", Add("Timer", waiting.transform, typeof(Text)).GetComponent<Text>());
            UButton("ResetTimerForAdButton", waiting.transform, resetTimerForAd, "Watch a video to fight now");
            GameObject notBought = Add("PremiumAccountNotBought", owner.transform);
            UButton("BuyPremiumButton", notBought.transform, buyPremium, "Premium account: no waiting");
            Link(owner, "m_premiumAccountNotBoughtDummy", notBought);
            Link(owner, "m_premiumAccountBoughtDummy", UText("PremiumAccountBought", owner.transform, "Premium account"));
            return waiting;
        }
    }
}
