/*
 * Pause menu form. Each time it opens it requests the "pause" ad. Its three buttons resume play,
 * restart the mode through the loading form, or return to the main form, each by sending a
 * dispatcher message and then closing or opening forms by ids taken from UIFormType values.
 */
using welvabex;

public class PausePanel : BaseUIForm
{
    private const string AD_PAUSE_ID = "pause";
    private const int IN_GAME_PANEL_FORM_ID = (int)UIFormType.Game;
    private const int LOADING_PANEL_FORM_ID = (int)UIFormType.Loading;
    private const int MAIN_PANEL_FORM_ID = (int)UIFormType.Main;

    private void Awake()
    {
        RegisterBtnEvent("imgBg/btnContinue", go => BtnContinueClick());
        RegisterBtnEvent("imgBg/btnReplay", go => BtnReplayClick());
        RegisterBtnEvent("imgBg/btnBackMainPage", go => BtnBackMainPageClick());
    }
    
    /// <summary>
    /// Display calls this, so the ad request repeats every time the pause form opens. The
    /// open-result callback ignores its outcome, and no close callback is passed.
    /// </summary>
    private void Init()
    {
        // 打开广告
        LyAds.openAd(AD_PAUSE_ID, (isSuccess) => { }, null);
    }

    public override void Display()
    {
        Init();
        base.Display();
    }

    private void BtnContinueClick()
    {
        // 继续游戏
        MessageDispatcher.SendMessage("CommonState_ResumeGame",0.0f);
        // 关闭自身
        CloseUIForm();
    }

    private void BtnReplayClick()
    {
        // 发送‘重新开始’消息
        MessageDispatcher.SendMessage("BrawlModeEntityState_RestartGameMode", 0.0f);
        CloseUIForm();
        CloseOtherUIForm(IN_GAME_PANEL_FORM_ID);
        LoadingPanel.isStartNewGame = true;
        OpenUIForm(LOADING_PANEL_FORM_ID);
    }

    private void BtnBackMainPageClick()
    {
        // 发送‘回到主界面’消息
        MessageDispatcher.SendMessage("BrawlModeEntityState_BackToMainMenu", 0.0f);
        // 关闭InGamePanel界面
        CloseOtherUIForm(IN_GAME_PANEL_FORM_ID);
        // 关闭自身
        CloseUIForm();
        // 打开主界面
        OpenUIForm(MAIN_PANEL_FORM_ID);
    }
}
