/*
 * Drives the end-of-game failure panel. Each time it is enabled, OnEnable fills the score and
 * best-score texts for the current mode, tells the game controller the game has ended, plays the
 * fail sound and may open an interstitial ad. It also fetches a native ad, and whether one exists
 * decides the button layout. LoadAds then downloads that ad's icon and logo and wires the ad
 * button. Start wires the buttons once, and both replay and close destroy the fetched native ad
 * before leaving.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;

namespace EvriDor.UI {
    public class FailUI : MonoBehaviour {

        /// <summary>
        /// Assigned in OnEnable, which runs before Start, so the listeners added in Start find it
        /// set when they are clicked.
        /// </summary>
        private YTDD_GlobalManager glbMgr;
        private UserInfo userInfo;
        public Text score;
        public Text highScoreTxt;
        public Button closeBtn;
        public Button replayBtn;
        public Button shareBtn;

        public GameObject infinEnd;
        public GameObject classicEnd;

        public Transform BtnLayoutTopPos;
        public Transform BtnLayoutBottonPos;

        public Transform BtnLayout;

        public GameObject AdsBtn;
        public GameObject imgLineMask;

        /// <summary>
        /// Refetched on every enable and null when no ad was loaded. Replay and close destroy it.
        /// </summary>
        private NativeAdData iNativeAdData;

        void Start () {
            closeBtn.onClick.AddListener(OnCloseBtnClicked);
            // Releases the native ad before restarting, matching the close path.
            replayBtn.onClick.AddListener(() => {
                if (iNativeAdData != null)
                    iNativeAdData.destroy();
                glbMgr.gameCtrl.OnRestartGame();
                });
            shareBtn.onClick.AddListener(OnShareBtnClicked);
        }

        void OnEnable() {
            glbMgr = YTDD_GlobalManager.Instance;
            userInfo = glbMgr.dataMgr.UserInfo;
            classicEnd.SetActive(false);
            infinEnd.SetActive(false);
            if (glbMgr != null) {
                // Level mode shows PlayerScore and PlayerHighestScore with the classic block.
                // Infinite mode shows PlayerIniScore with the infinite block. Both blocks were
                // hidden just above, so Story mode shows neither.
                if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level) {
                    score.text = glbMgr.PlayerScore.ToString();
                    highScoreTxt.text = string.Format("历史最高分 {0}", glbMgr.PlayerHighestScore);
                    classicEnd.SetActive(true);
                } else if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite) {
                    score.text = glbMgr.PlayerIniScore.ToString();
                    // With a loaded user record the best score comes from its score_all field;
                    // without one, the locally held PlayerIniHighScr is used.
                    if (userInfo == null) {
                        highScoreTxt.text = string.Format("历史最高分 {0}", glbMgr.PlayerIniHighScr);
                    } else {
                        highScoreTxt.text = string.Format("历史最高分 {0}", glbMgr.dataMgr.UserInfo.score_all);
                    }
                    infinEnd.SetActive(true);
                } else if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story) {
                    Debug.Log("StoryMode ending shouldn't go to here.");
                }
                // Called for every mode once the texts are set.
                glbMgr.gameCtrl.OnGameEnd();
                glbMgr.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.GameFailNormal.ToString(), false);
                // The interstitial placement depends on the mode. An ad opens only if the SDK
                // reports it ready, and its counter event is recorded only when opening succeeds.
                // Nothing is requested here when the ad isn't ready.
                if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level) {
                    if(LyAds.isAdReady("level_fail")){
                        LyAds.openAd("level_fail",(bool isSuccess)=>{
                            if (isSuccess){
                                // 插屏统计
                                LyAnalytics.eventNum("count_level_fail");
                            }
                        },null);
                    }
                } else if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite) {
                    if(LyAds.isAdReady("long_level_fail")){
                        LyAds.openAd("long_level_fail",(bool isSuccess)=>{
                            if (isSuccess){
                                LyAnalytics.eventNum("count_long_level_fail");
                            }
                        },null);    
                    }
                }
            }
            // The share button shows only when sharing is both enabled and supported. All three
            // button scales are reset to 1 on every enable, so each showing starts from unit scale
            // whatever scale they were left at.
            shareBtn.gameObject.SetActive(LyShare.isEnableShare()&&LyShare.isSupportShare());
            shareBtn.transform.localScale = new Vector3(1,1,1);
            replayBtn.transform.localScale = new Vector3(1,1,1);
            closeBtn.transform.localScale = new Vector3(1,1,1);
            
            // Takes an already loaded native ad. If the placement then reports zero loaded ads,
            // one more is requested, but that request doesn't affect this showing.
            iNativeAdData = LyAds.fetchNativeAdData("native_level_fail");
            if (LyAds.getLoadedNativeAdDataCount("native_level_fail") == 0)
                LyAds.loadNativeAdData("native_level_fail", 1);
            
            // With an ad, the ad button is shown, the line mask hidden and the button row moved to
            // the bottom anchor. Without one, the reverse is done and the row sits at the top
            // anchor.
            if (iNativeAdData != null) {
                AdsBtn.SetActive(true);
                imgLineMask.SetActive(false);
                BtnLayout.GetComponent<RectTransform>().anchoredPosition = BtnLayoutBottonPos.GetComponent<RectTransform>().anchoredPosition;
                StartCoroutine(LoadAds());
            } else {
                AdsBtn.SetActive(false);
                imgLineMask.SetActive(true);
                BtnLayout.GetComponent<RectTransform>().anchoredPosition = BtnLayoutTopPos.GetComponent<RectTransform>().anchoredPosition;
            }
        }

        /// <summary>
        /// Records exposure before downloading anything. Both downloads start together and the
        /// coroutine waits until both are done. AdsBtn children are used by index: 0 is the icon
        /// image, 1 the title, 2 the description and 3 the logo image.
        /// </summary>
        System.Collections.IEnumerator LoadAds() {
            LyAnalytics.eventNum("count_native_level_fail");
            iNativeAdData.onExposured();
            WWW targetFile  = new WWW(iNativeAdData.getIconUrl());
            WWW targetLogoFile  = new WWW(iNativeAdData.getLogoUrl());
            yield return new WaitUntil(()=> targetFile.isDone && targetLogoFile.isDone);
            Texture2D tempTexture = targetFile.texture;
            Sprite sp = Sprite.Create(tempTexture, new Rect(0, 0, tempTexture.width, tempTexture.height), new Vector2(0.5f, 0.5f));    
            AdsBtn.transform.GetChild(0).GetComponent<Image>().sprite = sp;
            AdsBtn.transform.GetChild(1).GetComponent<Text>().text = iNativeAdData.getTitle();
            AdsBtn.transform.GetChild(2).GetComponent<Text>().text =  iNativeAdData.getDesc();
            Texture2D logoTexture = targetLogoFile.texture;
            Sprite spLogo = Sprite.Create(logoTexture, new Rect(0, 0, logoTexture.width, logoTexture.height), new Vector2(0.5f, 0.5f));    
            targetFile.Dispose();
            targetLogoFile.Dispose();
            AdsBtn.transform.GetChild(3).GetComponent<Image>().sprite = spLogo;
            // OnEnable can start this coroutine on every showing. Clearing listeners first keeps
            // click handlers from stacking up.
            AdsBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            AdsBtn.GetComponent<Button>().onClick.AddListener(()=>{
                iNativeAdData.onClicked();
            });
        }

        /// <summary>
        /// Returns to the main UI: hides the level UI, shows the main UI, puts the controller back
        /// to normal, releases the native ad and hides this panel.
        /// </summary>
        void OnCloseBtnClicked() {
            glbMgr.resMgr.levelUIGO.SetActive(false);
            glbMgr.resMgr.mainUIGO.SetActive(true);
            glbMgr.gameCtrl.OnNormal();
            if (iNativeAdData != null) {
                iNativeAdData.destroy();
            }
            gameObject.SetActive(false);
        }

        void OnShareBtnClicked(){
            LyAnalytics.eventNum("share_start");
            // The callback maps the share result to a toast. Only success also records the
            // share_suces event, and any result outside the three known ones shows the response's
            // own reason text.
            LyShare.quickShare((ShareResponse shareResponse) =>{
                switch (shareResponse.shareResult){
                    case ShareResult.Success:{
                        LyGames.showToast("分享成功");
                        LyAnalytics.eventNum("share_suces");
                        break;
                    }
                    case ShareResult.Fail:{
                        LyGames.showToast("分享失败");
                        break;
                    }
                    case ShareResult.Cancel:{
                        LyGames.showToast("分享取消");
                        break;
                    }
                    default:{
                        LyGames.showToast(shareResponse.reason);
                        break;
                    }
                }
            });
        }
        #region public methods
        /// <summary>
        /// Lets other code show or hide the close button. OnEnable doesn't touch its visibility.
        /// </summary>
        public void EnableCloseBtn(bool isEnable) {
            closeBtn.gameObject.SetActive(isEnable);
        }
        #endregion
    }
}
