/*
 * End-of-round state of the game-control machine. On entry it listens for back-to-menu and restart
 * messages and opens the fail or win end screen depending on whether the player died. It may also
 * open a comment prompt. Leaving it destroys all flocks and free-sheep entities, so the next state
 * starts from an empty field.
 */
using StateMachine;
using UnityEngine;

public class BrawlModeEndEntityState : EntityState
{
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
    }

    public override void Enter()
    {
        base.Enter();
        Debug.Log("#ModeEndEntityState#Entering ModeEnd State...");
        RegisterEvents();
        
        Debug.Log("#ModeEndEntityState#Opening GameEnd Menu...");

        if (RuntimeData.Instance.IsPlayerDead)
        {
            YJCS_UIManager.Instance.ShowUIForms(YJCS_UIViewID.UIGameEndFail);
        }
        else
        {
            YJCS_UIManager.Instance.ShowUIForms(YJCS_UIViewID.UIGameEnd);
        }
        
        // The prompt opens only when the stored goods count for 4000 on the "yjcc" board is 0 (the
        // default passed in) and the SDK reports comments enabled. It opens on top of the end
        // screen.
        if (welvabex.GameRank.getSelfGoods("yjcc", 4000, 0) == 0 && welvabex.LyGames.isComment())
        {
            YJCS_UIManager.Instance.ShowUIForms(YJCS_UIViewID.UIGameCommentInvu);
        }
    }

    private void RegisterEvents()
    {
        MessageDispatcher.AddListener("BrawlModeEndEntityState_BackToMainMenu", BackToMainMenu);
        MessageDispatcher.AddListener("BrawlModeEndEntityState_RestartGameMode", RestartGameMode);
    }

    private void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("BrawlModeEndEntityState_BackToMainMenu", BackToMainMenu);
        MessageDispatcher.RemoveListener("BrawlModeEndEntityState_RestartGameMode", RestartGameMode);
    }

    private void BackToMainMenu(IMessage message)
    {
        Machine.ChangeState<MainMenuEntityState>();
    }

    private void RestartGameMode(IMessage message)
    {
        Machine.ChangeState<BrawlModeEntityState>();
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnLateUpdate()
    {
        base.OnLateUpdate();
    }

    public override void Exit()
    {
        base.Exit();
        // Listeners are dropped on exit so these messages do nothing once another state is active.
        UnRegisterEvents();
        // Flocks were only stopped when the round ended; they are destroyed here on the way out.
        RuntimeData.Instance.DestroyAllFlockEntity();        
        People1000Context.Instance.DestroyAllEntities();
    }
}
