/*
 * The player's snake.
 */
public class PlayerSnakeActor : SnakeActor
{
}
