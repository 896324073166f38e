/*
 * Runs the level-end screen each time its object is enabled. The first enable loads the win and
 * story result textures; after that the current game mode picks either the normal display (random
 * win picture, win sound, rating prompt reset) or the story display (pass or fail picture, diamond
 * count, share button). A failed story level also fetches a native ad, moves the button row to fit
 * it and downloads the ad's images in a coroutine. Close and restart release that ad before hiding
 * the screen, and OnDisable hides both result views so the next enable starts blank.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using EvriDor.Managers;
using EvriDor.UI;
using welvabex;

public class WinUI : MonoBehaviour
{
    #region User Variable Declear

    public GameObject endUI_Story;
    public Text diamondNum;
    public RawImage statusImage;
    public Button shareButton;
    public GameObject commentTip;
    public Button denyButton;
    public Button acceptButton;
    public LevelUI levelUIScript;
    public RawImage winImage;
    /// <summary>
    /// Count of numbered win textures to load; the default 5 loads "success_1" to "success_5".
    /// </summary>
    public int spriteAmount = 5;

    #endregion

    #region Private Declear

    YTDD_GlobalManager glbMgr;
    YTDD_ResourcesManager resourcesManager;
    private List<Texture> winSprites;
    private List<Texture> endImages_Story;
    /// <summary>
    /// Textures are loaded on the first enable only, and the same lists are reused on every later
    /// showing.
    /// </summary>
    private bool isSpritesLoaded = false;

    #endregion

    #region Properties
    /// <summary>
    /// Reset to false on each normal-mode showing and set to true once the player accepts or
    /// declines the rating prompt.
    /// </summary>
    public bool IsCommentTipClosed
    {
        get;
        set;
    }
    #endregion

    #region Methods Declear

    private void OnEnable()
    {
        glbMgr = YTDD_GlobalManager.Instance;
        resourcesManager = YTDD_ResourcesManager.Instance;

        if (!isSpritesLoaded)
        {
            LoadTextures();
            isSpritesLoaded = true;
        }

        // In any other game mode neither view is shown, and the screen stays empty.
        if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Level)
        {
            DisplayUI_Level();
        }
        else if (glbMgr.gameCtrl.CurrentGameMode == YTDD_GameController.GameMode.Story)
        {
            DisplayUI_Story();
        }
    }

    void LoadTextures()
    {
        winSprites = new List<Texture>();
        for (int i = 0; i < spriteAmount; i++)
        {
            // i + 1 makes the texture names start at 1, not 0.
            winSprites.Add(resourcesManager.CreateTextureObj("success_" + (i + 1)));
        }
        endImages_Story = new List<Texture>();
        // The order matters: DisplayUI_Story reads index 0 for a pass and index 1 for a failure.
        endImages_Story.Add(resourcesManager.CreateTextureObj("storyMode_Success"));
        endImages_Story.Add(resourcesManager.CreateTextureObj("storyMode_Failure"));
    }

    void DisplayUI_Level()
    {
        SetRandomWinSprite();
        glbMgr.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.BgMusic, YTDD_SoundManager.Clips.GameWinNormal.ToString(), false);
        IsCommentTipClosed = false;
    }

    public Transform BtnLayoutTopPos;// 按钮正常高度
    public Transform BtnLayoutBottonPos;// 按钮对齐广告位高度
    public Transform BtnLayout;// 按钮位置偏移
    public GameObject AdsBtn;//广告位
    /// <summary>
    /// Set only when a failed story level fetches an ad; kept in a field so the close and restart
    /// buttons can destroy it.
    /// </summary>
    private NativeAdData iNativeAdData;
    void DisplayUI_Story()
    {
        // 判断关卡是否完成
        if (glbMgr.playerScript.IsLevelPass)
        {
            statusImage.texture = endImages_Story[0];
        }
        else
        {
            statusImage.texture = endImages_Story[1];
            //广告
            iNativeAdData = LyAds.fetchNativeAdData("native_level_fail");

            // If no loaded ad is left after the fetch, one more is requested for this placement.
            if (LyAds.getLoadedNativeAdDataCount("native_level_fail") == 0)
            {
                LyAds.loadNativeAdData("native_level_fail", 1);
            }

            if (iNativeAdData != null)
            {
                AdsBtn.SetActive(true);
                // With an ad present, the button row moves down to the ad-aligned position;
                // without one, it goes back to the normal top position, so a reused screen never
                // keeps the previous layout.
                BtnLayout.GetComponent<RectTransform>().anchoredPosition = BtnLayoutBottonPos.GetComponent<RectTransform>().anchoredPosition;
                StartCoroutine(LoadAds());
            }
            else
            {
                AdsBtn.SetActive(false);
                BtnLayout.GetComponent<RectTransform>().anchoredPosition = BtnLayoutTopPos.GetComponent<RectTransform>().anchoredPosition;
            }
        }
        // Shown for both passed and failed story levels.
        diamondNum.text = "x" + glbMgr.playerScript.CurrentCollectedDiamond;
        // The share button appears only when sharing is both enabled and supported.
        shareButton.gameObject.SetActive(LyShare.isEnableShare() && welvabex.LyShare.isSupportShare());
        endUI_Story.SetActive(true);
    }
    IEnumerator LoadAds()
    {

        // The analytics event and the exposure report are sent before the images download, so they
        // count even if a download stalls.
        welvabex.LyAnalytics.eventNum("count_native_level_fail");
        iNativeAdData.onExposured();


        var targetFile = new WWW(iNativeAdData.getIconUrl());
        var targetLogoFile = new WWW(iNativeAdData.getLogoUrl());

        // Waits for both downloads together so the icon, text and logo are all filled in during
        // the same frame.
        yield return new WaitUntil(() => targetFile.isDone && targetLogoFile.isDone);
        var texture = targetFile.texture;
        Sprite sprite = Sprite.Create(texture, new UnityEngine.Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // The ad button's children are expected in this order: 0 icon, 1 title, 2 description, 3
        // logo. The sprites use the full texture with a centred pivot.
        AdsBtn.transform.GetChild(0).GetComponent<Image>().sprite = sprite;//第一个是图标
        AdsBtn.transform.GetChild(1).GetComponent<Text>().text = iNativeAdData.getTitle();
        AdsBtn.transform.GetChild(2).GetComponent<Text>().text = iNativeAdData.getDesc();

        var textureLogo = targetLogoFile.texture;
        Sprite spriteLogo = Sprite.Create(textureLogo, new UnityEngine.Rect(0, 0, textureLogo.width, textureLogo.height), new Vector2(0.5f, 0.5f));
        targetFile.Dispose();
        targetLogoFile.Dispose();
        AdsBtn.transform.GetChild(3).GetComponent<Image>().sprite = spriteLogo;//广告logo

        // Clearing old listeners first stops repeated showings from stacking several click
        // handlers on the same button.
        AdsBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        AdsBtn.GetComponent<Button>().onClick.AddListener(() => 
        {
            iNativeAdData.onClicked();//广告页面跳转
        });
    }
    void SetRandomWinSprite()
    {
        // The integer Random.Range excludes its upper bound, so with 5 textures the index is 0 to
        // 4.
        Texture winSprite = winSprites[Random.Range(0, winSprites.Count)];
        winImage.texture = winSprite;
        // Resizes the RawImage to the chosen texture's pixel size, because the win pictures may
        // differ in size.
        winImage.SetNativeSize();
        winImage.gameObject.SetActive(true);
    }

    public void EnableCommentTip(bool isEnable)
    {
        commentTip.SetActive(isEnable);
    }

    public void DenyRating()
    {
        EnableCommentTip(false);
        IsCommentTipClosed = true;
    }

    public void AcceptRating()
    {
        YTDD_DataManager.allowAwakenAds = false;
        // The skin unlock is saved and shown only inside the callback, after the comment page has
        // opened. The prompt itself closes right away.
        welvabex.LyGames.openComment(delegate
        {
            Debug.Log("Market for rating jumped.");

            PlayerPrefs.SetInt("SkinUnlockShow_Minions", 1);
            levelUIScript.DisplaySkinUnlock("Minions");
        });
        EnableCommentTip(false);
        IsCommentTipClosed = true;
    }

    #region Button Methods

    public void OnCloseBtnClicked()
    {
        // Closing hides the level UI, shows the main UI and returns the game controller to its
        // normal state.
        glbMgr.resMgr.levelUIGO.SetActive(false);
        glbMgr.resMgr.mainUIGO.SetActive(true);
        glbMgr.gameCtrl.OnNormal();

        if (iNativeAdData != null)
        {
            
            iNativeAdData.destroy();//清除缓存
        }

        // Deactivating this object runs OnDisable, which hides the result views.
        this.gameObject.SetActive(false);
    }

    public void OnRestartButton()
    {
        glbMgr.gameCtrl.OnRestartGame();

        if (iNativeAdData != null)
        {
            iNativeAdData.destroy();//清除缓存
        }

        this.gameObject.SetActive(false);
    }

    public void OnShareBtnClicked()
    {
        LyAnalytics.eventNum("share_start");

        // The result arrives later through the callback. Each outcome shows a toast, only success
        // is counted in analytics, and any other result shows the reason it reports.
        LyShare.quickShare(delegate (ShareResponse shareResponse)
        {
            // 分享不是直接的结果
            switch (shareResponse.shareResult)
            {
                case ShareResult.Success:
                    LyGames.showToast("分享成功");
                    LyAnalytics.eventNum("share_suces");
                    break;
                case ShareResult.Fail:
                    LyGames.showToast("分享失败");
                    break;
                case ShareResult.Cancel:
                    LyGames.showToast("分享取消");
                    break;
                default:
                    LyGames.showToast(shareResponse.reason);
                    break;
            }
        });
    }
    #endregion

    void OnDisable()
    {
        // Hides both result views so the next enable shows only the view for the current mode.
        winImage.gameObject.SetActive(false);
        endUI_Story.SetActive(false);
    }

    #endregion
}
