/*
 * Builds the player's snake, tagged Player on the Snake layer.
 */
using UnityEngine;

public class PlayerSnakeBuilder : BuilderBase
{
    public PlayerSnakeBuilder()
    {
        GameObjectTag = UnityTag.Player;
        GameObjectLayer = LayerMask.NameToLayer(UnityLayer.Snake);
    }
}
