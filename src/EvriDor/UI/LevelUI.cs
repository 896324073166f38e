/*
 * Drives the in-level HUD: it picks the title, progress bar and handle sprites for the Level,
 * Infinite or Story mode, then updates the score, slider and timer text each frame or when other
 * code calls in. Start caches the manager singletons, wires the buttons, loads the skin-unlock
 * sprites and runs InitLevelInfo. OnEnable runs InitLevelInfo again on later activations and
 * starts the ad-backed lucky diamond box loop. Skin-unlock popups and revive choices are tracked
 * through PlayerPrefs flags, and OnDisable clears the timers, tweens and coroutines that OnEnable
 * and InitLevelInfo started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using welvabex;
using Tweens;
using Umbrace.Unity.PurePool;
using Timers;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;
using EvriDor.Tools;

namespace EvriDor.UI
{
    public class LevelUI : MonoBehaviour
    {
        public RawImage bgImg;
        public Button pauseBtn;
        public Image levelTitleBg;
        public Image progressBarBg;
        public Image sliderHandleImage;

        public Text levelTxt;   //关卡标签
        public Text diamondNum;     //钻石数
        public Text sumScore;   //分数
        public Text remainTime; //剩余时间
        public Text missionText;
        /// <summary>
        /// The timer text turns red once the remaining seconds are at or below this value plus one,
        /// so the default of 3 turns it red from 4 seconds down.
        /// </summary>
        public float countDownWarningTime = 3f; //警报时间
        public float missionTextDuration = 5f;
        public Slider indicator;

        public GameObject scorePoint;
        public GameObject levelShow;
        public GameObject revivePanel;
        public Text prizeOfferText;

        public Transform UICamera;
        public RectTransform handleSlideArea;
        public RectTransform girlIndicator;
        public RectTransform content_PosAdjustable;

        public RawImage skinUnlockBg;
        public Image skinUnlock;

        public YTDD_CutSceneController cutSceneCtrl;

        /// <summary>
        /// Diamond amounts the lucky box can award; one is picked at random with equal odds after a
        /// rewarded ad.
        /// </summary>
        private int[] luckyBoxPrizes = {10,20,50,100};//随机数组
        public Button diamondBoxBtn;
        /// <summary>
        /// Repeating timer set in OnEnable that re-offers the box; it is cleared in OnDisable.
        /// </summary>
        private Timer luckyBoxLoopTimer;
        /// <summary>
        /// One-shot timer set after a reward that brings the box back; it is also cleared in
        /// OnDisable.
        /// </summary>
        private Timer luckyBoxReturnTimer;

        public GameObject GetPrizeUI;


        [Header("普通模式部分UI资源和参数")]
        public Sprite levelTitle_Universal = null;
        public Sprite progressBar_Universal = null;
        public Sprite sliderHandle_Universal = null;

        [Header("剧情模式部分UI资源和参数")]
        public Sprite levelTitle_Story = null;
        public Sprite progressBar_Story = null;
        public Sprite sliderHandle_Story = null;

        public Color timerTextColor = new Color();

        /// <summary>
        /// Background particle instance from the last InitLevelInfo, kept so the next call can
        /// destroy it before making a new one.
        /// </summary>
        private GameObject bgParObj = null;

        private YTDD_GlobalManager globalManager = null;
        private YTDD_GameController gameController = null;
        private YTDD_ResourcesManager resourcesManager = null;

        /// <summary>
        /// Default background name, used when the requested name is empty.
        /// </summary>
        private string bgName = "gamepage_background1";

        /// <summary>
        /// Unlock sprites keyed by skin name, filled once by LoadTextures from skin index 1 up;
        /// SkinUnlockDisplay reads from it.
        /// </summary>
        private Dictionary<string, Sprite> skinUnlockTextures = null;
        private bool isTextureLoaded = false;

        /// <summary>
        /// Makes the countdown sound play once for each time the timer drops into the warning
        /// range.
        /// </summary>
        private bool isCountDownSfxPlayed = false;
        private bool isMissionTextShowing = false;

        private float topMiddleOffset = 80f;

        /// <summary>
        /// globalManager is only set in InitEvent, called from Start, so on the first enable it is
        /// null and InitLevelInfo waits for Start; on later enables the HUD is rebuilt here.
        /// </summary>
        void OnEnable()
        {
            Debug.Log(diamondBoxBtn.gameObject.GetComponent<RectTransform>().transform.position);
       

            if (globalManager)
            {
                InitLevelInfo();
            }
            // The box loop only starts when a "luck_box" ad is ready at enable time; each tick of
            // the 21-interval timer calls CheckBoxOnClick.
            if (LyAds.isAdReady("luck_box"))
            {
                
                luckyBoxLoopTimer = TimersManager.Instance.SetLoopableTimer(this, 21, () =>
                {
                    CheckBoxOnClick();
                });
            }

            // Passing false leaves the button where it is, so a box already moving keeps going
            // from its current spot.
            ShowDiamondBox(false);
        }

        void Start()
        {
            InitEvent();
            LoadTextures();
            CheckTopUIPosition();
            InitLevelInfo();
        }

        /// <summary>
        /// Each frame the score and progress come from the current mode's source: Level shows
        /// PlayerScore and block progress, Infinite shows PlayerIniScore only, and Story shows
        /// block progress only.
        /// </summary>
        void Update()
        {
            // The revive panel's static countdown reaching zero counts as a cancel; resetting it
            // to 10 makes sure the cancel fires once and is ready for the next revive offer.
            if (YTDD_RevivePanel.time <= 0)
            {
                OnReviveCancel();
                YTDD_RevivePanel.time = 10;
            }

            if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Level)
            {
                sumScore.text = globalManager.PlayerScore + "";
                indicator.value = globalManager.dataMgr.CurrentBlockCount;
            }
            else if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
            {
                sumScore.text = globalManager.PlayerIniScore + "";
            }
            else if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                indicator.value = globalManager.dataMgr.CurrentBlockCount;
            }

            
            // The Escape key, which on Android is the back button, pauses the game just like the
            // pause button.
            if (Application.platform == RuntimePlatform.Android)
            {

                if (Input.GetKeyDown(KeyCode.Escape))
                {

                    OnPauseBtnClicked();
                }
            }
            
        }

        /// <summary>
        /// Must run before LoadTextures and InitLevelInfo, which use the cached singletons.
        /// </summary>
        void InitEvent()
        {
            globalManager = YTDD_GlobalManager.Instance;
            gameController = YTDD_GameController.Instance;
            resourcesManager = YTDD_ResourcesManager.Instance;

            // Clearing first keeps the pause handler from being added twice; the diamond box
            // listener is added without clearing.
            pauseBtn.onClick.RemoveAllListeners();
            pauseBtn.onClick.AddListener(OnPauseBtnClicked);
            diamondBoxBtn.onClick.AddListener(GetDiamondByVideo);
        }
        void OnPauseBtnClicked()
        {
            globalManager.resMgr.pauseUIGO.SetActive(true);
            YTDD_GameController.Instance.OnPauseGame();
        }

        /// <summary>
        /// The isTextureLoaded flag makes sure sprites are loaded once per component. Index 0 of
        /// the skin list is skipped, so only later skins get an unlock sprite, named "choose_skin_"
        /// plus the skin name.
        /// </summary>
        void LoadTextures()
        {
            if (!isTextureLoaded)
            {
                skinUnlockTextures = new Dictionary<string, Sprite>();

                for (int i = 1; i < YTDD_SkinData.skinName.Length; i++)
                {
                    string skinName = YTDD_SkinData.skinName[i];
                    skinUnlockTextures.Add(skinName, resourcesManager.CreateSpriteObj("choose_skin_" + skinName));
                }

                isTextureLoaded = true;
            }
        }
     
        /// <summary>
        /// Shows the box only when a "luck_box" ad is ready, and marks it as not opened. With
        /// isResetPosition it first moves back to (-100, 1674), then tweens toward (1180, 1674)
        /// over 20 seconds.
        /// </summary>
        public void ShowDiamondBox(bool isResetPosition)
        {
            if (LyAds.isAdReady("luck_box"))
            {
                PlayerPrefs.SetInt("isOpendLuckyBox", 0);
                if (isResetPosition)
                {
                    diamondBoxBtn.gameObject.GetComponent<RectTransform>().transform.position = new Vector3(-100, 1674, 0);
                }

                diamondBoxBtn.gameObject.SetActive(true);
                diamondBoxBtn.gameObject.GetComponent<RectTransform>().DOMove(new Vector2(1180f, 1674f), 20);
            }
        }

        /// <summary>
        /// Called by the loop timer; it re-offers the box only while the not-opened flag is 0, so a
        /// box the player has already opened is not shown again.
        /// </summary>
        void CheckBoxOnClick()
        {
            
            if (PlayerPrefs.GetInt("isOpendLuckyBox")==0)
            {
                ShowDiamondBox(true);
            }
        }
        /// <summary>
        /// The name of the current background music is read before the ad so the same track can be
        /// restarted when the ad closes.
        /// </summary>
        void GetDiamondByVideo()
        {
            string bgMusicName = GameObject.Find("BgMusic").GetComponent<AudioSource>().clip.name;

            OpenAdResultCallback openAdResultCallback = (bool isSucces) =>
            {
                // A successful ad open stops the music, marks the box as opened, hides the button
                // and pauses the game until the close callback runs.
                if (isSucces)
                {
                    YTDD_SoundManager.Instance.StopSfx(YTDD_SoundManager.AudioSourceType.BgMusic);
                    PlayerPrefs.SetInt("isOpendLuckyBox", 1);
                    diamondBoxBtn.gameObject.SetActive(false);
                    YTDD_GameController.Instance.OnPauseGame();
                }
                else
                {
                    LyGames.showToast("暂无视频广告，请稍后再试");
                }
            };
            OnAdCloseCallback onAdCloseCallback = (bool isReward) =>
            {
                if (isReward)
                {
                    // Random.Range with ints excludes the upper bound, so the index is 0 to 3 and
                    // the prize is 10, 20, 50 or 100.
                    int randomValue = UnityEngine.Random.Range(0, luckyBoxPrizes.Length);

                // Item 1001 is the same goods id that UpdateDiamondNum reads, so the label
                // refreshes to the new total right away.
                GameRank.addSelfGoods(Tools.Tools.mode_id, 1001, luckyBoxPrizes[randomValue], 0);
                UpdateDiamondNum();
                GetPrizeUI.SetActive(true);
                // The prize popup is reached by fixed child indexes: under its first child, child
                // 2 is the amount text and child 3 is the close button.
                GetPrizeUI.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = luckyBoxPrizes[randomValue] + "钻石";

                // Listeners are replaced so repeated rewards don't stack several resume handlers
                // on the close button.
                GetPrizeUI.transform.GetChild(0).GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
                GetPrizeUI.transform.GetChild(0).GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
                {
                        GetPrizeUI.SetActive(false);
                        YTDD_GameController.Instance.OnPlayGame();
                    });
                    // After a reward the box comes back from its start point once the 60-interval
                    // timer fires.
                    luckyBoxReturnTimer = TimersManager.Instance.SetTimer(this, 60, () =>
                    {
                        ShowDiamondBox(true);

                    });

                }
                else
                {
                    // With no reward the game resumes at once and no prize is given.
                    YTDD_GameController.Instance.OnPlayGame();
                }
                // Runs on both paths, so the track saved before the ad always plays again.
                YTDD_SoundManager.Instance.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, bgMusicName, true, true);
             
            };
            LyAds.openAd("luck_box", openAdResultCallback, onAdCloseCallback);
        }

        void CheckTopUIPosition()
        {
        }

        /// <summary>
        /// Sets up the HUD for the current game mode. Level and Story set the slider from 0 to
        /// floor count minus one; for example, 11 floors give a range of 0 to 10. Level also checks
        /// skin unlocks once, Infinite polls them for as long as the object stays enabled, and
        /// Story shows the girl marker.
        /// </summary>
        void InitLevelInfo()
        {
            if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Level)
            {
                sumScore.gameObject.SetActive(true);

                remainTime.gameObject.SetActive(false);

                girlIndicator.gameObject.SetActive(false);

                indicator.gameObject.SetActive(true);

                // The maximum is the floor count minus one, which matches the scale that
                // SetGirlIndicator divides by.
                indicator.maxValue = globalManager.dataMgr.CurrentFloorAmount - 1;
                indicator.minValue = 0;
                indicator.value = 0;

                SetLevelTxt(globalManager.dataMgr.CurrentLevelID + "");

                levelTitleBg.sprite = levelTitle_Universal;
                levelTitleBg.SetNativeSize();

                progressBarBg.sprite = progressBar_Universal;

                sliderHandleImage.sprite = sliderHandle_Universal;

                CheckSkinUnlockStatus();
                CheckSkinUnlockDisplay();

                globalManager.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicNormal.ToString(), true, true);
            }
            else if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
            {
                sumScore.gameObject.SetActive(true);

                remainTime.gameObject.SetActive(false);

                girlIndicator.gameObject.SetActive(false);

                indicator.gameObject.SetActive(false);

                // Infinite and Story pass fixed titles that SetLevelTxt shows as given; only Level
                // mode passes a number to be formatted.
                SetLevelTxt("一跳到底");

                levelTitleBg.sprite = levelTitle_Universal;
                levelTitleBg.SetNativeSize();

                progressBarBg.sprite = progressBar_Universal;

                sliderHandleImage.sprite = sliderHandle_Universal;
                StartCoroutine(MonitorSkinUnlock());

                globalManager.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicNormal.ToString(), true, true);
            }
            else if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                sumScore.gameObject.SetActive(false);

                remainTime.gameObject.SetActive(true);

                indicator.gameObject.SetActive(true);

                indicator.maxValue = globalManager.dataMgr.CurrentFloorAmount - 1;
                indicator.minValue = 0;
                indicator.value = 0;

                SetLevelTxt("一往情深");

                levelTitleBg.sprite = levelTitle_Story;
                levelTitleBg.SetNativeSize();

                progressBarBg.sprite = progressBar_Story;

                sliderHandleImage.sprite = sliderHandle_Story;

                SetGirlIndicator();

                globalManager.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicStoryBeforeCombine.ToString(), true, true);
            }

            UpdateDiamondNum();

            SetBgTexture(globalManager.dataMgr.CurrentBgFiles);

            // Destroying the old particle object first stops a second copy from building up each
            // time the HUD is set up again.
            if (bgParObj != null)
            {
                Destroy(bgParObj);
            }

            bgParObj = Instantiate(globalManager.resMgr.CreateBgParticle(globalManager.dataMgr.CurrentBgFiles));
            // The particle goes under the second child of the level UI object, so it moves with
            // that part of the hierarchy.
            bgParObj.transform.SetParent(globalManager.resMgr.levelUIGO.transform.GetChild(1));
            // The depth offset depends on the background: -75 for background1, -950 for
            // background2, and -900 for any other.
            if (globalManager.dataMgr.CurrentBgFiles == "gamepage_background1")
            {
                bgParObj.transform.localPosition = new Vector3(0, 0, -75f);
            }
            else if(globalManager.dataMgr.CurrentBgFiles == "gamepage_background2")
            {
                bgParObj.transform.localPosition = new Vector3(0, 0, -950f);
            }
            else
            {
                bgParObj.transform.localPosition = new Vector3(0, 0, -900f);
            }
            
            bgParObj.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// In Level mode the number goes into a template, so "3" becomes "第3关". Infinite and Story
        /// show the text as passed, and any other mode leaves the label empty.
        /// </summary>
        void SetLevelTxt(string levelNum)
        {
            string txtContent = string.Empty;

            if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Level)
            {
                txtContent = string.Format("第{0}关", levelNum);
            }
            else if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Infinite ||
                     gameController.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                txtContent = levelNum;
            }

            levelTxt.text = txtContent;
        }

        void SetGirlIndicator()
        {
            girlIndicator.gameObject.SetActive(true);

            // Places the marker along the slide area in proportion to the girl's floor. For
            // example, with a 400-high area, floor 5 and 11 floors, 400 * 5/10 gives 200, so the
            // marker sits at y = -200. With only one floor the divisor is zero.
            float delta = handleSlideArea.sizeDelta.y * ((float)globalManager.dataMgr.CurrentFloorOfGirl / (globalManager.dataMgr.CurrentFloorAmount - 1));

            girlIndicator.anchoredPosition = new Vector2(girlIndicator.anchoredPosition.x, -delta);
        }

        /// <summary>
        /// The mission text is shown once across sessions: the PlayerPrefs flag is set when the
        /// display starts. Any later call, including one while the text is still showing, hides it.
        /// </summary>
        public void SetMissionTextStatus()
        {
            if (PlayerPrefs.GetInt("Story_MissionDisplayed") == 0 && !isMissionTextShowing)
            {
                StartCoroutine(DisplayMissionText());

                PlayerPrefs.SetInt("Story_MissionDisplayed", 1);
            }
            else
            {
                missionText.gameObject.SetActive(false);
                isMissionTextShowing = false;
            }
        }

        IEnumerator DisplayMissionText()
        {
            missionText.gameObject.SetActive(true);
            isMissionTextShowing = true;
            yield return new WaitForSeconds(missionTextDuration);
            missionText.gameObject.SetActive(false);
            isMissionTextShowing = false;
        }

        /// <summary>
        /// Each skin's condition is a "Type,threshold" string. A "Level" condition is compared with
        /// the saved HighestLevel, but only in Level mode, and an "IniScore" condition is compared
        /// with the user's infinite score, but only in Infinite mode. Meeting the threshold sets
        /// SkinUnlockShow_ for that skin to 1 and never clears it. For example, "Level,10" with
        /// HighestLevel 12 sets the flag.
        /// </summary>
        void CheckSkinUnlockStatus()
        {
            for (int i = 1; i < YTDD_SkinData.skinName.Length; i++)
            {
                string skinName = YTDD_SkinData.skinName[i];

                string condition = YTDD_SkinData.GetSkinConditions()[skinName];

                string[] conditions = condition.Split(',');

                string conditionTypeStr = conditions[0];

                switch (conditionTypeStr)
                {
                    case "Level":
                        if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Level)
                        {
                            if (PlayerPrefs.HasKey("HighestLevel"))
                            {
                                int highestLevelOfNormal = PlayerPrefs.GetInt("HighestLevel");

                                if (highestLevelOfNormal < int.Parse(conditions[1]))
                                {
                                    // Inside the switch, continue and break both go on to the next
                                    // skin, so a threshold that is not met only skips setting the
                                    // flag.
                                    continue;
                                }
                                else
                                {
                                    PlayerPrefs.SetInt("SkinUnlockShow_" + skinName, 1);
                                }
                            }
                            else
                            {
                                Debug.LogWarning("PlayerPrefs does not contain HighestLevel!");
                                continue;
                            }
                        }
                        break;
                    case "IniScore":
                        if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Infinite)
                        {
                            string highestScoreOfInfinite = globalManager.dataMgr.UserInfo.score_all;
                            if(String.IsNullOrEmpty(highestScoreOfInfinite))
                            {
                                Debug.LogWarning("UserInfo does not contain infinite mode's highestScore!");
                                continue;
                            }
                            // int.Parse throws if the stored score or the threshold is not a plain
                            // integer.
                            if (int.Parse(highestScoreOfInfinite) < int.Parse(conditions[1]))
                            {
                                continue;
                            }
                            else
                            {
                                PlayerPrefs.SetInt("SkinUnlockShow_" + skinName, 1);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts a popup for each skin whose show flag is set and which has not been shown yet,
        /// then marks it as shown. Skins without the show flag have their shown flag reset to 0.
        /// </summary>
        void CheckSkinUnlockDisplay()
        {
            for (int i = 1; i < YTDD_SkinData.skinName.Length; i++)
            {
                string skinName = YTDD_SkinData.skinName[i];

                if (PlayerPrefs.GetInt("SkinUnlockShow_" + skinName) == 1)
                {
                    if (PlayerPrefs.GetInt("SkinUnlockHasShown_" + skinName) == 0)
                    {
                        StartCoroutine(SkinUnlockDisplay(skinName));

                        PlayerPrefs.SetInt("SkinUnlockHasShown_" + skinName, 1);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("SkinUnlockHasShown_" + skinName, 0);
                }
            }
        }

        /// <summary>
        /// Pauses the game while the unlock sprite is shown and resumes it after two seconds of
        /// unscaled time, unlike the scaled waits used elsewhere. The skin name must be a key that
        /// LoadTextures added.
        /// </summary>
        IEnumerator SkinUnlockDisplay(string skinName)
        {
            gameController.OnPauseGame();

            skinUnlock.sprite = skinUnlockTextures[skinName];

            skinUnlockBg.gameObject.SetActive(true);
          
            yield return new WaitForSecondsRealtime(2f);

            skinUnlockBg.gameObject.SetActive(false);

            gameController.OnResumeGame();
        }

        /// <summary>
        /// Runs every 0.1 seconds with no exit condition; it stops only through StopAllCoroutines
        /// in OnDisable.
        /// </summary>
        IEnumerator MonitorSkinUnlock()
        {
            while (true)
            {
                CheckSkinUnlockStatus();
                CheckSkinUnlockDisplay();

                yield return new WaitForSeconds(0.1f);
            }
        }

        public void UpdateDiamondNum()
        {
            diamondNum.text = GameRank.getSelfGoods(Tools.Tools.mode_id, 1001, 0) + "";
        }

        /// <summary>
        /// The value is split into whole minutes and seconds, with seconds padded to two digits.
        /// For example, 75.4 gives "1 : 15" and 9.2 gives "0 : 09". The sound flag resets whenever
        /// the time goes back above the warning range, so the countdown can sound again.
        /// </summary>
        public void UpdateRemainTime(float seconds)
        {
            if (seconds <= countDownWarningTime + 1)
            {
                remainTime.color = Color.red;

                if (!isCountDownSfxPlayed)
                {
                    globalManager.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.SFX_Effects_2,
                                                   YTDD_SoundManager.Clips.CountDown3s.ToString(), false);
                    isCountDownSfxPlayed = true;
                }
            }
            else
            {
                remainTime.color = timerTextColor;
                isCountDownSfxPlayed = false;
            }

            string secondsString = "00";
            int resultSeconds = Mathf.FloorToInt(seconds % 60);

            if (resultSeconds == 0)
            {
                secondsString = "00";
            }
            else if (resultSeconds < 10)
            {
                secondsString = "0" + resultSeconds;
            }
            else
            {
                secondsString = "" + resultSeconds;
            }

            remainTime.text = Mathf.FloorToInt(seconds / 60) + " : " + secondsString;
        }

        /// <summary>
        /// Public entry for showing an unlock right away; it checks the same shown flag as
        /// CheckSkinUnlockDisplay, so a skin pops up at most once until that flag is reset.
        /// </summary>
        public void DisplaySkinUnlock(string skinName)
        {
            if (PlayerPrefs.GetInt("SkinUnlockHasShown_" + skinName) == 1)
            {
                Debug.Log("Skin " + skinName + " has been displayed before. Won't display it again!");
                return;
            }

            StartCoroutine(SkinUnlockDisplay(skinName));

            PlayerPrefs.SetInt("SkinUnlockHasShown_" + skinName, 1);
        }

        /// <summary>
        /// The revive cost from the caller is put into the prompt text.
        /// </summary>
        public void EnableRevivePanel(string revivePrize)
        {
            revivePanel.SetActive(true);
            prizeOfferText.text = "是否花费" + revivePrize + "个      复活？";
        }
        /// <summary>
        /// Paid revive: the panel is hidden before the player script brings the player back.
        /// </summary>
        public void OnReviveConfirm()
        {
            revivePanel.SetActive(false);
            globalManager.playerScript.Revive();
            Debug.Log("Revive!");
          
        }

        public void VideoRevive()
        {
            Debug.Log("onAdCloseCallback 44444444");
            revivePanel.SetActive(false);
            Debug.Log("onAdCloseCallback 555555555");
            globalManager.playerScript.VideoRevive();
            Debug.Log("video Revive!");

        }
        /// <summary>
        /// Revive by watching an ad. The panel's coroutines are stopped before and after the ad
        /// request. When the ad closes, a full view calls VideoRevive, while an early close only
        /// shows a toast.
        /// </summary>
        public void VideoResButtonClick()
        {
            revivePanel.GetComponent<YTDD_RevivePanel>().StopAllCoroutines();
            // A successful ad open stops the background music and records a video-view analytics
            // event; a failed open shows a toast.
            OpenAdResultCallback opencallback = (bool isSuccess) => 
                { 
                    if (isSuccess) 
                    { 
                       YTDD_SoundManager.Instance.StopSfx(YTDD_SoundManager.AudioSourceType.BgMusic);
                    LyAnalytics.eventNum("count_video_num");
                    } 
                    else 
                    {
                        LyGames.showToast ("暂无视频广告，请稍后再试"); 
                    } 
                };

                OnAdCloseCallback closecallback = (bool isRewarded) => 
                {
                    Debug.Log("onAdCloseCallback 1111111");
                    if (isRewarded) 
                    {
                        Debug.Log("onAdCloseCallback isRewarded");
                        VideoRevive();
                    } 
                    else 
                    {
                        welvabex.LyGames.showToast("需要看完视频才能复活"); 
                    
                }
                Debug.Log("onAdCloseCallback 222222222");

// Whatever the reward result, the mode's background music restarts: the Story track in Story mode
// and the normal track otherwise.
if (gameController.CurrentGameMode == YTDD_GameController.GameMode.Story)
                    {
                        globalManager.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicStoryBeforeCombine.ToString(), true, true);
                    }
                    else
                    {
                        globalManager.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicNormal.ToString(), true, true);
                    }
                Debug.Log("onAdCloseCallback 3333333333");




                };
            LyAds.openAd ("level_fail_vedio", opencallback, closecallback);

            revivePanel.GetComponent<YTDD_RevivePanel>().StopAllCoroutines();
        }

        /// <summary>
        /// Declining a revive, or letting the countdown run out via Update, ends the run: Story
        /// mode calls StoryModeEnd and the other modes call GameOver.
        /// </summary>
        public void OnReviveCancel()
        {
            revivePanel.SetActive(false);

            if (globalManager.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
            {
                globalManager.playerScript.StoryModeEnd();
            }
            else
            {
                globalManager.playerScript.GameOver();
            }

                

            Debug.Log("Cancel Revive.");
        }

        /// <summary>
        /// Loads the named background, or the default one when the name is empty. If loading
        /// returns null, the current texture is kept.
        /// </summary>
        public void SetBgTexture(string bgStr)
        {   
            
            Texture bgTex = null;
            if (!string.IsNullOrEmpty(bgStr) && !bgStr.Equals(bgName))
            {
                bgTex = globalManager.resMgr.CreateTextureObj(bgStr);
            }
            else
            {
                bgTex = globalManager.resMgr.CreateTextureObj(bgName);
            }

            if (bgTex != null)
            {
                bgImg.texture = bgTex;
            }
        }

        public void EnablePauseBtn(bool isEnable)
        {
            pauseBtn.gameObject.SetActive(isEnable);
        }

        /// <summary>
        /// Undoes what OnEnable and InitLevelInfo started: both box timers, the box tween and its
        /// position, and all coroutines, including the endless skin monitor in Infinite mode.
        /// </summary>
        void OnDisable()
        {
            Debug.Log("关闭时执行");
            if (luckyBoxLoopTimer != null)
                TimersManager.Instance.ClearTimer(luckyBoxLoopTimer.Delegate());
            if (luckyBoxReturnTimer != null)
                TimersManager.Instance.ClearTimer(luckyBoxReturnTimer.Delegate());
           
            diamondBoxBtn.gameObject.SetActive(false);
            diamondBoxBtn.gameObject.GetComponent<RectTransform>().DOKill();
            // Puts the box back at the same start point ShowDiamondBox(true) uses, so the next
            // enable begins from there.
            diamondBoxBtn.gameObject.GetComponent<RectTransform>().transform.position = new Vector3(-100, 1674, 0);

            StopAllCoroutines();

            // The mission coroutine was just stopped before it could hide its text, so the text
            // and flag are reset here.
            if (isMissionTextShowing)
            {
                missionText.gameObject.SetActive(false);
                isMissionTextShowing = false;
            }
        }
    }
}
