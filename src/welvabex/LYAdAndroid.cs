#if UNITY_ANDROID
using UnityEngine;
#endif

namespace welvabex {
#if UNITY_ANDROID
    internal class LYAdAndroid {
        internal static AndroidJavaClass androidBridge;

        internal LYAdAndroid () {
            if (androidBridge == null) {
                androidBridge = new AndroidJavaClass ("com.ly.adpoymer.unityplugin.LYUnityAdapter");
            }
        }

        internal void SetRewardVideoOrientation(int orientation)
        {
            androidBridge.CallStatic ("SetRewardVideoOrientation", orientation);
        }

        internal void SetInterstitialVideoOrientation(int orientation)
        {
            androidBridge.CallStatic ("SetInterstitialVideoOrientation", orientation);
        }

        internal void setRewardVideoCallback (OnAdCloseCallback callback) {
            AndroidNativeController.getSingleton ().onAdVideoCloseCallbacks += callback;
        }

        internal void setInterstialVideoCallback (OnAdCloseCallback callback) {
            AndroidNativeController.getSingleton ().onAdInterstialVideoCloseCallbacks += callback;
        }

        internal void SetSplashCountdownInterval (int mSplashCountdownInterval) {

            androidBridge.CallStatic ("SetSplashCountdownInterval", mSplashCountdownInterval);
        }

        internal void JumpWallState (bool show, int source, bool isFinish, OnJumpReturnCallback jumpReturnCallback) {
            AndroidNativeController.jumpReturnCallbackHandle = jumpReturnCallback;
            androidBridge.CallStatic ("JumpWallState", show, source, isFinish);
        }
    }
#endif
}
