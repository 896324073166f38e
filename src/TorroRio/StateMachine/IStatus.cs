using System;

namespace TorroRio.StateMachine
{
    /// <summary>
    /// Declares a state with lifecycle hooks from init to destroy, calls to change state by type,
    /// and SetMachine to take its IStatusMachine.
    /// </summary>
    public interface IStatus
    {
        void OnInit();
        void OnEnter();
        void OnUpdate();
        void OnLeave();
        void OnDestroy();

        void ChangeState<TState>() where TState : IStatus;
        void ChangeState(Type stateType);

        void SetMachine(IStatusMachine fsmMachine);
    }
}
