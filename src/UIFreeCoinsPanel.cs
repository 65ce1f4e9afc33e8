/*
 * Runs the free-coins panel. A repeating timer gates a silver reward, and a one-time gold reward
 * is offered for logging in through Facebook. Show derives the remaining wait from the profile's
 * last pickup date, Update counts it down each frame and switches the label between a countdown
 * and the get-coins text, and OnGetCoinsButtonClick pays out only once the wait reaches zero.
 * Rewards are written to the profile and saved locally, and for registered profiles they are also
 * pushed to the cloud save. The Facebook flow chains login, name lookup and id lookup, then either
 * restores cloud progress or grants the reward, closing the loading window in the callbacks that
 * end the chain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIFreeCoinsPanel : UIPanelBase
{
	[SerializeField]
	private float m_freeMoneyPeriod = 3600; // seconds
	
	[SerializeField]
	private Text m_freeMoneyLabel;
    [SerializeField]
    private GameObject m_facebookRewardAlreadyTakenDummy;
    [SerializeField]
    private GameObject m_takeFacebookRewardDummy;

    /// <summary>
    /// Seconds until the next free pickup, kept between 0 and m_freeMoneyPeriod; zero means the
    /// button pays out. It is set in Show and after a pickup, then decremented in Update.
    /// </summary>
    private float m_timeLeftToFreeMoney;

	public override void Show()
	{
		base.Show();
		// Wait = last pickup + period − now. For example, with a period of 3600 and a pickup 1000
		// s ago this gives 2600; a pickup 5000 s ago gives −1400, which the clamp below turns into
		// 0.
		float timeToNextFreeMoney = (float)(GlobalDataKeeper.runtime.selectedProfile.LastFreeCoinsPickupDate.AddSeconds (m_freeMoneyPeriod) - DateTime.UtcNow).TotalSeconds;
		// The clamp also caps a pickup date in the future, such as after a clock change, at one
		// full period.
		m_timeLeftToFreeMoney = Mathf.Clamp (timeToNextFreeMoney, 0, m_freeMoneyPeriod);

        bool isFacebookRewardAlreadyTaken = false;
        // The reward counts as taken only when the key exists and holds true; a missing key falls
        // to the else branch and offers the reward.
        if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue<bool>("localPlayer_FacebookRewardTaken", out isFacebookRewardAlreadyTaken) && isFacebookRewardAlreadyTaken)
        {
            m_facebookRewardAlreadyTakenDummy.SetActive(true);
            m_takeFacebookRewardDummy.SetActive(false);
        }
        else
        {
            m_facebookRewardAlreadyTakenDummy.SetActive(false);
            m_takeFacebookRewardDummy.SetActive(true);
        }
	}

	/// <summary>
	/// Unity calls this only while the panel object is active, so time spent hidden is not
	/// subtracted here; Show recomputes the wait from the saved date instead.
	/// </summary>
	private void Update()
	{
		
		// Subtracts the frame time until the value crosses zero, then pins it at 0 so it does not
		// keep going negative.
		m_timeLeftToFreeMoney = m_timeLeftToFreeMoney > 0 ? m_timeLeftToFreeMoney - Time.deltaTime : 0;
		
		// A remainder under one millisecond counts as ready when choosing the label text.
		if (m_timeLeftToFreeMoney <= 0.001f) 
			m_freeMoneyLabel.text = "ButtonGetCoins".Localize();
		else
			m_freeMoneyLabel.text = StringUtils.GetTimeIntervalRepresentation(m_timeLeftToFreeMoney);
	}

	/// <summary>
	/// Returns early while any wait remains, so repeated clicks during the cooldown grant nothing.
	/// </summary>
	public void OnGetCoinsButtonClick()
	{
        if (m_timeLeftToFreeMoney > 0)
            return;

        // The pickup time is stamped before the save, so the stored profile carries both the new
        // date and the added silver.
        GlobalDataKeeper.runtime.selectedProfile.LastFreeCoinsPickupDate = DateTime.UtcNow;
        int coinsCount = GetCoinsCountForFreeButtonClick();
		GlobalDataKeeper.runtime.selectedProfile.silverCount += coinsCount;
		GlobalDataKeeper.runtime.SaveSelectedInventory ();

        // A cloud save is attempted only for registered profiles; a failure is only logged, and
        // the local save already made stays in place.
        if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
        {
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(callback: null, errorCallback: (error) => {
            Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
            });
        }

        // Restarts the countdown locally so the label switches back to the timer without reopening
        // the panel.
        m_timeLeftToFreeMoney = m_freeMoneyPeriod;
		UIProfileStatsController.runtime.UpdateStats();
        AudioControllerWrapper.runtime.PlaySound("UIFreeGetCoinsButtonClick");

        // The modal shown under RewardForFreeMessage is cast to FreeMoneyReceivedMessage and told
        // which currency and amount to display.
        var freeMessage = (FreeMoneyReceivedMessage)UIModalMessage.Show("RewardForFreeMessage");
        freeMessage.Init(PriceType.Silver, coinsCount);

        IWService<AnalyticsService, IAnalyticsManager>.Instance.Manager.LogEvent("FreeCoinsCollected");
    }

    /// <summary>
    /// The rewarded-video buttons pass the currency to AdsManager; this panel changes no balance
    /// itself for these buttons.
    /// </summary>
    public void OnShowSilverRewardedVideoButtonClick()
    {
        var adsManager = SingletonGameObject<AdsManager>.Instance;
        adsManager.TryShowRewardedVideoForMoneyReward(PriceType.Silver);
        AudioControllerWrapper.runtime.PlaySound("UIFreeGetCoinsButtonClick");
    }

    public void OnShowGoldRewardedVideoButtonClick()
    {
        var adsManager = SingletonGameObject<AdsManager>.Instance;
        adsManager.TryShowRewardedVideoForMoneyReward(PriceType.Gold);
        AudioControllerWrapper.runtime.PlaySound("UIFreeGetCoinsButtonClick");
    }

    /// <summary>
    /// Does nothing once the reward is marked taken. If the player has not logged in to Facebook,
    /// it runs the login chain; if they have, it grants the reward directly.
    /// </summary>
    public void OnRegisterInFacebookButtonClick()
    {
        bool wasFacebookRewardTaken;
        if (!(SingletonGameObject<PersistentDataManager>.Instance.TryGetValue<bool>("localPlayer_FacebookRewardTaken", out wasFacebookRewardTaken) && wasFacebookRewardTaken))
        {
            bool didPlayerLogIn;
            // Not logged in means the key is missing or holds false.
            if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue<bool>("localPlayer_LoginedToFacebook", out didPlayerLogIn) || !didPlayerLogIn)
            {
                // The loading window stays up across the whole asynchronous chain below, and each
                // failure, cancel or final callback closes it.
                IWUIManager.Instance.ShowWindow("LoadingWindow");
                SingletonGameObject<FacebookManager>.Instance.LogIn(onSuccess: () => {
                    SingletonGameObject<FacebookManager>.Instance.GetUserName(onSuccess: (playerName) =>
                    {
                        SingletonGameObject<FacebookManager>.Instance.GetUserId(onSuccess: (playerId) =>
                        {
                            // The login state and Facebook id are stored, and the panel switches
                            // to its taken state, before the cloud restore is attempted.
                            SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_LoginedToFacebook", true);
                            SingletonGameObject<PersistentDataManager>.Instance.SetValue<string>("localPlayer_FacebookID", playerId);
                            m_facebookRewardAlreadyTakenDummy.SetActive(true);
                            m_takeFacebookRewardDummy.SetActive(false);

                            // Success means cloud progress exists for this Facebook id: the
                            // profile is reloaded from it, the character is reloaded and premium
                            // status is refreshed, and no gold is granted on this path.
                            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.RestoreUserProgressByFacebookId(callback: () => {
                                GlobalDataKeeper.runtime.LoadProfileData();
                                GlobalDataKeeper.runtime.ReloadProfileCharacter(callback: () => {
                                    SingletonGameObject<PremiumAccountController>.Instance.RefreshPremiumAccountStatus(callback: (isPremium) =>
                                    {
                                        if (UIProfileStatsController.runtime != null)
                                        {
                                            UIProfileStatsController.runtime.UpdateStats();
                                        }
                                        IWUIManager.Instance.CloseWindow("LoadingWindow");
                                    }, errorCallback: (error) =>
                                    {
                                        IWUIManager.Instance.CloseWindow("LoadingWindow");
                                    });
                                });
                            }, errorCallback: (error) => {
                                // A restore failure is handled as a first-time link. Premium
                                // status is read before anything changes so that it can be
                                // reinstated below.
                                bool isPreviouslyPremium = SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount;

                                // The Facebook name gets a generated suffix before it becomes the
                                // profile's player name.
                                string username = GlobalDataKeeper.GetUsernameWithGeneratedSuffix(playerName);

                                GlobalDataKeeper.runtime.selectedProfile.playerName = username;
                                // Five gold is the Facebook reward, the same amount as in the
                                // already-logged-in branch.
                                GlobalDataKeeper.runtime.selectedProfile.goldCount += 5;
                                UIModalMessage.Show("FacebookRegistrationReward");

                                // If the account was premium before, its status is refreshed, and
                                // when the refresh reports it is no longer premium, a premium
                                // purchase is issued to restore it, with stats updated afterwards.
                                if (isPreviouslyPremium)
                                {
                                    SingletonGameObject<PremiumAccountController>.Instance.RefreshPremiumAccountStatus(callback: (isPremium) =>
                                    {
                                        if (!isPremium)
                                        {
                                            SingletonGameObject<PremiumAccountController>.Instance.PurchasePremiumAccount(
                                                "Restoring premium after facebook login",
                                                onPurchased: () =>
                                                {
                                                    if (UIProfileStatsController.runtime != null)
                                                    {
                                                        UIProfileStatsController.runtime.UpdateStats();
                                                    }
                                                }
                                            );
                                        }
                                    });
                                }

                                UIProfileStatsController.runtime.UpdateStats();

                                // The players table is written between OpenDB and CloseDB, so
                                // SavePlayers must stay inside that pair.
                                SQLSaver.OpenDB(SQLSaver.DBPath_player);
                                GlobalDataKeeper.runtime.SavePlayers();
                                SQLSaver.CloseDB();
                                GlobalDataKeeper.runtime.SaveSelectedInventory();

                                if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
                                {
                                    IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(callback: null, errorCallback: (saveProgressError) => {
                                        Debug.LogError("Failed to save user progress in cloud. Reason: " + saveProgressError);
                                    });
                                }

                                IWUIManager.Instance.CloseWindow("LoadingWindow");
                            });
                        }, errorCallback: (getFacebookIdError) =>
                        {
                            // A failed id lookup, like the name and login failures below, logs the
                            // error, shows the same login-failed modal and closes the loading
                            // window.
                            Debug.LogError("Facebook debug: OnGetAvatarFailed, error = " + getFacebookIdError);
                            UIModalMessage.Show("FacebookLoginFailed");

                            IWUIManager.Instance.CloseWindow("LoadingWindow");
                        });
                    }, 
                    errorCallback: (getUsernameError) => {
                        Debug.LogError("Facebook debug: OnGetNameFailed");
                        UIModalMessage.Show("FacebookLoginFailed");

                        IWUIManager.Instance.CloseWindow("LoadingWindow");
                    });
                }, 
                errorCallback: (error) => {
                    Debug.LogError("Facebook debug: OnLoginFailed");
                    UIModalMessage.Show("FacebookLoginFailed");

                    IWUIManager.Instance.CloseWindow("LoadingWindow");
                },
                loginCanceledCallback: () => {
                    // A cancelled login only closes the loading window and shows no message.
                    IWUIManager.Instance.CloseWindow("LoadingWindow");
                });
            }
            else
            {
                // Already logged in: the five gold is granted at once, and the taken flag is
                // persisted so the reward is not offered again on later Shows.
                GlobalDataKeeper.runtime.selectedProfile.goldCount += 5;
                UIModalMessage.Show("FacebookRegistrationReward");
                UIProfileStatsController.runtime.UpdateStats();
                m_facebookRewardAlreadyTakenDummy.SetActive(true);
                m_takeFacebookRewardDummy.SetActive(false);

                SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_FacebookRewardTaken", true);
                SQLSaver.OpenDB(SQLSaver.DBPath_player);
                GlobalDataKeeper.runtime.SavePlayers();
                SQLSaver.CloseDB();
                GlobalDataKeeper.runtime.SaveSelectedInventory();

                if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
                {
                    IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(callback: null, errorCallback: (error) => {
                        Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
                    });

                }
            }
        }
    }

    /// <summary>
    /// The silver amount grows with the selected profile's challenge win count. Integer
    /// Random.Range excludes its upper bound, so 5 wins gives 200..349, 6 gives 400..599, 8 gives
    /// 700..849, and 14 or more gives 2250..2749.
    /// </summary>
    private int GetCoinsCountForFreeButtonClick()
    {
        int playerProgress = GlobalDataKeeper.runtime.GetSelectedProfileChallengeWinsCount();
        int coinsCount = 0;
        if (playerProgress < 6)
            coinsCount = UnityEngine.Random.Range(200, 350);
        else if (playerProgress < 7)
            coinsCount = UnityEngine.Random.Range(400, 600);
        else if (playerProgress < 9)
            coinsCount = UnityEngine.Random.Range(700, 850);
        else if (playerProgress < 12)
            coinsCount = UnityEngine.Random.Range(900, 1100);
        else if (playerProgress < 13)
            coinsCount = UnityEngine.Random.Range(1400, 1650);
        else if (playerProgress < 14)
            coinsCount = UnityEngine.Random.Range(1900, 2100);
        else
            coinsCount = UnityEngine.Random.Range(2250, 2750);


        return coinsCount;
    }
}
