/*
 * A scene-level state of a SceneMachineBehaviour: StateName is the scene the machine loads for it.
 */
namespace StateMachine
{
    public interface IState
    {
        string StateName { get; }

        IMachine Machine { get; set; }

        void Initialize();

        void Enter();

        void Exit();

        void Update();

        void FixedUpdate();

        void LateUpdate();
    }
}
