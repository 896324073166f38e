/*
 * Runs one brawl round. On entry it shows the playing UI, starts free-sheep spawning and a
 * one-second looping countdown from 180, starts the player role and rank sorting, and may grant a
 * ten-sheep ad bonus. Pause and resume messages set Time.timeScale. The end message, or the
 * countdown reaching zero, moves to the end state and stops flocks and spawning. Back-to-menu also
 * restores time scale and destroys every entity. Exit removes all listeners and stops rank
 * sorting, so the handlers are active only during a round.
 */
using StateMachine;
using Timers;
using UnityEngine;

public class BrawlModeEntityState : EntityState
{
    /// <summary>
    /// Round length in seconds; with the one-second timer this gives 180 ticks.
    /// </summary>
    private                     const int TotalPlayTime = 180;
    
    private                     Timer       _countDownTimer;
    private                     int         _currentPlayTime;

    public                      int CurrentPlayTime
    {
        get { return _currentPlayTime; }
        // Every change is broadcast to the playing panel, including the reset to 180 at round
        // start.
        set { _currentPlayTime = value; MessageDispatcher.SendMessage(this, "Update_PlayingPanelTimeText",  CurrentPlayTime); }
    }

    private                     CreateFreeSheepGeneratorSystem          _createFreeSheepGeneratorSystem;
    private                     AudioSource                             _mainCameraAudio;

    public override void        Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _createFreeSheepGeneratorSystem                                 = new CreateFreeSheepGeneratorSystem();
    }

    public override void        Enter()
    {
        base.Enter();
        Debug.Log("#BrawlModeEntityState#Entering BrawlMode State...");
        RegisterEvents();
        YJCS_UIManager.Instance.ShowUIForms(YJCS_UIViewID.UIPlaying);
        InitializeSceneNpc();
        StartPlayTimeCountDown();
        MessageDispatcher.SendMessage("SkinPeopleCrateSystem_StartPlayerRole");
        YJCS_CameraCtrl.Instance.ResetCameraZoom();

        RuntimeData.Instance.StartSortingRankInfoList();
        MonoSingleton<MusicMgr>.Instance.PlayBg(MusicType.MainScence.bgm, false, GameKernel.GetDataCenter().MusicData.BG_Volume);

        // One-shot flag: it is cleared before the bonus, so only this round gets the ten extra
        // flock sheep, each created at the head sheep's transform info.
        if (RuntimeData.Instance.IsLookAd)
        {
            RuntimeData.Instance.IsLookAd = false;
            for (int i = 0; i < 10; i++)
            {
                RuntimeData.Instance.PlayerHeadSheepActorEntity.CreateFlockSheepActorEntity(RuntimeData.Instance.PlayerHeadSheepActorEntity
                    .GetTrInfo());
            }
        }
    }

    private void               RegisterEvents()
    {
        MessageDispatcher.AddListener("CommonState_GamePaused", PauseGameMode);
        MessageDispatcher.AddListener("CommonState_ResumeGame", ResumeGameMode);
        MessageDispatcher.AddListener("BrawlModeEntityState_EndGameMode", EndGameMode);
        MessageDispatcher.AddListener("BrawlModeEntityState_BackToMainMenu", BackToMainMenu, true);
        // The restart message is routed to BackToMainMenu as well, so during a round a restart
        // request returns to the menu.
        MessageDispatcher.AddListener("BrawlModeEntityState_RestartGameMode", BackToMainMenu, true);
    }

    private void               UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("CommonState_GamePaused", PauseGameMode);
        MessageDispatcher.RemoveListener("CommonState_ResumeGame", ResumeGameMode);
        MessageDispatcher.RemoveListener("BrawlModeEntityState_EndGameMode", EndGameMode);
        // Removal passes the same arguments as registration so each pair matches.
        MessageDispatcher.RemoveListener("BrawlModeEntityState_BackToMainMenu", BackToMainMenu, true);
        MessageDispatcher.RemoveListener("BrawlModeEntityState_RestartGameMode", BackToMainMenu, true);
    }
    
    private void                InitializeSceneNpc()
    {
        Debug.Log("#BrawlModeEntityState#Initializing Scene Npc...");
        _createFreeSheepGeneratorSystem.Initialize(null);
        _createFreeSheepGeneratorSystem.StartSpawnNpc();
    }

    private void                StartPlayTimeCountDown()
    {
        // Any leftover timer is cleared first, so re-entering the state never runs two countdowns.
        if (_countDownTimer != null)
        {
            MonoSingleton<TimersManager>.Instance.ClearTimer(_countDownTimer.Delegate());
            _countDownTimer = null;
        }

        CurrentPlayTime = TotalPlayTime;
        // Example: the value starts at 180, drops by one per tick, and the tick that brings it to
        // 0 calls EndGameMode, which clears this same timer.
        _countDownTimer = MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this, 1, () =>
        {
            CurrentPlayTime -= 1;
            if (CurrentPlayTime <= 0)
            {
                EndGameMode();
            }
        });
    }

    private void                PauseGameMode(IMessage message)
    {
        // Freezes scaled time for the whole game until a resume or back-to-menu message.
        Time.timeScale = 0.0f;
    }

    private void                ResumeGameMode(IMessage message)
    {
        Time.timeScale = 1.0f;
    }

    private void                EndGameMode(IMessage message = null)
    {
        // The state changes first. This state's Exit leaves the timer and spawner alone, so both
        // can still be stopped afterwards.
        Machine.ChangeState<BrawlModeEndEntityState>();

        MonoSingleton<TimersManager>.Instance.ClearTimer(_countDownTimer.Delegate());
        _countDownTimer = null;
        // Flocks are stopped, not destroyed; they stay in the scene until BrawlModeEndEntityState
        // exits.
        RuntimeData.Instance.StopAllFlockEntity();
        _createFreeSheepGeneratorSystem.StopSpawnNpc();
    }

    private void                BackToMainMenu(IMessage message)
    {
        // Restores time scale because this message can arrive while the round is paused.
        Time.timeScale = 1.0f;
        Machine.ChangeState<MainMenuEntityState>();

        MonoSingleton<TimersManager>.Instance.ClearTimer(_countDownTimer.Delegate());
        _countDownTimer = null;
        RuntimeData.Instance.DestroyAllFlockEntity();
        _createFreeSheepGeneratorSystem.StopSpawnNpc();
        People1000Context.Instance.DestroyAllEntities();
    }

    public override void        OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }

    public override void        OnUpdate()
    {
        base.OnUpdate();
    }

    public override void        OnLateUpdate()
    {
        base.OnLateUpdate();
    }

    public override void        Exit()
    {
        base.Exit();
        UnRegisterEvents();
        // Ends the rank sorting started in Enter.
        RuntimeData.Instance.EndSortingRankInfoList();
    }
}
