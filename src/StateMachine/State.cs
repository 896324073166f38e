/*
 * Base class for scene-level states; every step is an empty virtual for subclasses to override.
 */
namespace StateMachine
{
    public class State : IState
    {
        public virtual string StateName { get; protected set; }

        public IMachine Machine { get; set; }

        public virtual void Initialize() { }

        public virtual void Enter() { }

        public virtual void Exit() { }

        public virtual void Update() { }

        public virtual void FixedUpdate() { }

        public virtual void LateUpdate() { }
    }
}
