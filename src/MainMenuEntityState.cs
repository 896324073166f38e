/*
 * Main-menu state. On entry it listens for the start-game message, opens the main menu UI, and
 * asks the skin system to select the player role using the saved skin id. The tutorial appears
 * only on the first entry after Initialize. The start-game message moves the machine to a brawl
 * round, and Exit removes the listener.
 */
using StateMachine;
using UnityEngine;

public class MainMenuEntityState : EntityState
{
    private GameObject AiPoint;

    /// <summary>
    /// Reset to true in Initialize, so the tutorial shows again after each re-initialization.
    /// </summary>
    private bool isFirst = true;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        isFirst = true;
    }

    public override void Enter()
    {
        Debug.Log("#MainMenuEntityState#Entering MainMenu State...");
        RegisterEvents();
        YJCS_UIManager.Instance.ShowUIForms(YJCS_UIViewID.UIMainMenu);
        InitializePlayer();

        if (isFirst)
        {
            isFirst = false;
            YJCS_UIManager.Instance.ShowUIForms(YJCS_UIViewID.UIGameTutor);
        }
    }

    private void RegisterEvents()
    {
        MessageDispatcher.AddListener("MainMenuState_EnterSelectedGameMode", StartSelectedGameMode);
    }

    private void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("MainMenuState_EnterSelectedGameMode", StartSelectedGameMode);
    }

    private void InitializePlayer()
    {
        MessageDispatcher.SendMessage(this, "SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId);
    }

    private void StartSelectedGameMode(IMessage message)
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
        UnRegisterEvents();
    }
}
