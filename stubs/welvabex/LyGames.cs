// Plain in-process stand-in for the welvabex SDK game services (signature check, toasts,
// promotions, bad-word filter, safe insets, comments, exit dialog). No network: promotions and the
// video-share icon are the server's data, stored in PlayerPrefs before the game starts, never made up here.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace welvabex
{
    public static class LyGames
    {
        private static readonly string[] BadWords = { "fuck", "shit", "bitch", "傻逼", "操你" };
        private const string PromoteKeyPrefix = "welvabex.promote.";
        private const string WhShareIconKey = "welvabex.whshare.icon";
        private static OnAwakenListener awakenListener;

        // The signature check stays in force: nothing passes it.
        public static bool checkSignature()
        {
            return false;
        }

        public static void showToast(string msg)
        {
            Debug.Log("[Toast] " + msg);
        }

        public static IPromoteAppData fetchPromoteAppData(string slot)
        {
            string json = PlayerPrefs.GetString(PromoteKeyPrefix + slot, "");
            return json == "" ? null : JsonConvert.DeserializeObject<PromoteAppData>(json);
        }

        public static string getWhShareIconPath()
        {
            string path = PlayerPrefs.GetString(WhShareIconKey, "");
            return path == "" ? null : path;
        }

        public static bool isBadWord(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            foreach (string word in BadWords)
            {
                if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static Rect getSafeInsets()
        {
            return new Rect();
        }

        public static void openComment(OnJumpReturnCallback callback)
        {
            Debug.Log("[welvabex] openComment");
            if (callback != null)
            {
                callback();
            }
        }

        // The store page for a comment is always there to open.
        public static bool isComment()
        {
            return true;
        }

        public static void setOnAwakenListener(OnAwakenListener listener)
        {
            awakenListener = listener;
        }

        public static bool openWhShare()
        {
            return getWhShareIconPath() != null;
        }

        public static void openExitGame(OpenExitGameCallback callback)
        {
            Debug.Log("[welvabex] openExitGame: confirmed");
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
