/*
 * Builds an AI snake, tagged AiOpponent on the Snake layer.
 */
using UnityEngine;

public class AiSnakeBuilder : BuilderBase
{
    public AiSnakeBuilder()
    {
        GameObjectTag = UnityTag.AiOpponent;
        GameObjectLayer = LayerMask.NameToLayer(UnityLayer.Snake);
    }
}
