#if UNITY_IOS
using System.Runtime.InteropServices;
#endif

namespace welvabex {
#if UNITY_IOS
    internal class LYAnalyticsIOS {

#region dllimport

        [DllImport ("__Internal")]
        internal static extern void _OnEvent (string eventName);

        [DllImport ("__Internal")]
        internal static extern void _OnEvent (string eventName, string label);
#endregion
    }
#endif
}
