/*
 * A state tied to a scene: the states set SceneName, and the machine loads the scene named by
 * StateName, which answers that SceneName.
 */
namespace StateMachine
{
    public abstract class SceneState : State
    {
        public abstract string SceneName { get; protected set; }

        public override string StateName
        {
            get { return SceneName; }
            protected set { SceneName = value; }
        }
    }
}
