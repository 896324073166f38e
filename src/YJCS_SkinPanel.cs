/*
 * Skin unlock form. On Display it turns the best "all" rank score into unlock counts, one per 50
 * points not yet converted. It shows score progress and the remaining count, with both unlock
 * buttons hidden until a list item click fills currentPanelSkinID and skinItemCol and reveals
 * them. The count button spends one stored unlock, and the video button unlocks after a rewarded
 * ad. Both paths mark the skin owned, equip and save it, refresh the item and send the role-change
 * message.
 */
using UnityEngine;
using UnityEngine.UI;
using welvabex;

public class YJCS_SkinPanel : BaseUIForm
{
    private const string GAME_ID = "yjcc";
    private const int UNLOCK_COUNT_GOODS = 3000;
    private const int SCORE_GOODS = 5000;
    private const int UNLOCK_SCORE = 50;
    private const string AD_UNLOCK_ID = "skin_unlock";

    public int currentPanelSkinID;
    public YJCS_SkinItemCol skinItemCol;
    public Text txtCount;
    public Text txtScore;
    public Image imgSld;

    private GameObject btnFree;
    private GameObject btnNow;

    private int maxScore;

    private void Awake()
    {
        btnFree = GetUIObj("imgBg/btnGrids/btnFree");
        btnNow = GetUIObj("imgBg/btnGrids/btnNow");

        // 注册按钮事件
        RegisterBtnEvent("btnClose", go => CloseUIForm());
        RegisterBtnEvent("imgBg/btnGrids/btnFree", go => BtnFreeClick());
        RegisterBtnEvent("imgBg/btnGrids/btnNow", go => BtnNowVideoClick());
    }

    private void BtnFreeClick()
    {
        // 没有解锁这个皮肤、你解锁的次数不等于0
        if (GameRank.getSelfGoods(GAME_ID, currentPanelSkinID, 0) == 0 && GameRank.getSelfGoods(GAME_ID, UNLOCK_COUNT_GOODS, 0) > 0)
        {
            // Ownership is granted only after useSelfGoods reports one unlock taken; on false
            // nothing changes.
            if (GameRank.useSelfGoods(GAME_ID, UNLOCK_COUNT_GOODS, 1, 0))
            {
                print("解锁成功,购买次数减一");
                // 更改本地信息
                GameRank.setSelfGoods(GAME_ID, currentPanelSkinID, 1);
                GameKernel.GetDataCenter().SkinData.CurSkinId = currentPanelSkinID;

                btnFree.SetActive(false);
                btnNow.SetActive(false);
                skinItemCol.UpdateSelfInfo();
                txtCount.text = GameRank.getSelfGoods(GAME_ID, UNLOCK_COUNT_GOODS, 0) + "次";
                GameKernel.GetDataCenter().SaveCurSelectSkin(currentPanelSkinID);

                // 发送消息 执行皮肤改变
                MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId, 0.0f);
            }
            else
            {
                print("解锁失败");
            }
        }
    }

    private void BtnNowVideoClick()
    {

        // 如果失败
        OpenAdResultCallback oarc = new OpenAdResultCallback(delegate (bool isSucces)
        {
            if (!isSucces)
            {
                LyGames.showToast("暂无视频广告，请稍后再试");
            }
        });

        // 关闭时
        OnAdCloseCallback adcb = new OnAdCloseCallback(delegate (bool isReward)
        {
            // Only a close that reports a reward unlocks; no unlock count is spent on this path.
            if (isReward)
            {
                // 向SDK提交
                GameRank.setSelfGoods(GAME_ID, currentPanelSkinID, 1);
                // 更改本地信息
                GameKernel.GetDataCenter().SkinData.CurSkinId = currentPanelSkinID;

                btnFree.SetActive(false);
                btnNow.SetActive(false);
                skinItemCol.UpdateSelfInfo();
                GameKernel.GetDataCenter().SaveCurSelectSkin(currentPanelSkinID);

                // 发送消息 执行皮肤改变
                MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId, 0.0f);
            }
        });
        // 播放
        LyAds.openAd(AD_UNLOCK_ID, oarc, adcb);
    }

    private void Init()
    {
        if (GameRank.getSelfRankScore(GAME_ID, "all") == null)
        {
            maxScore = 0;
        }
        else
        {
            // A null score counts as 0, and a string that fails to parse also leaves maxScore at
            // 0.
            int.TryParse(GameRank.getSelfRankScore(GAME_ID, "all"), out maxScore);
        }
        // Goods 5000 stores the score already converted, rounded down to a multiple of 50.
        // Example: best 130 with 50 stored gives (130-50)/50 = 1 new unlock and stores 100.
        // Reopening with 130 gives (130-100)/50 = 0.
        if (maxScore >= UNLOCK_SCORE)
        {
            int unLockNum = (maxScore - GameRank.getSelfGoods(GAME_ID, SCORE_GOODS, 0))
                            / UNLOCK_SCORE;
            if (unLockNum > 0 && maxScore > GameRank.getSelfGoods(GAME_ID, SCORE_GOODS, 0))
                GameRank.setSelfGoods(GAME_ID, SCORE_GOODS, (maxScore / UNLOCK_SCORE) * UNLOCK_SCORE);
            GameRank.addSelfGoods(GAME_ID, UNLOCK_COUNT_GOODS, unLockNum, 0);
        }
        else
        {
            // Below 50 points the unlock count is reset to zero.
            GameRank.setSelfGoods(GAME_ID, UNLOCK_COUNT_GOODS, 0);
        }

        // The target is the next multiple of 50 above the score. 130 shows "130/150" and fills
        // 130/150 ≈ 0.87, while exactly 100 shows "100/150".
        txtScore.text = maxScore + "/" + ((maxScore / UNLOCK_SCORE + 1) * UNLOCK_SCORE);
        imgSld.fillAmount = (float)maxScore / (float)((maxScore / UNLOCK_SCORE + 1) * UNLOCK_SCORE);
        txtCount.text = GameRank.getSelfGoods(GAME_ID, UNLOCK_COUNT_GOODS, 0) + "次";
        btnFree.SetActive(false);
        btnNow.SetActive(false);
    }

    public override void Display()
    {
        Init();
        base.Display();
    }
}
