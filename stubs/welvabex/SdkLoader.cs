// Plain in-process stand-in for the welvabex SDK loader: nothing to load, no network.
using UnityEngine;

namespace welvabex
{
    public static class SdkLoader
    {
        public static void init()
        {
            Debug.Log("[welvabex] SdkLoader.init (local stand-in)");
        }
    }
}
