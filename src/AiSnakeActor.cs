/*
 * An AI snake: a snake with the AI component as well, which stays idle until StartAiAction.
 */
public class AiSnakeActor : SnakeActor
{
    public override void InitializeComponents()
    {
        base.InitializeComponents();
        AddNewComponent<SnakeAiComponent>(ComponentType.Ai);
    }

    public void StartAiAction()
    {
        AddNewComponent<SnakeAiComponent>(ComponentType.Ai).StartAi();
    }
}
