// Plain in-process stand-in for the welvabex SDK ads: every placement is ready and every ad opens
// and closes at once, with its reward unless the player closes it early; no native ads. No network.
using UnityEngine;

namespace welvabex
{
    public static class LyAds
    {
        // Whether the player watches an ad to its end and earns the reward; a test may have it closed early.
        public static bool watchedToEnd = true;

        public static bool isAdReady(string adId)
        {
            return true;
        }

        public static void openAd(string adId, OpenAdResultCallback onOpen = null, OnAdCloseCallback onClose = null)
        {
            Debug.Log("[welvabex] openAd " + adId);
            if (onOpen != null)
            {
                onOpen(true);
            }
            if (onClose != null)
            {
                onClose(watchedToEnd);
            }
        }

        public static int getAdPositionParamInt(string adId, string key, int defaultValue)
        {
            return defaultValue;
        }

        public static int getLoadedNativeAdDataCount(string adId)
        {
            return 0;
        }

        public static NativeAdData fetchNativeAdData(string adId)
        {
            return null;
        }

        public static void loadNativeAdData(string adId, int count = 1)
        {
            Debug.Log("[welvabex] loadNativeAdData " + adId + " x" + count + ": no native ads");
        }

        public static void closeAllBannerAd()
        {
            Debug.Log("[welvabex] closeAllBannerAd");
        }
    }
}
