/*
 * Lets the player start a game directly or after a rewarded video. Both paths close this panel,
 * call CloseOtherUIForm with the Main type, open the Game form and send the enter-game-mode
 * message. Only the video path sets IsLookAd, and only when the ad closes with a reward.
 */
using welvabex;

/// <summary>
/// 点击开始页面、暂停页面
/// </summary>
public class YJCS_GameStartPanel : BaseUIForm
{
    void Init()
    {
        RegisterBtnEvent("btnVideo", (go) => { BtnVideoClick(); });
        RegisterBtnEvent("btnPlay", (go) => { BtnPlayClick(); });
        RegisterBtnEvent("btnClose", (go) => { CloseUIForm(); });
    }

    public override void Display()
    {
        Init();
        base.Display();
    }
    /// <summary>
    /// 视频开始
    /// </summary>
    private void BtnVideoClick()
    {
        // Shows a toast when the ad fails to open, and the panel stays so the player can still
        // press play.
        OpenAdResultCallback callback = isSucces =>
        {
            if (!isSucces)
            {
                LyGames.showToast("暂无视频广告，请稍后再试");

            }


        };
        OnAdCloseCallback onclose = isReward =>
        {
            if (isReward)
            {
                CloseUIForm();
                CloseOtherUIForm((int)UIFormType.Main);
                OpenUIForm((int)UIFormType.Game);
                MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0f);
                


                YJCS_Singleton<RuntimeData>.Instance.IsLookAd = true;
            }

        };

        LyAds.openAd("start_people_size", callback, onclose);
       
    }
    /// <summary>
    /// 直接开始
    /// </summary>
    void BtnPlayClick()
    {
        CloseUIForm();
        CloseOtherUIForm((int)UIFormType.Main);
        OpenUIForm((int)UIFormType.Game);
        MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0f);
    }
}
