/*
 * An AI snake: its SnakeData, the move component and the AI component, which stays idle until
 * StartAiAction.
 */
public class AiSnakeActor : ActorBase
{
    public SnakeData SnakeData;

    public override void InitializeActorData(int actorConfigId)
    {
        SnakeData = new SnakeData();
        SnakeData.Initialize(actorConfigId, this);
        ActorData = SnakeData;
    }

    public override void InitializeComponents()
    {
        AddNewComponent<SnakeMoveComponent>(ComponentType.Move);
        AddNewComponent<SnakeAiComponent>(ComponentType.Ai);
    }

    public void StartAiAction()
    {
        AddNewComponent<SnakeAiComponent>(ComponentType.Ai).StartAi();
    }
}
