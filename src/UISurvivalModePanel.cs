/*
 * Decides whether a survival fight can start and launches one. Starting needs at least 7 challenge
 * wins. After that, RefreshAvailabilityState marks premium accounts as available without reading a
 * date, while other accounts wait 180 seconds after the last survival fight, a date kept in
 * persistent storage. Refresh runs on Show, after a premium purchase and after an ad reset, and
 * Update keeps the timer indicators and countdown label current each frame. The start button
 * builds a level from a random survival location and the first enemy, and the three
 * purchase-dialog events are subscribed together and all removed by whichever handler runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UISurvivalModePanel : UIPanelBase
{
    [SerializeField]
    private GameObject m_survivalFightAvailableDummy;
    [SerializeField]
    private GameObject m_survivalFightNotAvailableByTimerDummy;
    [SerializeField]
    private GameObject m_survivalFightNotAvailableByChallengeProgressDummy;
    [SerializeField]
    private GameObject m_descriptionDummy;
    [SerializeField]
    private GameObject m_premiumAccountNotBoughtDummy;
    [SerializeField]
    private GameObject m_premiumAccountBoughtDummy;
    [SerializeField]
    private Text m_timerLabel;

    /// <summary>
    /// The finish time of the last survival fight; MinValue means no wait. It is loaded only for
    /// non-premium accounts in RefreshAvailabilityState and read every frame by Update.
    /// </summary>
    private DateTime m_lastSurvivalFightFinishDate = DateTime.MinValue;
    /// <summary>
    /// Set when the win count is below 7; while it is set, Update leaves all indicators as Refresh
    /// left them.
    /// </summary>
    private bool m_isLockedByChallengeProgress;

    public override void Show()
    {
        base.Show();

        RefreshAvailabilityState();
        // Blur is turned on while the panel is shown and turned off again in Hide.
        CameraEffects.Instance.BlurEnabled = true;
    }

    public override void Hide()
    {
        CameraEffects.Instance.BlurEnabled = false;
        base.Hide();
    }

    private void Update()
    {
        if (m_isLockedByChallengeProgress)
        {
            return;
        }

        // Available once 180 seconds have passed since the last finish. For example, a finish 100
        // s ago leaves 80 s on the label, and MinValue plus 180 s is in the past, so it reads as
        // available.
        bool isStartButtonActive = m_lastSurvivalFightFinishDate.AddSeconds(180) < DateTime.UtcNow;
        m_survivalFightAvailableDummy.SetActive(isStartButtonActive);
        m_survivalFightNotAvailableByTimerDummy.SetActive(!isStartButtonActive);

        if (!isStartButtonActive)
        {
            m_timerLabel.text = string.Format("ButtonStartIn".Localize(), StringUtils.GetTimeIntervalRepresentation(m_lastSurvivalFightFinishDate.AddSeconds(180) - DateTime.UtcNow));
        }
    }

    /// <summary>
    /// Sets interactable and tints every Graphic under the button, the button's own included, with
    /// the color matching that state.
    /// </summary>
    private void SetButtonInteractable(Button button, bool isActive, Color activeColor, Color inactiveColor)
    {
        button.interactable = isActive;
        Graphic[] childComponenets = button.GetComponentsInChildren<Graphic>();
        foreach (var component in childComponenets)
        {
            component.color = button.interactable ? activeColor : inactiveColor;;
        }
    }

    private void RefreshAvailabilityState()
    {
        // Fewer than 7 challenge wins hides every indicator except the progress-lock one, and the
        // description too.
        m_isLockedByChallengeProgress = GlobalDataKeeper.runtime.GetSelectedProfileChallengeWinsCount() < 7;
        if (m_isLockedByChallengeProgress)
        {
            m_survivalFightAvailableDummy.SetActive(false);
            m_survivalFightNotAvailableByTimerDummy.SetActive(false);
            m_survivalFightNotAvailableByChallengeProgressDummy.SetActive(true);
            m_premiumAccountNotBoughtDummy.SetActive(false);
            m_premiumAccountBoughtDummy.SetActive(false);

            m_descriptionDummy.SetActive(false);
            return;
        }

        m_survivalFightNotAvailableByChallengeProgressDummy.SetActive(false);

        m_descriptionDummy.SetActive(true);

        bool isPremiumAccount = SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount;
        m_premiumAccountNotBoughtDummy.SetActive(!isPremiumAccount);
        m_premiumAccountBoughtDummy.SetActive(isPremiumAccount);
        if (isPremiumAccount)
        {
            m_survivalFightAvailableDummy.SetActive(true);
            m_survivalFightNotAvailableByTimerDummy.SetActive(false);
        }
        else
        {
            // A missing key falls back to MinValue, so a player who has never fought can start at
            // once.
            m_lastSurvivalFightFinishDate = SingletonGameObject<PersistentDataManager>.Instance.TryGetValue<DateTime>("survivalMode_LastSurvivalFightDate", out m_lastSurvivalFightFinishDate) ? m_lastSurvivalFightFinishDate : DateTime.MinValue;

            bool isStartButtonActive = m_lastSurvivalFightFinishDate.AddSeconds(180) < DateTime.UtcNow;
            m_survivalFightAvailableDummy.SetActive(isStartButtonActive);
            m_survivalFightNotAvailableByTimerDummy.SetActive(!isStartButtonActive);

            if (!isStartButtonActive)
            {
                m_timerLabel.text = string.Format("ButtonStartIn".Localize(), StringUtils.GetTimeIntervalRepresentation(m_lastSurvivalFightFinishDate.AddSeconds(180) - DateTime.UtcNow));
            }
        }
    }

    public void OnStartSurvivalModeButtonClick()
    {
        SurvivalModeSettings survivalModeSettings = GlobalDataKeeper.runtime.SurvivalModeSettings;

        // Generate the level
        var levelsList = survivalModeSettings.Locations;
        // Integer Random.Range excludes its upper bound, so any index from 0 to Count−1 can be
        // picked.
        string levelToPlayName = levelsList[UnityEngine.Random.Range(0, levelsList.Count)];
        // The template is the first Level whose sceneName matches after trimming both sides;
        // enemyName is then set on the new Level built from it, not on the template.
        var generatedLevelTemplate = GlobalDataKeeper.runtime.levelsDict.Values.ToList().Find(l => (l is Level && ((Level)l).sceneName.Trim().Equals(levelToPlayName.Trim())));
        var generatedLevel = new Level((Level)generatedLevelTemplate);
        // Uses the first starting enemy, or the first looping enemy when the starting list is
        // empty.
        string enemyName = survivalModeSettings.StartingEnemies.Count != 0 ? survivalModeSettings.StartingEnemies[0] : survivalModeSettings.LoopingEnemies[0];
        generatedLevel.enemyName = enemyName.Trim();

        GameplayController.runtime.IsSurvivalMode = true;

        // Survival progress is reset before the level is chosen.
        GameplayController.runtime.SurvivalModeEnemyIndex = 0;
        GameplayController.runtime.SurvivalModeHasBeenContinued = false;

        MapLevelsPanel.runtime.ChooseLevel(generatedLevel);
        // The scene is set only when the loading panel is about to hide, after ChooseLevel has
        // started the load.
        GlobalDataKeeper.runtime.loadingPanelBeforeHiding += () =>
        {
            SL_StartButton.SetScene(generatedLevel);
        };
    }

    public void OnBuyPremiumButtonClick()
    {
        // All three outcome events are subscribed, and each handler removes all three, so the
        // panel stops listening after the first outcome.
        var confirmationMessage = (UIConfirmBuyPremiumAccountMessage)UIModalMessage.Show("ConfirmBuyPremiumAccountMessage");
        confirmationMessage.EventPremiumAccountPurchasedSuccessfully += OnPremiumAccountPurchasedSuccessfully;
        confirmationMessage.EventPremiumAccountPurchaseFailed += OnPremiumAccountPurchaseFailed;
        confirmationMessage.EventPremiumAccountPurchaseCancelled += OnPremiumAccountPurchaseCancelled;
    }

    /// <summary>
    /// After a purchase, availability is recomputed so premium can skip the timer, then the
    /// inventory is saved and, for registered profiles, pushed to the cloud.
    /// </summary>
    private void OnPremiumAccountPurchasedSuccessfully(UIConfirmBuyPremiumAccountMessage confirmationMessage)
    {
        confirmationMessage.EventPremiumAccountPurchasedSuccessfully -= OnPremiumAccountPurchasedSuccessfully;
        confirmationMessage.EventPremiumAccountPurchaseFailed -= OnPremiumAccountPurchaseFailed;
        confirmationMessage.EventPremiumAccountPurchaseCancelled -= OnPremiumAccountPurchaseCancelled;

        RefreshAvailabilityState();
        GlobalDataKeeper.runtime.SaveSelectedInventory();

        if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
        {
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(callback: null, errorCallback: (error) => {
                Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
            });
        }
    }

    private void OnPremiumAccountPurchaseFailed(UIConfirmBuyPremiumAccountMessage confirmationMessage)
    {
        confirmationMessage.EventPremiumAccountPurchasedSuccessfully -= OnPremiumAccountPurchasedSuccessfully;
        confirmationMessage.EventPremiumAccountPurchaseFailed -= OnPremiumAccountPurchaseFailed;
        confirmationMessage.EventPremiumAccountPurchaseCancelled -= OnPremiumAccountPurchaseCancelled;
    }

    private void OnPremiumAccountPurchaseCancelled(UIConfirmBuyPremiumAccountMessage confirmationMessage)
    {
        confirmationMessage.EventPremiumAccountPurchasedSuccessfully -= OnPremiumAccountPurchasedSuccessfully;
        confirmationMessage.EventPremiumAccountPurchaseFailed -= OnPremiumAccountPurchaseFailed;
        confirmationMessage.EventPremiumAccountPurchaseCancelled -= OnPremiumAccountPurchaseCancelled;
    }

    public void OnResetTimerForAdButtonClick()
    {
        // A completed video stores MinValue as the finish date, which makes the 180-second check
        // pass, then refreshes the indicators from it.
        SingletonGameObject<AdsManager>.Instance.ShowRewardedVideo(onCompleted: () => {
            SingletonGameObject<PersistentDataManager>.Instance.SetValue<DateTime>("survivalMode_LastSurvivalFightDate", DateTime.MinValue);
            RefreshAvailabilityState();
        });
    }
}
