using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

/// <summary>
/// Shows rewarded videos through Appodeal and tells the caller whether the player watched to the
/// end.
/// </summary>
public class AdsManager : SingletonGameObject<AdsManager>, IRewardedVideoAdListener
{
    [SerializeField]
    private string m_appodealAppKey;

    /// <summary>
    /// The money a rewarded video watched to the end gives, in silver or in gold.
    /// </summary>
    [SerializeField]
    private int m_silverRewardForVideo = 200;
    [SerializeField]
    private int m_goldRewardForVideo = 1;

    private Action m_onRewardedVideoCompleted;
    private Action m_onRewardedVideoFailed;
    private bool m_isRewardedVideoFinished;

    protected override void Init()
    {
        base.Init();
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.initialize(m_appodealAppKey, Appodeal.REWARDED_VIDEO);
    }

    /// <summary>
    /// onCompleted runs when the video was watched to the end, onFailed when it could not be shown
    /// or was closed early. With showNotAvailableMessage, a video that cannot be shown also opens
    /// the "RewardedVideoNotAvailableMessage" modal.
    /// </summary>
    public void ShowRewardedVideo(Action onCompleted, Action onFailed = null, bool showNotAvailableMessage = true)
    {
        // Only the latest request's callbacks are kept.
        m_onRewardedVideoCompleted = onCompleted;
        m_onRewardedVideoFailed = onFailed;
        m_isRewardedVideoFinished = false;

        if (!Appodeal.show(Appodeal.REWARDED_VIDEO))
        {
            ResetCallbacks();
            onFailed.SafeInvoke();
            if (showNotAvailableMessage)
            {
                UIModalMessage.Show("RewardedVideoNotAvailableMessage");
            }
        }
    }

    /// <summary>
    /// Shows a rewarded video; watched to the end, it gives the selected profile silver or gold
    /// (priceType), which is saved (also to the cloud for a registered player) and shown in the
    /// "RewardForFreeMessage" modal. A video that cannot be shown opens the "not available" modal.
    /// </summary>
    public void TryShowRewardedVideoForMoneyReward(PriceType priceType)
    {
        ShowRewardedVideo(() => GiveMoneyReward(priceType));
    }

    private void GiveMoneyReward(PriceType priceType)
    {
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        int count;
        if (priceType == PriceType.Gold)
        {
            count = m_goldRewardForVideo;
            profile.goldCount += count;
        }
        else
        {
            count = m_silverRewardForVideo;
            profile.silverCount += count;
        }
        GlobalDataKeeper.runtime.SaveSelectedInventory();

        if (profile.IsRegistered)
        {
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(null, error =>
                Debug.LogError("Failed to save user progress in cloud. Reason: " + error));
        }

        UIProfileStatsController.runtime.UpdateStats();
        FreeMoneyReceivedMessage message = (FreeMoneyReceivedMessage)UIModalMessage.Show("RewardForFreeMessage");
        message.Init(priceType, count);
    }

    private void ResetCallbacks()
    {
        m_onRewardedVideoCompleted = null;
        m_onRewardedVideoFailed = null;
    }

    #region IRewardedVideoAdListener

    public void onRewardedVideoFinished(int amount, string name)
    {
        m_isRewardedVideoFinished = true;
    }

    public void onRewardedVideoClosed()
    {
        Action callback = m_isRewardedVideoFinished ? m_onRewardedVideoCompleted : m_onRewardedVideoFailed;
        // Cleared before the callback, so a new video requested from it keeps its own callbacks.
        ResetCallbacks();
        callback.SafeInvoke();
    }

    #endregion
}
