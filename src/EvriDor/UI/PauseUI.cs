/*
 * Shows the pause panel. On enable it opens a mode-specific pause ad, disables the level screen's
 * pause button and lays out the buttons around an optional native ad, whose icon, logo, title and
 * description a download coroutine fills in. The three buttons resume, restart or return to the
 * main menu; for level and infinite modes, level-failure or score analytics are sent first. Every
 * click hides the panel, which re-enables the pause button in OnDisable, and destroys the native
 * ad data.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EvriDor.Managers;
using EvriDor.Modules;
using System.Collections.Generic;

namespace EvriDor.UI {
    public class PauseUI : MonoBehaviour, IMsgSender {
        private enum BtnType {
            continueBtn,
            restartBtn,
            backMainBtn
        }

        public LevelUI levelUiScript;
        public Button resumeBtn;
        public Button restartBtn;
        public Button backMainBtn;

        public GameObject Btns;
        public GameObject AdsBtn;
        public GameObject imgLineMask;
        public Transform BtnsTopPos;
        public Transform BtnsBottonPos;
        /// <summary>
        /// Native ad fetched each time the panel opens. It is null when none is loaded, which
        /// selects the layout without the ad.
        /// </summary>
        private welvabex.NativeAdData iNativeAdData;
        private YTDD_GlobalManager glbMgr;

        /// <summary>
        /// glbMgr is set here and also used by the button handlers, which rely on the panel having
        /// been enabled first.
        /// </summary>
        void OnEnable () {

            glbMgr = WSingleton<YTDD_GlobalManager>.Instance;
            if (glbMgr != null) {
                // Level and story modes use the pause ad slot and infinite mode uses the
                // long_pause slot. Each reports its own count event only when the ad opened.
                if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level) {
                    welvabex.LyAds.openAd ("pause", (bool isSuccess) => {
                        if (isSuccess) {
                            welvabex.LyAnalytics.eventNum ("count_pause");
                        }
                    });
                } else if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite) {
                    welvabex.LyAds.openAd ("long_pause", (bool isSuccess) => {
                        if (isSuccess) {
                            welvabex.LyAnalytics.eventNum ("count_long_pause");
                        }
                    });
                } else if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story) {
                    welvabex.LyAds.openAd ("pause", (bool isSuccess) => {
                        if (isSuccess) {
                            welvabex.LyAnalytics.eventNum ("count_story_pause");
                        }
                    });
                }
            }

            // Stops re-pausing while the panel is open; OnDisable turns the button back on.
            levelUiScript.EnablePauseBtn (false);
            iNativeAdData = welvabex.LyAds.fetchNativeAdData ("native_pause");
            // When no native ads are loaded, a load is requested, so a panel opened later may get
            // an ad even if this one did not.
            if (welvabex.LyAds.getLoadedNativeAdDataCount ("native_pause") == 0) {
                welvabex.LyAds.loadNativeAdData ("native_pause");
            }

            // With an ad, the buttons move to the bottom anchor and the line mask hides. Without
            // one, they move to the top anchor and the mask shows.
            if (iNativeAdData != null) {

                AdsBtn.SetActive (true);
                imgLineMask.SetActive (false);

                Btns.GetComponent<RectTransform> ().anchoredPosition = BtnsBottonPos.GetComponent<RectTransform> ().anchoredPosition;

                LoadAds ();
            } else {
                AdsBtn.SetActive (false);
                imgLineMask.SetActive (true);
                Btns.GetComponent<RectTransform> ().anchoredPosition = BtnsTopPos.GetComponent<RectTransform> ().anchoredPosition;

            }
        }

        /// <summary>
        /// Downloads the icon and logo in parallel and waits for both. AdsBtn's children must be,
        /// in order, the icon Image, title Text, description Text and logo Image.
        /// </summary>
        IEnumerator CheckSDKButtonCoroutine () {
            WWW targetFile = new WWW (iNativeAdData.getIconUrl ());
            WWW targetLogoFile = new WWW (iNativeAdData.getLogoUrl ());

            yield return new WaitUntil (() => targetFile.isDone && targetLogoFile.isDone);
            Texture2D sourceTexture = targetFile.texture;
            Sprite targetSprite = Sprite.Create (sourceTexture, new Rect (0, 0, sourceTexture.width, sourceTexture.height), new Vector2 (0.5f, 0.5f));
            AdsBtn.transform.GetChild (0).GetComponent<Image> ().sprite = targetSprite;
            AdsBtn.transform.GetChild (1).GetComponent<Text> ().text = iNativeAdData.getTitle ();
            AdsBtn.transform.GetChild (2).GetComponent<Text> ().text = iNativeAdData.getDesc ();

            Texture2D sourceLogoTexture = targetLogoFile.texture;
            Sprite targetLogoSprite = Sprite.Create (sourceLogoTexture, new Rect (0, 0, sourceLogoTexture.width, sourceLogoTexture.height), new Vector2 (0.5f, 0.5f));
            targetFile.Dispose ();
            targetLogoFile.Dispose ();
            AdsBtn.transform.GetChild (3).GetComponent<Image> ().sprite = targetLogoSprite;
        }

        /// <summary>
        /// Reports the exposure and starts filling the ad view. Listeners are cleared first, so
        /// reopening the panel leaves exactly one click handler.
        /// </summary>
        void LoadAds () {
            welvabex.LyAnalytics.eventNum ("count_native_pause");
            iNativeAdData.onExposured ();
            StartCoroutine (CheckSDKButtonCoroutine ());
            AdsBtn.GetComponent<Button> ().onClick.RemoveAllListeners ();
            AdsBtn.GetComponent<Button> ().onClick.AddListener (() => {
                iNativeAdData.onClicked ();
            });
        }

        void Start () {
            InitEvent ();
        }

        /// <summary>
        /// Clearing before adding keeps each button at exactly one handler even if this runs again.
        /// </summary>
        void InitEvent () {
            resumeBtn.onClick.RemoveAllListeners ();
            restartBtn.onClick.RemoveAllListeners ();
            backMainBtn.onClick.RemoveAllListeners ();

            resumeBtn.onClick.AddListener (() => { OnBtnClicked (PauseUI.BtnType.continueBtn); });
            restartBtn.onClick.AddListener (() => { OnBtnClicked (PauseUI.BtnType.restartBtn); });
            backMainBtn.onClick.AddListener (() => { OnBtnClicked (PauseUI.BtnType.backMainBtn); });
        }

        /// <summary>
        /// Restart and return send analytics only in level and infinite modes; story mode sends
        /// none.
        /// </summary>
        void OnBtnClicked (PauseUI.BtnType type) {
            switch (type) {
                case PauseUI.BtnType.continueBtn:
                    glbMgr.gameCtrl.OnPlayGame ();
                    break;
                case PauseUI.BtnType.restartBtn:
                    if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level) {
                        // Level mode reports failure of the current level, passing the player
                        // score as a string.
                        welvabex.LyAnalytics.failLevel ("level_" + glbMgr.dataMgr.CurrentLevelID, glbMgr.PlayerScore + "");
                    } else if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite) {
                        // Infinite mode sends PlayerIniScore as a string field, with PlayerIniTime
                        // cast to int as the event value.
                        Dictionary<string, string> gameScoreEvent = new Dictionary<string, string> () {
                            { "score", glbMgr.PlayerIniScore+"" }
                        };

                        welvabex.LyAnalytics.eventValue ("game_score", gameScoreEvent, (int)glbMgr.PlayerIniTime);
                    }

                    glbMgr.gameCtrl.OnRestartGame ();
                    break;
                case PauseUI.BtnType.backMainBtn:
                    if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level) {
                        welvabex.LyAnalytics.failLevel ("level_" + glbMgr.dataMgr.CurrentLevelID, glbMgr.PlayerScore + "");
                    } else if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Infinite) {

                        Dictionary<string, string> gameScoreEvent = new Dictionary<string, string> () {
                            { "score", glbMgr.PlayerIniScore+"" }
                        };

                        welvabex.LyAnalytics.eventValue ("game_score", gameScoreEvent, (int)glbMgr.PlayerIniTime);
                    }

                    // Swaps the level UI for the main UI, then returns the controller to its
                    // normal state.
                    glbMgr.resMgr.levelUIGO.SetActive (false);
                    glbMgr.resMgr.mainUIGO.SetActive (true);
                    glbMgr.gameCtrl.OnNormal ();
                    break;
            }
            // Deactivating triggers OnDisable, which re-enables the level screen's pause button,
            // before the native ad data is destroyed.
            this.gameObject.SetActive (false);

            if (iNativeAdData != null) {
                iNativeAdData.destroy ();
            }
        }

        void OnDisable () {
            levelUiScript.EnablePauseBtn (true);
        }
    }
}
