/*
 * The chosen snake skin id, which is also the actor config id, and the number of AI snakes.
 */
public class ActorManager : Singleton<ActorManager>
{
    public int SkinId { get; set; } = 1000;

    public int snakeCount = 9;
}
