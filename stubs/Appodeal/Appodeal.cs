// Stand-in for the Appodeal ads SDK's Appodeal facade and IRewardedVideoAdListener (the SDK is not on these machines): a rewarded video plays at once and reports finished.
namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public static class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        static IRewardedVideoAdListener s_rewardedVideoListener;
        static int s_initializedAdTypes;

        public static void initialize(string appKey, int adTypes)
        {
            s_initializedAdTypes |= adTypes;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            s_rewardedVideoListener = listener;
        }

        /// <summary>Plays the ad at once to its end; false when that ad type was never initialized.</summary>
        public static bool show(int adTypes)
        {
            if ((adTypes & s_initializedAdTypes) == 0)
                return false;

            if ((adTypes & REWARDED_VIDEO) != 0 && s_rewardedVideoListener != null)
            {
                s_rewardedVideoListener.onRewardedVideoFinished(1, "reward");
                s_rewardedVideoListener.onRewardedVideoClosed();
            }
            return true;
        }
    }
}
