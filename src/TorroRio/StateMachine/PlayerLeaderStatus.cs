namespace TorroRio.StateMachine
{
    /// <summary>
    /// 新手引导状态(第一次启动)
    /// </summary>
    public class PlayerLeaderStatus : GameStatusBase
    {
    }
}
