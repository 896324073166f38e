/*
 * Main-scene state sharing MainSceneState's scene name. It builds a game-control system and
 * initializes it on entry, but never sets IsEnable or calls its OnUpdate.
 */
using StateMachine;
using UnityEngine;

public class MainSceneState_deprecated : SceneState
{
    public override string SceneName { get; protected set; }

    private GameControlSystem _gameControlSystem;

    public override void Initialize()
    {
        base.Initialize();
        SceneName                                       = "MainScene";
        _gameControlSystem                              = new GameControlSystem();
    }

    public override void Enter()
    {
        base.Enter();
        _gameControlSystem.Initialize();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
