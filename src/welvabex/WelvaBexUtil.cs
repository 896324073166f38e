/*
 * Declares the shared types of the welvabex layer: callback delegates for ad, share, music and
 * lifecycle events, data interfaces for promoted apps and native ads, share platform and result
 * enums, fixed-layout structs for rank and user records, and log priorities. The Android classes
 * add OnAdCloseCallback and OnAwakenListener handlers to AndroidNativeController's lists and store
 * an OnJumpReturnCallback there.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace welvabex
{
    public delegate void AdReadyChangedCallback(bool isReady);

    /// <summary>
    /// Takes the result as a plain int, while ShareResponse holds it as a ShareResult beside the
    /// same reason string.
    /// </summary>
    internal delegate void CShareResponseCallback(int result, String reason);

    public delegate void OnJumpReturnCallback();

    /// <summary>
    /// LYAdAndroid adds handlers of this type to the reward video and interstitial close callback
    /// lists.
    /// </summary>
    public delegate void OnAdCloseCallback(bool isReward);

    public delegate void OnResumeMusicFunc();

    public delegate void OnPauseMusicFunc();

    public delegate void OpenAdResultCallback(bool isSuccess);

    public delegate void OpenExitGameCallback(bool isConfirmExit);

    /// <summary>
    /// Promoted app entries expose text, position and icon fields, and open returns a bool.
    /// </summary>
    public interface IPromoteAppData
    {
        string getTitle();

        string getDesc();

        string getPosition();

        string getIconUrl();

        string getIconPath();

        bool open();
    }

    /// <summary>
    /// Native ad entries expose text and image URLs plus calls for exposure, click and destroy.
    /// </summary>
    public interface NativeAdData
    {
        string getTitle();

        string getDesc();

        string getIconUrl();

        string getImgUrl();

        string getLogoUrl();

        void onExposured();

        void onClicked();

        void destroy();
    }

    public delegate void OnSplashScreenFinishListener();

    public delegate void OnBecameForegroundListener();

    public delegate void OnBecameBackgroundListener();

    public delegate void OnAwakenListener();

    /// <summary>
    /// Values start at 1, so a default SharePlatform of 0 names no platform.
    /// </summary>
    public enum SharePlatform
    {
        WeChat = 1,
        WeChat_Circle = 2,
        WeChat_Favorite = 3,
        QQ = 4,
        QZONE = 5
    }

    /// <summary>
    /// Success is 0, so a default ShareResponse reads as a success.
    /// </summary>
    public enum ShareResult
    {
        Success = 0,
        Fail = 1,
        Cancel = 2
    }

    public struct ShareResponse
    {
        public ShareResult shareResult;
        public String reason;
    }

    public delegate void ShareResponseCallback(ShareResponse shareResponse);

    /// <summary>
    /// ByValTStr strings are inline buffers of SizeConst slots with one slot kept for the
    /// terminator, so userId holds at most 63 characters and longer text is cut off when
    /// marshalled.
    /// </summary>
    internal struct RankItem_c
    {
        public int rankId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String userName;
        public int sex;
        /// <summary>
        /// headImgUrl gets 256 slots, so URLs beyond 255 characters are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String headImgUrl;
        /// <summary>
        /// score travels as text in its 64-slot buffer, not as a number.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String score;
    }


    /// <summary>
    /// Same inline buffer rules as RankItem_c; weekly and overall scores are separate 64-slot
    /// strings.
    /// </summary>
    internal struct UserInfo_c
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String userName;
        public int sex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String headImgUrl;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String score_week;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public String score_all;
    }

    /// <summary>
    /// Values run 0 to 6 in declaration order, with Assert placed between Warn and Error.
    /// </summary>
    public enum LogPriority
    {
        Log = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Assert = 4,
        Error = 5,
        Exception = 6
    };
}
