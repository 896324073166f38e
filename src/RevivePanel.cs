/// <summary>
/// 复活页面
/// </summary>
public class RevivePanel : BaseUIForm
{
    void Init()
    {

    }
    /// <summary>
    /// Init is empty, so showing this panel only runs the base display.
    /// </summary>
    public override void Display()
    {
        Init();
        base.Display();
    }
}
