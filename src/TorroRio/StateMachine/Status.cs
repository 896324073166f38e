/*
 * The base of every state: empty lifecycle hooks for a subclass to fill, and state changes handed
 * on to the machine given through SetMachine.
 */
using System;

namespace TorroRio.StateMachine
{
    public abstract class Status : IStatus
    {
        protected IStatusMachine machine;

        public virtual void OnInit() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnLeave() { }
        public virtual void OnDestroy() { }

        public void ChangeState<TState>() where TState : IStatus
        {
            machine.ChangeState<TState>();
        }

        public void ChangeState(Type stateType)
        {
            machine.ChangeState(stateType);
        }

        public void SetMachine(IStatusMachine fsmMachine)
        {
            machine = fsmMachine;
        }
    }
}
