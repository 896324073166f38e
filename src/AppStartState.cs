/*
 * First scene state: on entry it creates the game kernel and immediately switches the machine to
 * the main scene state.
 */
using StateMachine;
using UnityEngine;

public class AppStartState : SceneState
{
    public override string SceneName { get; protected set; }

    public override void Initialize()
    {
        base.Initialize();
        SceneName = "YJCS_AppStart";
    }

    public override void Enter()
    {
        base.Enter();
        GameKernel.Create();
        Machine.ChangeState<MainSceneState>();
    }
}
