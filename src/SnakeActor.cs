/*
 * What every snake has: its SnakeData, made from the config id, and the move component.
 */
public class SnakeActor : ActorBase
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
    }
}
