/*
 * A snake's actor data: the config id and owner from ActorData, and the player's name.
 */
public class SnakeData : ActorData
{
    public string PlayerName { get; set; }
}
