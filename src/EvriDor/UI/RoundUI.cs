/*
 * Runs a six-sector prize wheel that can be spun once a day for free and otherwise only after a
 * rewarded ad. OnEnable decides whether today's free spin is still available and sets the spin
 * button from that. Lottery either spends the free spin or plays an ad, and both paths end in
 * TurnTurntable. TurnTurntable animates the dial, pays out diamonds or a limited-time skin for the
 * chosen sector, and calls GetLimitSkin 1.5 seconds later. GetLimitSkin rebuilds skinIndex, the
 * list of at most two not-yet-shown skins that the two skin sectors award.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvriDor.Managers;

namespace EvriDor.UI
{
    public class RoundUI : MonoBehaviour
    {
        public Button closeBtn;
        public Button lotteryBtn;
        public Image skin1;
        public Image skin2;
        public MainUI mainUI;
        public Transform _dial;
        public Text _hintText;
        public GameObject[] lights;
        int _last = 0;

        int _cyclesNum = 10;//旋转圈数  
        float _duration = 3;//持续时间  
        bool _isPause = true;//是否可以转动  
        /// <summary>
        /// Holds up to two indices into YTDD_SkinData.skinName, filled by GetLimitSkin; sector 1
        /// pays the first entry and sector 4 the last, so with one entry both sectors give the same
        /// skin.
        /// </summary>
        List<int> skinIndex;
        Timers.Timer timer;
        public void Awake()
        {
            closeBtn.onClick.AddListener(CloseCurrentPage);
            lotteryBtn.onClick.AddListener(Lottery);
        }
        /// <summary>
        /// Clears the previous result text and sector lights, and reloads the skin previews each
        /// time the wheel is opened.
        /// </summary>
        private void OnEnable()
        {
            //一天只有一次免费抽奖
            _hintText.gameObject.SetActive(false);
            GetLimitSkin();
            for (int i = 0; i < lights.Length; i++)
            {
                lights[i].SetActive(false);
            }
            // LotteryFrequency becomes 0 only when the stored Year, Month and Day all equal
            // today's date; a missing Year key or any mismatch restores the free spin by setting
            // it to 1.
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
            else
            {
                PlayerPrefs.SetInt("LotteryFrequency", 1);
            }
            // With no free spin left, the button is enabled only if an ad is ready, because
            // Lottery would otherwise need to open one.
            if (PlayerPrefs.GetInt("LotteryFrequency") == 0)
            {
                //当日没有可以领取的免费抽奖了
                if (welvabex.LyAds.isAdReady("rotary_mfzs"))
                {
                    lotteryBtn.interactable = true;
                }
                else
                {
                    lotteryBtn.interactable = false;
                }

            }
            else
            {
                lotteryBtn.interactable = true;
            }

        }
        void Lottery()
        {
            // The free spin is spent before anything else: the flag is set to 0 and the date
            // recorded, so the next OnEnable on the same day finds no free spin.
            if (PlayerPrefs.GetInt("LotteryFrequency") == 1)
            {
                TurnTurntable();
                PlayerPrefs.SetInt("LotteryFrequency", 0);
                LocalDataMgr.Instance.SetLotteryDateTime();
                //免费游戏
            }
            else
            {
                // Called when the ad opens; on failure a toast is shown and no spin happens, and
                // on success the background music is stopped while the ad plays.
                welvabex.OpenAdResultCallback callBack = isSucces => {
                    if (!isSucces)
                    {
                        welvabex.LyGames.showToast("暂无视频广告，请稍后再试");
                        return;
                    }
                    YTDD_SoundManager.Instance.StopSfx(YTDD_SoundManager.AudioSourceType.BgMusic);
                };
                // Called when the ad closes; only a rewarded view spins the wheel, and the menu
                // music is restarted whether or not a reward was earned.
                welvabex.OnAdCloseCallback adCloseCallback = isReward => {
                    if (isReward)
                    {
                        //免费游戏
                        TurnTurntable();
                    }
                    YTDD_SoundManager.Instance.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicMenu.ToString(), true, true);
                };
                welvabex.LyAds.openAd("rotary_mfzs", callBack, adCloseCallback);
            }
        }
        #region 执行转动
        void TurnTurntable()
        {
            for (int i = 0; i < lights.Length; i++)
            {
                lights[i].SetActive(false);
            }
            _hintText.gameObject.SetActive(false);
            // The _isPause guard ignores new spins while the dial is still turning; it is set back
            // to true only in the tween's OnComplete.
            if (_isPause)
            {
                _isPause = false;
                lotteryBtn.interactable = false;
                int angle = 0;//旋转角度 
                // The integer overload of Random.Range excludes its upper bound, so rotNum is
                // between 1 and 6 and picks one of six sectors.
                int rotNum = UnityEngine.Random.Range(1, 7);
                // Ten full turns plus 60 degrees per sector; for example, rotNum 3 gives 10 * 360
                // + 180 = 3780 degrees.
                angle = _cyclesNum * 360 + (rotNum) * 60;
                Debug.Log("本次旋转的度数： " + angle + "\r\n" + "本次随机的结果： " + rotNum);
                // The dial is rotated to the absolute angle -angle (clockwise) over _duration
                // seconds, and FastBeyond360 makes it play every full turn instead of the shortest
                // path. OutQuad slows the dial down near the end.
                _dial.DORotate(new Vector3(0, 0, -angle), _duration, RotateMode.FastBeyond360).SetEase(Ease.OutQuad).OnComplete(
                    () =>
                    {
                        _isPause = true;
                        _hintText.gameObject.SetActive(true);
                        _hintText.text = "";
                        // Each case lights lights[rotNum - 1] and grants its prize; the skin
                        // sectors leave the text empty when skinIndex is empty.
                        switch (rotNum)
                        {
                            case 1:
                                lights[0].SetActive(true);
                                // Marking the skin with SkinUnlockShow_ = 1 removes it from the
                                // list that GetLimitSkin builds next.
                                if (skinIndex.Count >= 1)
                                {
                                    _hintText.text = "恭喜获得限时皮肤" + YTDD_SkinData.skinName[skinIndex[0]];
                                    LocalDataMgr.Instance.SetVideoSkinTime(YTDD_SkinData.skinName[skinIndex[0]]);
                                    PlayerPrefs.SetInt("SkinUnlockShow_" + YTDD_SkinData.skinName[skinIndex[0]], 1);
                                }
                                break;
                            case 2:
                                _hintText.text = "恭喜获得50钻石";
                                lights[1].SetActive(true);
                                welvabex.GameRank.addSelfGoods(Tools.Tools.mode_id, 1001, 50, 0);
                                break;
                            case 3:
                                _hintText.text = "恭喜获得20钻石";
                                lights[2].SetActive(true);
                                welvabex.GameRank.addSelfGoods(Tools.Tools.mode_id, 1001, 20, 0);
                                break;
                            case 4:
                                lights[3].SetActive(true);
                                if (skinIndex.Count >= 1)
                                {
                                    _hintText.text = "恭喜获得限时皮肤" + YTDD_SkinData.skinName[skinIndex[skinIndex.Count - 1]];
                                    LocalDataMgr.Instance.SetVideoSkinTime(YTDD_SkinData.skinName[skinIndex[skinIndex.Count - 1]]);
                                    PlayerPrefs.SetInt("SkinUnlockShow_" + YTDD_SkinData.skinName[skinIndex[skinIndex.Count - 1]], 1);
                                }
                                break;
                            case 5:
                                _hintText.text = "恭喜获得100钻石";
                                lights[4].SetActive(true);
                                welvabex.GameRank.addSelfGoods(Tools.Tools.mode_id, 1001, 100, 0);
                                break;
                            case 6:
                                _hintText.text = "恭喜获得10钻石";
                                lights[5].SetActive(true);
                                welvabex.GameRank.addSelfGoods(Tools.Tools.mode_id, 1001, 10, 0);
                                break;
                        }
                        // After any spin the button depends only on ad readiness, since the free
                        // spin has been used by then.
                        if (welvabex.LyAds.isAdReady("rotary_mfzs"))
                        {
                            lotteryBtn.interactable = true;
                        }
                        else
                        {
                            lotteryBtn.interactable = false;
                            welvabex.LyGames.showToast("暂无视频广告");
                        }
                        // Refreshes the main screen's diamond count from the stored goods value
                        // after a possible payout.
                        mainUI.diamondNum.text = welvabex.GameRank.getSelfGoods(Tools.Tools.mode_id, 1001, 0).ToString();
                        // Rebuilding skinIndex after a delay replaces any skin that was just
                        // awarded with the next unshown one.
                        MonoSingleton<Timers.TimersManager>.Instance.SetTimer(this, 1.5f, () => 
                        {
                            Debug.Log("重置皮肤");
                            GetLimitSkin();
                        });

                    });//设置动画曲线  
            }
        }
        #endregion
        public void GetLimitSkin()
        {
            // Starts at index 1 and keeps the first two skins whose SkinUnlockShow_ flag reads 0,
            // which is also the PlayerPrefs result for a key that does not exist.
            skinIndex = new List<int>();
            for (int i = 1; i < YTDD_SkinData.skinName.Length; i++)
            {
                if (PlayerPrefs.GetInt("SkinUnlockShow_" + YTDD_SkinData.skinName[i]) == 0)
                {
                    skinIndex.Add(i);
                    if (skinIndex.Count >= 2)
                    {
                        break;
                    }
                }
            }
            // With two candidates each preview shows one of them, with one candidate both previews
            // repeat it, and with none both fall back to skin 0.
            if (skinIndex.Count > 1)
            {
                skin1.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("choose_skin_" + YTDD_SkinData.skinName[skinIndex[0]]);
                skin2.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("choose_skin_" + YTDD_SkinData.skinName[skinIndex[1]]);
            }
            else
            if (skinIndex.Count == 1)
            {
                skin1.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("choose_skin_" + YTDD_SkinData.skinName[skinIndex[0]]);
                skin2.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("choose_skin_" + YTDD_SkinData.skinName[skinIndex[0]]);
            }
            else
            {
                skin1.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("choose_skin_" + YTDD_SkinData.skinName[0]);
                skin2.sprite = YTDD_GlobalManager.Instance.resMgr.CreateSpriteObj("choose_skin_" + YTDD_SkinData.skinName[0]);
            }
        }
        void CloseCurrentPage()
        {
            this.gameObject.SetActive(false);
        }

    }
}
