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
