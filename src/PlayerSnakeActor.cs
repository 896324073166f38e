/*
 * The player's snake: its SnakeData and the move component.
 */
public class PlayerSnakeActor : ActorBase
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
