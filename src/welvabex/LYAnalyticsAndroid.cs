using System.Collections.Generic;
#if UNITY_ANDROID
using UnityEngine;
#endif

namespace welvabex {
#if UNITY_ANDROID
    internal class LYAnalyticsAndroid {
        internal static AndroidJavaClass androidBridge;

        internal LYAnalyticsAndroid () {
            if (androidBridge == null) {
                androidBridge = new AndroidJavaClass ("com.ly.adpoymer.unityplugin.LYUnityAnalyticsAdapter");
            }
        }

        internal void OnEvent (string eventName) {
            androidBridge.CallStatic ("OnEvent", eventName);
        }

        internal void OnEvent (string eventName, string label) {
            androidBridge.CallStatic ("OnEvent", eventName, label);
        }

        internal void OnEvent (string eventName, Dictionary<string, string> map) {
            androidBridge.CallStatic ("OnEvent", eventName, LYJSONHelper.SerializeObject (map));
        }
    }
#endif
}
