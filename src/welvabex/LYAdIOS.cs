#if UNITY_IOS
using System.Runtime.InteropServices;
using UnityEngine;
#endif

namespace welvabex {
#if UNITY_IOS
    public class LYAdIOS {

        [DllImport ("__Internal")]
        internal static extern void _SetRewardVideoOrientation(int orientation);

        [DllImport ("__Internal")]
        internal static extern void _SetInterstitialVideoOrientation(int orientation);

        [DllImport ("__Internal")]
        internal static extern void _SetSplashCountdownInterval (int mSplashCountdownInterval);

        [DllImport("__Internal")]
        internal static extern bool _CheckSkipAD();

        [DllImport("__Internal")]
        internal static extern void _SplashUnitySetOrientationHorizontal(bool horizontal);

        [DllImport("__Internal")]
        internal static extern void _SplashSetStatusBarStyle(int style);

        [DllImport("__Internal")]
        internal static extern void _SplashSetStatusBarShow(bool show);

    }
#endif
}
