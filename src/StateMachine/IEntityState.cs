using StateMachine;


namespace StateMachine
{
    /// <summary>
    /// Declares a state run by an IEntityMachine: it receives the act update calls, Enter and Exit
    /// on switching, and typed access to its machine and its read-only entity.
    /// </summary>
    public interface IEntityState:IInitializeAct, IAct,IExecuteAct,IFixedExecuteAct,ILateExecuteAct
    {
        string StateName
        {
            get;set;
        }
        void Enter();
        void Exit();
        IEntityMachine Machine
        {
            get;set;
        }
        T GetMachine<T>() where T : IEntityMachine;
        IEntity Entity
        {
            get;
        }
        T GetEntity<T>() where T : IEntity;
    }
}
