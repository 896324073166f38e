/*
 * Boots the game from a scene MonoBehaviour. Once the platform signature check passes, it
 * initialises the SDK, opens the splash ad, applies saved audio settings, builds the UI, resets
 * the controller to Normal, sets the rank defaults and skin, and registers the awaken ad and the
 * volume messages. An invalid signature shows a toast and skips all of this. Rank info is
 * requested at startup and retried every 60 seconds while the update fails. The daily lottery
 * allowance is derived from saved date keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using welvabex;
using EvriDor;
using EvriDor.Tools;
using UnityEngine;

namespace EvriDor.Managers
{
    public class YTDD_GameLoader : MonoBehaviour, IMsgReceiver, IMsgSender
    {
        private YTDD_GlobalManager glbMgr;

        // Use this for initialization
        private void Start()
        {
            if (LyGames.checkSignature())
            {
                Init();
            }
            else
            {
                LyGames.showToast("签名无效");
            }
        }

        private void Init()
        {
            SdkLoader.init();
            LyAds.openAd("splash", (isSuccess) =>
            {
                if (isSuccess)
                {
                    LyAnalytics.eventNum("count_splash");
                }
            });

            LyAnalytics.startLevel("game_start");

            // glbMgr has to be assigned before ReloadData and the calls below, which all go
            // through it.
            glbMgr = WSingleton<YTDD_GlobalManager>.Instance;

            ReloadData();

            glbMgr.InitializeUI();

            glbMgr.gameCtrl.OnNormal();

            InitRank();

            glbMgr.InitSkin();

            // When allowAwakenAds is false, the awaken ad is skipped once and the flag is reset,
            // so the next awaken shows an ad again.
            LyGames.setOnAwakenListener(
                delegate ()
                {
                    if (YTDD_DataManager.allowAwakenAds)
                    {
                        LyAds.openAd("awaken", (isSuccess) =>
                        {
                            if (isSuccess)
                            {
                                LyAnalytics.eventNum("count_awaken");
                            }
                        });
                    }
                    else
                    {
                        YTDD_DataManager.allowAwakenAds = true;
                    }
                }
            );

            Application.targetFrameRate = 60;

            InitEventListener();

            Debug.Log("Current Resolution: " + Screen.currentResolution);

            Application.runInBackground = true;

            // Lottery
            if (PlayerPrefs.HasKey("Year"))
            {
                if (PlayerPrefs.GetInt("Year") == DateTime.Now.Year)
                {
                    if (PlayerPrefs.GetInt("Month") == DateTime.Now.Month)
                    {
                        if (PlayerPrefs.GetInt("Day") == DateTime.Now.Day)
                        {
                            PlayerPrefs.SetInt("LotteryFrequency", 0);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("LotteryFrequency", 1);
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("LotteryFrequency", 1);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("LotteryFrequency", 1);
                }
            }
            else // First Startup
            {
                PlayerPrefs.SetInt("LotteryFrequency", 1);
            }
        }

        private void InitRank()
        {
            // The guest name uses a random number from 1000 to 9998, because Random.Range with int
            // arguments excludes the maximum.
            var defaultInfo = new welvabex.UserInfo
            {
                userName = "游客" + UnityEngine.Random.Range(1000, 9999),
                sex = 0,
                headImgUrl = 0.ToString()
            };
            welvabex.GameRank.setDefaultUserInfo(Tools.Tools.mode_id, defaultInfo);
            welvabex.GameRank.setDefaultGoodsNum(Tools.Tools.mode_id, 1001, 50);

            // Any non-zero result schedules a retry after 60 seconds, which runs InitRank again
            // with a new random default name. The diamond count on the main UI is refreshed either
            // way.
            welvabex.GameRank.updateRankInfo(Tools.Tools.mode_id, "week", delegate(int retcode)
            {
                if (retcode != 0)
                {
                    StartCoroutine(UpdateRankInfoDelay());
                }

                glbMgr.SetMainUIDiamondNum();
            });
        }

        IEnumerator UpdateRankInfoDelay()
        {
            yield return new WaitForSeconds(60);

            InitRank();
        }

        /// <summary>
        /// Reload Game's settings from PlayerPrefs
        /// </summary>
        private void ReloadData()
        {
            // A saved volume is applied to the sound manager. When the key is absent, 1 is only
            // stored, not applied.
            if (PlayerPrefs.HasKey("SET_MUSIC"))
            {
                glbMgr.soundMgr.AdjustMusicVolume(PlayerPrefs.GetFloat("SET_MUSIC"));
            }
            else
            {
                PlayerPrefs.SetFloat("SET_MUSIC", 1);
            }

            if (PlayerPrefs.HasKey("SET_SOUND"))
            {
                glbMgr.soundMgr.AdjustSfxVolume(PlayerPrefs.GetFloat("SET_SOUND"));
            }
            else
            {
                PlayerPrefs.SetFloat("SET_SOUND", 1);
            }

            if (!PlayerPrefs.HasKey("Story_MissionDisplayed"))
            {
                PlayerPrefs.SetInt("Story_MissionDisplayed", 0);
            }
        }

        /// <summary>
        /// Register Logic Msg
        /// </summary>
        private void InitEventListener()
        {
            YTDD_MsgDispatcher.RegisterLogicMsg(this, "EVENTNAME_SET_BGM", SetBGVolume);
            YTDD_MsgDispatcher.RegisterLogicMsg(this, "EVENTNAME_SET_SOUND", SetSoundVolume);
        }

        private void SetBGVolume(object[] args)
        {
            // Each argument must be a boxed float, or the unboxing cast throws
            // InvalidCastException. With several arguments, the last one sets the volume.
            foreach (var arg in args)
            {
                glbMgr.soundMgr.AdjustMusicVolume((float) arg);
            }
        }

        private void SetSoundVolume(object[] args)
        {
            foreach (var arg in args)
            {
                glbMgr.soundMgr.AdjustSfxVolume((float) arg);
            }
        }
    }
}
