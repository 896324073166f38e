/// <summary>
/// 帮助页面
/// </summary>
public class YJCS_HelpPanel : BaseUIForm
{
    void Init()
    {
        RegisterBtnEvent("btnClose", (go) => { CloseUIForm(); });
    }
    /// <summary>
    /// Close-button registration runs on every Display, followed by the base display.
    /// </summary>
    public override void Display()
    {
        Init();
        base.Display();
    }
}
