#if UNITY_ANDROID
using UnityEngine;
#endif

namespace welvabex {
#if UNITY_ANDROID
    internal class LYCommonAndroid {
        internal static AndroidJavaClass androidBridge;

        internal LYCommonAndroid () {
            if (androidBridge == null) {
                androidBridge = new AndroidJavaClass ("com.ly.adpoymer.unityplugin.LYUnityCommonAdapter");
            }
        }

        internal void SetAutoAwakenCallback(OnAwakenListener callback) {
            androidBridge.CallStatic ("SetAutoAwakenCallback");
            AndroidNativeController.getSingleton ().onAwakenListeners += callback;
        }
    }
#endif
}
