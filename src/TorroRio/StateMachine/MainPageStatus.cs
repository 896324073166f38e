namespace TorroRio.StateMachine
{
    /// <summary>
    /// 主页状态
    /// </summary>
    public class MainPageStatus : GameStatusBase
    {
    }
}
