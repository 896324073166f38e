/*
 * Drives the main menu screen. Each time it is enabled it refreshes the diamond count and the
 * promo and share buttons, spawns the background rain effect, plays menu music, starts a sign-in
 * hint poll and resets any skins flagged by LocalDataMgr.CheckVideoSkin. Start wires every button
 * once. Mode buttons set the mode on the global manager, then either open videoStartUI when the
 * energy_income ad is ready or restart the game and hide this menu. OnDisable stops all coroutines
 * and returns the pooled rain effect, so OnEnable and OnDisable work as a pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using TorroRio.Game;
using EvriDor.Tools;
using EvriDor.Managers;
using EvriDor.Modules;

namespace EvriDor.UI {
    public class MainUI : MonoBehaviour {
        public Button ReturnBtn;
        /// <summary>
        /// Set false after the first classic-mode start, so the classic button sends its level
        /// start analytics event at most once per instance of this component.
        /// </summary>
        private bool isFirstIn = true;
        //底部按钮
        public Button classicalBtn;//经典
        public Button infinBtn;//无限
        public Button storyBtn;//剧情
        public Button settingBtn;
        public Button btnVideo;
        public Button tipsBtn;
        public Button skinBtn;
        public Button rankBtn;
        public Button signInBtn;
        public Button PromoBtn_1;
        public Button PromoBtn_2;
        public Button videoShareBtn;

        public GameObject signInHint;

        public RankUI rankUI;
        public SkinUI skinUI;
        public GameObject HelpUI;
        public SettingUI settingUI;
        public SignInUI signInUI;
        public LevelUI levelUI;
        public YTDD_GradientBgController bgController;
        public VideoStartUI videoStartUI;

        public Text diamondNum;
        /// <summary>
        /// Identifies which mode button was clicked; each lambda registered in Start passes its own
        /// value to OnBtnClick.
        /// </summary>
        private enum MainBtnType {
            classicalBtn,//经典
            infinBtn,//无限
            storyBtn,//剧情
        }

        /// <summary>
        /// Filled in by InitializeUiEffect with the ParticleCamera object's transform when left
        /// unset.
        /// </summary>
        [HideInInspector]
        public Transform uiParticleParent;
        /// <summary>
        /// Falls back to the BgEffectCamera object found by name; the rain effect is spawned under
        /// it.
        /// </summary>
        [HideInInspector]
        public Transform bgEffectParent;
        /// <summary>
        /// Pooled rain instance, spawned in OnEnable and despawned in OnDisable, so there is one
        /// per enable cycle.
        /// </summary>
        private Transform bgEffect;
        public Button roundBtn;
        public YTDD_GlobalManager globalManager;
        YTDD_MatColorManager colorMgr;
        /// <summary>
        /// Promotion data for the two promo buttons, refetched by CheckSDKButtonStatus; the click
        /// handlers use whatever was fetched last.
        /// </summary>
        welvabex.IPromoteAppData iPromoteAppData_1;
        welvabex.IPromoteAppData iPromoteAppData_2;

        /// <summary>
        /// OnEnable runs before Start on first activation, so globalManager is already set when
        /// Start uses it, and it runs again every time the menu is shown.
        /// </summary>
        void OnEnable () {
            welvabex.LyAnalytics.startLevel ("game_main");
        
            colorMgr = WSingleton<YTDD_MatColorManager>.Instance;

            globalManager = WSingleton<YTDD_GlobalManager>.Instance;

            CheckSDKButtonStatus ();
            
            // The diamond text is only refreshed once user info exists; otherwise it keeps its
            // previous value.
            if (globalManager.dataMgr.UserInfo != null) {
                UpdateDiamondNum ();
                
            }
            InitializeUiEffect ();

            // The polling coroutine runs until OnDisable stops all coroutines, and a new one
            // starts on each enable.
            StartCoroutine (MonitorSignInStatus ());

            globalManager.soundMgr.PlaySfx (YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicMenu.ToString (), true, true);

            // For each flagged skin, the deadline is cleared to an empty string and its
            // SkinUnlockShow_ preference is reset to 0.
            for (int i = 0; i < YTDD_SkinData.skinName.Length; i++) {
                if (WSingleton<LocalDataMgr>.Instance.CheckVideoSkin (YTDD_SkinData.skinName[i])) {

                    WSingleton<LocalDataMgr>.Instance.SetVideoSkinDeadline (YTDD_SkinData.skinName[i], string.Empty);
                    PlayerPrefs.SetInt ("SkinUnlockShow_" + YTDD_SkinData.skinName[i], 0);
                    // If the flagged skin is the one in use, the saved index and the current ball
                    // material, effect material, splash and block particles all fall back to skin
                    // 0. For example, with skin 3 current and flagged, CurrentSkinIndex is saved
                    // as 0 and the resources named after skinName[0] are loaded.
                    if (globalManager.dataMgr.CurrentSkinIndex == i) {
                        PlayerPrefs.SetInt ("CurrentSkinIndex", 0);
                        WSingleton<YTDD_DataManager>.Instance.CurrentBallMat = WSingleton<EvriDor.Managers.YTDD_GlobalManager>.Instance.resMgr.GetMaterial ("PlayerBall/" + YTDD_SkinData.skinName[0]);
                        WSingleton<YTDD_DataManager>.Instance.CurrentBallEffMat = WSingleton<EvriDor.Managers.YTDD_GlobalManager>.Instance.resMgr.GetBallEffMat (YTDD_SkinData.skinName[0]);
                        WSingleton<YTDD_DataManager>.Instance.CurrentBallSplash = WSingleton<EvriDor.Managers.YTDD_GlobalManager>.Instance.resMgr.CreateParticleSystem ("splash_" + YTDD_SkinData.skinName[0]);
                        WSingleton<YTDD_DataManager>.Instance.CurrentBallBloodBlock = WSingleton<EvriDor.Managers.YTDD_GlobalManager>.Instance.resMgr.CreateParticleSystem ("bloodBlock_" + YTDD_SkinData.skinName[0]);
                    }
                }
            }

            // Killing existing tweens first keeps repeated enables from stacking a second endless
            // scale loop on the button.
            roundBtn.transform.DOKill ();
            PlayTweenToBig ();
        }

        /// <summary>
        /// Listeners are added here rather than in OnEnable, so they are registered once instead of
        /// on every re-enable.
        /// </summary>
        void Start () {
            roundBtn.onClick.AddListener (OpenRoundUI);

            // The button that returns to the GameStart scene is hidden when GameManager.data is
            // "0".
            if (GameManager.data == "0") {
                ReturnBtn.gameObject.SetActive (false);
            } else {
                ReturnBtn.gameObject.SetActive (true);
                ReturnBtn.onClick.AddListener (ReturnMainScene);
            }

            //底部按钮监听
            classicalBtn.onClick.AddListener (() => { OnBtnClick (MainBtnType.classicalBtn); });
            infinBtn.onClick.AddListener (() => { OnBtnClick (MainBtnType.infinBtn); });
            storyBtn.onClick.AddListener (() => { OnBtnClick (MainBtnType.storyBtn); });
            settingBtn.onClick.AddListener (() => { settingUI.gameObject.SetActive (true); });
            tipsBtn.onClick.AddListener (() => { HelpUI.gameObject.SetActive (true); });
            skinBtn.onClick.AddListener (() => { skinUI.gameObject.SetActive (true); });
            rankBtn.onClick.AddListener (() => { rankUI.gameObject.SetActive (true); });
            signInBtn.onClick.AddListener (() => {
                signInUI.gameObject.SetActive (true);
                signInUI.isOpenRoundUI = false;
            });
            //榜外链
            PromoBtn_1.onClick.AddListener (() => {
                Dictionary<string, string> tmp = new Dictionary<string, string> ();
                if (iPromoteAppData_1.open ()) {
                    tmp.Add ("success", "1");
                } else {
                    tmp.Add ("success", "0");
                }

                welvabex.LyAnalytics.eventNum ("count_cpht", tmp);
                CheckSDKButtonStatus ();
            });
            PromoBtn_2.onClick.AddListener (() => {
                Dictionary<string, string> tmp = new Dictionary<string, string> ();
                if (iPromoteAppData_2.open ()) {
                    tmp.Add ("success", "1");
                } else {
                    tmp.Add ("success", "0");
                }
                welvabex.LyAnalytics.eventNum ("count_cpht", tmp);
                CheckSDKButtonStatus ();
            });

            btnVideo.onClick.AddListener (() => {
                // Called with whether the rewarded ad could open. Menu music stops only when it
                // did; otherwise a toast is shown.
                welvabex.OpenAdResultCallback callResult = (bool isSucces) => {
                    if (isSucces == true) {
                        WSingleton<YTDD_SoundManager>.Instance.StopSfx (YTDD_SoundManager.AudioSourceType.BgMusic);
                        welvabex.LyAnalytics.eventNum ("count_video_num");
                    } else {
                        welvabex.LyGames.showToast ("暂无视频广告，请稍后再试");
                    }
                };

                // Runs when the ad closes. A full view adds 10 of goods 1001 and shows the count
                // read back from GameRank. Music restarts in either case.
                welvabex.OnAdCloseCallback onAdClose = (bool isRewarded) => {
                    if (isRewarded) {
                        welvabex.GameRank.addSelfGoods (Tools.Tools.mode_id, 1001, 10);
                        diamondNum.text = welvabex.GameRank.getSelfGoods (Tools.Tools.mode_id, 1001).ToString ();
                        welvabex.LyGames.showToast ("成功获得10个钻石");
                    } else {
                        welvabex.LyGames.showToast ("需要看完视频才能获得钻石");
                    }
                    WSingleton<YTDD_SoundManager>.Instance.PlaySfx (YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicMenu.ToString (), true, true);
                };

                welvabex.LyAds.openAd ("home_mfzs", callResult, onAdClose);
            });

            // The share result is reported as success "1" or "0"; on failure a toast is also
            // shown.
            videoShareBtn.onClick.AddListener (() => {
                Dictionary<string, string> tmp = new Dictionary<string, string> ();
                if (welvabex.LyGames.openWhShare ()) {
                    tmp.Add ("success", "1");
                } else {
                    tmp.Add ("success", "0");
                    welvabex.LyGames.showToast ("此功能暂不支持");
                }
                welvabex.LyAnalytics.eventNum ("count_whfx", tmp);
            });

            // Puts the game controller into its normal state, then activates the sign-in panel so
            // CheckAutoPopOut can run on an active object.
            globalManager.gameCtrl.OnNormal ();
            signInUI.gameObject.SetActive (true);
            signInUI.CheckAutoPopOut ();
        }

        /// <summary>
        /// Reuses the camera transforms if they are already assigned. GameObject.Find only returns
        /// active objects, so both cameras must be active when the menu is enabled.
        /// </summary>
        private void InitializeUiEffect () {
            if (uiParticleParent == null) {
                uiParticleParent = GameObject.Find ("ParticleCamera").transform;
            }
            if (bgEffectParent == null) {
                bgEffectParent = GameObject.Find ("BgEffectCamera").transform;
            }
            bgEffect = PathologicalGames.PoolManager.Pools["Particles"].Spawn ("Background_Rain", bgEffectParent);
            // The rain sits 18.5 units along z from its parent camera, with no rotation.
            bgEffect.localPosition = new Vector3 (0, 0, 18.5f);
            bgEffect.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Refreshes the sign-in hint every 5 seconds, so the hint can trail the real sign-in state
        /// by up to 5 seconds.
        /// </summary>
        IEnumerator MonitorSignInStatus () {
            while (true) {
                signInHint.SetActive (welvabex.GameSign.isNeedSign (Tools.Tools.mode_id));
                yield return new WaitForSeconds (5f);
            }
        }

        /// <summary>
        /// A button is hidden immediately only when its source is missing. Otherwise its download
        /// coroutine decides, hiding the button on error or enabling it on success.
        /// </summary>
        void CheckSDKButtonStatus () {
            iPromoteAppData_1 = welvabex.LyGames.fetchPromoteAppData ("1");
            iPromoteAppData_2 = welvabex.LyGames.fetchPromoteAppData ("2");
            string WhIconUrl = welvabex.LyGames.getWhShareIconPath ();
            if (!string.IsNullOrEmpty (WhIconUrl))
                StartCoroutine (CheckSDKButtonCoroutine (videoShareBtn, WhIconUrl));
            else {
                Debug.Log ("Can't get WhShareIconPath. Won't enable corresponding button.");
                videoShareBtn.gameObject.SetActive (false);
            }
            if (iPromoteAppData_1 != null) {
                string iconUrl = iPromoteAppData_1.getIconPath ();
                StartCoroutine (CheckSDKButtonCoroutine (PromoBtn_1, iconUrl));
            } else {
                Debug.Log ("Can't get PromoIconPath. Won't enable corresponding button.");
                PromoBtn_1.gameObject.SetActive (false);
            }
            if (iPromoteAppData_2 != null) {
                string iconUrl = iPromoteAppData_2.getIconPath ();
                StartCoroutine (CheckSDKButtonCoroutine (PromoBtn_2, iconUrl));
            } else {
                Debug.Log ("Can't get PromoIconPath. Won't enable corresponding button.");
                PromoBtn_2.gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// Downloads the icon at url and turns it into a sprite covering the whole texture with a
        /// centred pivot, then sizes the button's Image to it. For example, a 128x64 icon gives a
        /// 128x64 rect with pivot (0.5, 0.5).
        /// </summary>
        IEnumerator CheckSDKButtonCoroutine (Button button, string url) {
            WWW targetFile = new WWW (url);
            yield return new WaitUntil (() => targetFile.isDone);
            // On a download error the button is hidden and the request disposed before the
            // coroutine exits.
            if (!string.IsNullOrEmpty (targetFile.error)) {
                button.gameObject.SetActive (false);
                targetFile.Dispose ();
                yield break;
            }
            Texture2D sourceTexture = targetFile.texture;
            Sprite targetSprite = Sprite.Create (sourceTexture, new Rect (0, 0, sourceTexture.width, sourceTexture.height), new Vector2 (0.5f, 0.5f));
            targetFile.Dispose ();

            Image buttonImage = button.GetComponent<Image> ();
            buttonImage.sprite = targetSprite;
            buttonImage.SetNativeSize ();
            // The enable and its log only happen when the button is not already active in the
            // hierarchy.
            if (!button.gameObject.activeInHierarchy) {
                button.gameObject.SetActive (true);
                Debug.Log (button.name + " enabled.");
            }
        }
        /// <summary>
        /// All three modes share the same start rule. If the energy_income ad is ready,
        /// videoStartUI is shown instead of starting; otherwise the game restarts immediately and
        /// this menu is hidden.
        /// </summary>
        void OnBtnClick (MainBtnType type) {
            switch (type) {
                case MainBtnType.classicalBtn:
                    // IsClassical is set true only here and false for infinite mode; story mode
                    // leaves it as it was.
                    globalManager.IsClassical = true;
                    globalManager.gameCtrl.CurrentGameMode = YTDD_GameController.GameMode.Level;
                    if (isFirstIn) {
                        welvabex.LyAnalytics.startLevel ("level_" + globalManager.dataMgr.CurrentLevelID);
                        isFirstIn = false;
                    }
                    welvabex.LyAnalytics.eventNum ("count_check_mode");

                    if (welvabex.LyAds.isAdReady ("energy_income")) {
                        videoStartUI.gameObject.SetActive (true);
                    } else {
                        globalManager.gameCtrl.OnRestartGame ();
                        this.gameObject.SetActive (false);
                    }
                    break;
                case MainBtnType.infinBtn:
                    globalManager.IsClassical = false;
                    globalManager.gameCtrl.CurrentGameMode = YTDD_GameController.GameMode.Infinite;
                    welvabex.LyAnalytics.eventNum ("count_endless_mode");

                    if (welvabex.LyAds.isAdReady ("energy_income")) {
                        videoStartUI.gameObject.SetActive (true);
                    } else {
                        globalManager.gameCtrl.OnRestartGame ();
                        this.gameObject.SetActive (false);
                    }
                    break;
                case MainBtnType.storyBtn:
                    globalManager.gameCtrl.CurrentGameMode = YTDD_GameController.GameMode.Story;
                    welvabex.LyAnalytics.startLevel ("level_" + 9999); //随意值
                    welvabex.LyAnalytics.eventNum ("count_story_mode");
                    if (welvabex.LyAds.isAdReady ("energy_income")) {
                        videoStartUI.gameObject.SetActive (true);
                    } else {
                        globalManager.gameCtrl.OnRestartGame ();
                        this.gameObject.SetActive (false);
                    }
                    break;

            }
        }

        /// <summary>
        /// The Android back key exits through the game controller.
        /// </summary>
        void Update () {
            if (Application.platform == RuntimePlatform.Android) {
                if (Input.GetKeyDown (KeyCode.Escape)) {
                    globalManager.gameCtrl.OnGameExit ();
                }
            }

            // Ad readiness is polled every frame, so the video button appears or hides as soon as
            // the home_mfzs ad state changes.
            if (welvabex.LyAds.isAdReady ("home_mfzs"))
                btnVideo.gameObject.SetActive (true);
            else
                btnVideo.gameObject.SetActive (false);
        }

        /// <summary>
        /// Reads the count of goods 1001 for the current mode_id from GameRank; the video reward
        /// handler writes the same text directly.
        /// </summary>
        public void UpdateDiamondNum () {
            diamondNum.text = welvabex.GameRank.getSelfGoods (Tools.Tools.mode_id, 1001).ToString ();
        }
        void SetBgMatColor () {
            colorMgr.SetBackgroundColor (true);
            bgController.SetColors (colorMgr.BgTopColor, colorMgr.BgBottomColor);
        }

        /// <summary>
        /// Stops the sign-in poll and any pending icon downloads, and returns the rain effect
        /// spawned in OnEnable to the Particles pool.
        /// </summary>
        void OnDisable () {
            StopAllCoroutines ();
            PathologicalGames.PoolManager.Pools["Particles"].Despawn (bgEffect);
        }
        public void ReturnMainScene () {
            SceneManager.LoadScene ("GameStart");
        }

        /// <summary>
        /// Looks up the child named RoundUI under this menu on every call.
        /// </summary>
        public void OpenRoundUI () {
            transform.Find ("RoundUI").gameObject.SetActive (true);
        }

        //UI弹出动画
        public void PlayTweenToBig () {
            // Scales to 1.1 over 1.5 s. On completion PlayTweenToSmall scales back to 1, and each
            // calls the other, so the pulse loops until DOKill stops it.
            roundBtn.transform.DOScale (1.1f, 1.5f).SetEase (Ease.InOutCirc).OnComplete (() => { PlayTweenToSmall (); }).Play ();
        }
        public void PlayTweenToSmall () {
            roundBtn.transform.DOScale (1f, 1.5f).SetEase (Ease.InOutCirc).OnComplete (() =>

                { PlayTweenToBig (); }).Play ();
        }
    }
}
