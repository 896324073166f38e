/*
 * Main scene state that owns the game-control and skin-people systems. Both are built once in
 * Initialize. On every Enter, background music starts, the skin system and then game control are
 * initialized, and control is enabled. Each frame only the game-control system is ticked.
 */
using StateMachine;
using UnityEngine;

public class MainSceneState : SceneState
{
    public override string SceneName { get; protected set; }

    private GameControlSystem _gameControlSystem;
    private SkinPeopleCreateSystem _skinPeopleCreateSystem;

    public override void Initialize()
    {
        base.Initialize();
        SceneName = "MainScene";
        _gameControlSystem                              = new GameControlSystem();
        _skinPeopleCreateSystem                         = new SkinPeopleCreateSystem();
    }

    public override void Enter()
    {
        MonoSingleton<MusicMgr>.Instance.PlayBg(MusicType.MainScence.bgm, false, GameKernel.GetDataCenter().MusicData.BG_Volume);
        MonoSingleton<MusicMgr>.Instance.StartBgMusic();
        base.Enter();
        // Initialized before game control, whose starting main-menu state sends a
        // select-player-role message on entry.
        _skinPeopleCreateSystem.Initialize(null);
        _gameControlSystem.Initialize();
        _gameControlSystem.IsEnable                     = true;
    }

    public override void Update()
    {
        base.Update();
        _gameControlSystem.OnUpdate();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
