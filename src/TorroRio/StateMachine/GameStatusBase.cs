/*
 * Gives every game state a reference to the state machine that holds it, which is set from outside
 * through SetMachine.
 */
namespace TorroRio.StateMachine
{
    /// <summary>
    /// 游戏状态基类
    /// </summary>
    public abstract class GameStatusBase : Status
    {
        /// <summary>
        /// 游戏状态机容器
        /// </summary>
        protected GameStatusMachine statusMachine;

        /// <summary>
        /// 设置游戏状态容器
        /// </summary>
        /// <param name="gameStatusMachine"></param>
        public void SetMachine(GameStatusMachine gameStatusMachine)
        {
            // statusMachine stays null until this is called.
            statusMachine = gameStatusMachine;
        }
    }
}
