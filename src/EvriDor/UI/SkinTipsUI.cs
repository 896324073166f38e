/*
 * Shows the icon, the unlock condition and the owned state of one skin from the skin list, and can
 * unlock that skin by playing a rewarded ad. Init reads the item's state from the SkinUI on
 * resMgr.skinUIGO, so that list must already hold its spawned items, and glbMgr must already be
 * set by OnEnable. A rewarded ad marks the skin as shown, starts its timed use, selects it and
 * refreshes the matching list item.
 */
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Managers;

namespace EvriDor.UI
{
    public class SkinTipsUI : MonoBehaviour
    {

        public Text descText;
        public Button closeBtn;
        public RawImage hasGet;
        public RawImage icon;

        private YTDD_GlobalManager glbMgr;
        private bool hasGetSkin;
        private int curIndex;
        private YTDD_SkinData.ItemShowType curItemType;

        public Button limitSkinBtn;
        void OnEnable()
        {
            if (glbMgr == null)
            {
                glbMgr = YTDD_GlobalManager.Instance;
            }
        }

        // Use this for initialization
        void Start()
        {
            closeBtn.onClick.AddListener(() =>
            {
                this.gameObject.SetActive(false);
            });
            limitSkinBtn.onClick.AddListener(UnlockSkinByVideo);
        }

        /// <summary>
        /// idx indexes both SkinUI.items and YTDD_SkinData.skinName and conditionsChn, so it must
        /// be valid for all three.
        /// </summary>
        public void Init(int idx)
        {
            curIndex = idx;
            curItemType = glbMgr.resMgr.skinUIGO.GetComponent<SkinUI>().items[curIndex].GetComponent<YTDD_SkinItem>().curType;
            hasGetSkin = (curItemType == YTDD_SkinData.ItemShowType.HasGet);
            hasGet.gameObject.SetActive(hasGetSkin);
            SetIcon();
            SetDescText();
            // The ad button appears only for a skin the player does not own and only when an ad is
            // ready right now.
            if (welvabex.LyAds.isAdReady("skin_unlock") && !hasGetSkin)
            {
                limitSkinBtn.gameObject.SetActive(true);
            }
            else
            {
                limitSkinBtn.gameObject.SetActive(false);
            }
        }

        void SetIcon()
        {
            icon.texture = glbMgr.resMgr.CreateTextureObj("choose_skin_" + YTDD_SkinData.skinName[curIndex]);
        }
        void SetDescText()
        {
            descText.text = YTDD_SkinData.conditionsChn[curIndex];
        }

        void UnlockSkinByVideo()
        {
            welvabex.OpenAdResultCallback callBack = isSucces => {
                if (!isSucces)
                {
                    welvabex.LyGames.showToast("暂无视频广告，请稍后再试");
                    return;
                }
                YTDD_SoundManager.Instance.StopSfx(YTDD_SoundManager.AudioSourceType.BgMusic);
            };
            welvabex.OnAdCloseCallback adCloseCallback = isReward => {
                if (isReward)
                {
                    // Sets the same flags the prize wheel sets for a won skin, then makes this
                    // skin the current one and redraws its item in the list before closing.
                    LocalDataMgr.Instance.SetVideoSkinTime(YTDD_SkinData.skinName[curIndex]);
                    PlayerPrefs.SetInt("SkinUnlockShow_" + YTDD_SkinData.skinName[curIndex], 1);
                    glbMgr.dataMgr.CurrentSkinIndex = curIndex;
                    glbMgr.resMgr.skinUIGO.GetComponent<SkinUI>().items[curIndex].GetComponent<YTDD_SkinItem>().HasGetShow();
                    glbMgr.resMgr.skinUIGO.GetComponent<SkinUI>().items[curIndex].GetComponent<YTDD_SkinItem>().RefreshState();
                    this.gameObject.SetActive(false);
                }
                YTDD_SoundManager.Instance.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.BgMusicMenu.ToString(),true, true);
            };
            welvabex.LyAds.openAd("skin_unlock", callBack, adCloseCallback);
        }
    }
}
