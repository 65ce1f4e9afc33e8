/*
 * Modal shown in survival mode when the next fight is on cooldown. It shows whether a premium
 * account is owned, and a countdown until 180 seconds have passed since the stored last-fight
 * time. Show sets up both pairs of dummies, and Update keeps refreshing the countdown while a lost
 * survival fight is finished. The player can buy premium through a confirmation dialog, watch a
 * rewarded video to clear the stored time, retry the session, or close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NextSurvivalFightIsNotAvailableMessage : UIModalMessage
{
    [SerializeField]
    private GameObject m_nextFightAvailableDummy;
    [SerializeField]
    private GameObject m_nextFightNotAvailableDummy;
    [SerializeField]
    private Text m_timerLabel;
    [SerializeField]
    private GameObject m_premiumAccountNotBoughtDummy;
    [SerializeField]
    private GameObject m_premiumAccountBoughtDummy;

    /// <summary>
    /// Casts the object returned by the inherited static Show for this name, then calls the
    /// instance Show so the premium and timer dummies match the current state before the caller
    /// gets it.
    /// </summary>
    public static NextSurvivalFightIsNotAvailableMessage ShowMessage()
    {
        NextSurvivalFightIsNotAvailableMessage _msg = (NextSurvivalFightIsNotAvailableMessage)NextSurvivalFightIsNotAvailableMessage.Show("NextSurvivalFightIsNotAvailableMessage");
        _msg.Show();
        return _msg;
    }

    public override void Show()
    {
        base.Show();

        // Exactly one of the two premium dummies is active, chosen by the controller's current
        // premium flag.
        m_premiumAccountNotBoughtDummy.SetActive(!SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount);
        m_premiumAccountBoughtDummy.SetActive(SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount);

        DateTime lastSurvivalFightDateTime;
        if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("survivalMode_LastSurvivalFightDate", out lastSurvivalFightDateTime))
            lastSurvivalFightDateTime = DateTime.MinValue;

        UpdateNextFightTimer();
    }

    /// <summary>
    /// Refreshes the countdown every frame only during a finished survival fight that was not won;
    /// otherwise the label keeps its last text.
    /// </summary>
    private void Update()
    {
        if (!GameplayController.runtime.IsSurvivalMode || !GameplayController.runtime.isFightFinished || GameplayController.runtime.isWin)
            return;

        UpdateNextFightTimer();
    }

    /// <summary>
    /// A missing stored date falls back to DateTime.MinValue, so the fight counts as available at
    /// once; premium owners are never on cooldown.
    /// </summary>
    private void UpdateNextFightTimer()
    {
        DateTime lastSurvivalFightDateTime;
        if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("survivalMode_LastSurvivalFightDate", out lastSurvivalFightDateTime))
            lastSurvivalFightDateTime = DateTime.MinValue;

        bool _isTimerElapsed = lastSurvivalFightDateTime.AddSeconds(180) < DateTime.UtcNow || SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount;
        m_nextFightAvailableDummy.SetActive(_isTimerElapsed);
        m_nextFightNotAvailableDummy.SetActive(!_isTimerElapsed);

        // Example: if the stored time is 100 seconds before now, 80 seconds remain, and that
        // interval is inserted into the localized format string.
        if (!_isTimerElapsed)
            m_timerLabel.text = string.Format("MessageNextSurvivalFightIsNotAvailable".Localize(), StringUtils.GetTimeIntervalRepresentation(lastSurvivalFightDateTime.AddSeconds(180) - DateTime.UtcNow));
    }

    /// <summary>
    /// Opens the confirmation dialog and subscribes to all three outcomes; each handler removes all
    /// three subscriptions, so whichever outcome fires first ends this message's link to that
    /// dialog.
    /// </summary>
    public void OnBuyPremiumButtonClick()
    {
        UIConfirmBuyPremiumAccountMessage _confimationMessage = (UIConfirmBuyPremiumAccountMessage)UIConfirmBuyPremiumAccountMessage.Show("ConfirmBuyPremiumAccountMessage");
        _confimationMessage.EventPremiumAccountPurchasedSuccessfully += OnPremiumAccountPurchasedSuccessfully;
        _confimationMessage.EventPremiumAccountPurchaseFailed += OnPremiumAccountPurchaseFailed;
        _confimationMessage.EventPremiumAccountPurchaseCancelled += OnPremiumAccountPurchaseCancelled;
    }

    private void OnPremiumAccountPurchasedSuccessfully(UIConfirmBuyPremiumAccountMessage confirmationMessage)
    {
        confirmationMessage.EventPremiumAccountPurchasedSuccessfully -= OnPremiumAccountPurchasedSuccessfully;
        confirmationMessage.EventPremiumAccountPurchaseFailed -= OnPremiumAccountPurchaseFailed;
        confirmationMessage.EventPremiumAccountPurchaseCancelled -= OnPremiumAccountPurchaseCancelled;

        // Re-reads the premium flag after the purchase so the dummies switch; the countdown is not
        // recomputed here.
        m_premiumAccountNotBoughtDummy.SetActive(!SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount);
        m_premiumAccountBoughtDummy.SetActive(SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount);

        GlobalDataKeeper.runtime.SaveSelectedInventory();
        // The cloud save runs only for registered profiles, and its failure is only logged.
        if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(null, error =>
            {
                Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
            });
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

    /// <summary>
    /// Clearing the stored date to MinValue in the reward callback makes the following timer check
    /// treat the cooldown as elapsed.
    /// </summary>
    public void OnResetTimerForAdButtonClick()
    {
        SingletonGameObject<AdsManager>.Instance.ShowRewardedVideo(() =>
        {
            SingletonGameObject<PersistentDataManager>.Instance.SetValue<DateTime>("survivalMode_LastSurvivalFightDate", DateTime.MinValue);
            UpdateNextFightTimer();
        }, null, false);
    }

    public override void OnCloseButtonClick()
    {
            base.OnCloseButtonClick();
    }

    public void OnRetryButtonClick()
    {
        // The session is restarted before the modal closes.
        GameplayController.runtime.RestartSurvivalModeSession();
        base.OnCloseButtonClick();
    }
}
