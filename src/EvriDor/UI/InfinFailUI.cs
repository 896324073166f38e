/*
 * Drives the infinite-mode failure panel. Each time it is enabled, it refreshes share-button
 * visibility, rebuilds up to three top entries of the weekly rank from the data manager, and
 * submits the displayed score to the rank service. It also fetches a native ad that decides the
 * button layout, and LoadAds then fills the ad button from the downloaded icon and logo. Start
 * wires the replay, share and full-rank buttons once.
 */
using DATA;
using welvabex;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;
using System;
using System.Collections.Generic;

namespace EvriDor.UI {
    public class InfinFailUI : MonoBehaviour {
        private YTDD_GlobalManager glbMgr;
        private NativeAdData iNativeAdData;
        /// <summary>
        /// Fixed three slots for the rank entries InitRankData creates. They are destroyed and
        /// refilled on every enable.
        /// </summary>
        private GameObject[] items = new GameObject[3];

        public Text scoreTxt;
        public GameObject iconList;
        public GameObject iconItem;
        public Button replayBtn;
        public Button shareBtn;
        public Button showAllRankBtn;

        public Transform BtnLayoutTopPos;
        public Transform BtnLayoutBottonPos;

        public Transform BtnLayout;

        public GameObject AdsBtn;

        void OnEnable() {
            // Fetched only on the first enable and kept afterwards.
            if (glbMgr == null) glbMgr = YTDD_GlobalManager.Instance;
            
            InitData();
            InitRankData();
            // Submits whatever scoreTxt shows at enable time. Nothing in this class sets that
            // text, so it must be filled before the panel is enabled.
            SetUserScore();

            // Uses the same native placement as FailUI, so both panels draw from and refill the
            // same loaded ads.
            iNativeAdData = LyAds.fetchNativeAdData("native_level_fail");
            if (LyAds.getLoadedNativeAdDataCount("native_level_fail") == 0)
                LyAds.loadNativeAdData("native_level_fail", 1);
            
            // With an ad, the button row moves to the bottom anchor; without one it moves to the
            // top anchor. Unlike FailUI, there is no line mask to toggle.
            if (iNativeAdData != null) {
                AdsBtn.SetActive(true);
                BtnLayout.GetComponent<RectTransform>().anchoredPosition = BtnLayoutBottonPos.GetComponent<RectTransform>().anchoredPosition;
                StartCoroutine(LoadAds());
            } else {
                AdsBtn.SetActive(false);
                BtnLayout.GetComponent<RectTransform>().anchoredPosition = BtnLayoutTopPos.GetComponent<RectTransform>().anchoredPosition;
            }
        }

        /// <summary>
        /// Exposure is recorded before the downloads, which run together and are awaited as a pair.
        /// Children 0 to 3 of AdsBtn are the icon, title, description and logo.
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
            AdsBtn.transform.GetChild(1).GetComponent<Text>().text =iNativeAdData.getTitle();
            AdsBtn.transform.GetChild(2).GetComponent<Text>().text = iNativeAdData.getDesc();
            Texture2D logoTexture = targetLogoFile.texture;
            Sprite spLogo = Sprite.Create(logoTexture, new Rect(0, 0, logoTexture.width, logoTexture.height), new Vector2(0.5f, 0.5f));    
            targetFile.Dispose();
            targetLogoFile.Dispose();
            AdsBtn.transform.GetChild(3).GetComponent<Image>().sprite = spLogo;
            // Cleared first because every enable can run this coroutine again, and handlers would
            // otherwise stack up.
            AdsBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            AdsBtn.GetComponent<Button>().onClick.AddListener(()=>{
                iNativeAdData.onClicked();
            });
        }

        void Start() {
            replayBtn.onClick.AddListener(() => {
                if (iNativeAdData != null)
                    iNativeAdData.destroy();
                // Releases the native ad before the restart.
                glbMgr.gameCtrl.OnRestartGame();
            });
            shareBtn.onClick.AddListener(OnShareBtnClicked);
            showAllRankBtn.onClick.AddListener(OpenAllRank);         
        }

        void OpenAllRank() {
            // Opens the full rank view on top, leaving this panel enabled.
            glbMgr.resMgr.rankUIGO.SetActive(true);
        }

        void InitData() {
            shareBtn.gameObject.SetActive(LyShare.isEnableShare()&&LyShare.isSupportShare());
        }

        void OnShareBtnClicked(){
            LyAnalytics.eventNum("share_start");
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
        
        void InitRankData() {
            // items always has three slots, so the previous showing's entries are destroyed before
            // new ones are made, and re-enabling doesn't pile up icons.
            if (items.Length != 0) {// 后台切换场景 重新创建物体
                for (int i = 0; i < items.Length; i++) {
                    Destroy(items[i]);
                }
            }
            List<RankItem> list = glbMgr.dataMgr.WeekRankInfo;
            if (list == null) {
                Debug.Log("WeekRank is null!");
                return;
            }
            int length = list.Count;
            if (length <= 0) return;
            // Caps the list at three: five ranked users give three icons, while two give two.
            if (length > 3) length = 3; // 显示前3名
            RankItem item;
            for (int i = 0; i < length; i++) {
                item = list[i];
                // Each entry is parented under iconList, reset to unit scale and filled through
                // its EndIconUI.
                GameObject obj = GameObject.Instantiate(iconItem, iconList.transform);
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<EndIconUI>().InitData(item);
                items[i] = obj;
            }
        }

        void SetUserScore() {
            // Submits under Tools.mode_id. Return code 0 caches the user's sex, and the name only
            // when it is non-empty, in PlayerPrefs. Code -1 is logged as a network error, 1 as a
            // submit error, and any other code is ignored.
            GameRank.submitRankScore(Tools.Tools.mode_id, scoreTxt.text, (retcode) => {
                if (retcode == 0) {
                    UserInfo info = glbMgr.dataMgr.UserInfo;
                    if (!String.IsNullOrEmpty(info.userName)) {
                        PlayerPrefs.SetString("SET_NAME", info.userName);
                    }
                    PlayerPrefs.SetInt("SET_SEX", info.sex);
                } else if (retcode == -1) {
                    Debug.Log("NETWORK ERROR!!!");
                }
                else if (retcode == 1) {
                    Debug.Log("SUBMIT RANK SCORE ERROR!!!");
                }
            });
        }
    }
}
