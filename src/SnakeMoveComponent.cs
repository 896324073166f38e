/*
 * Moves the snake forward along its facing at a steady speed while the component is enabled.
 */
using UnityEngine;

public class SnakeMoveComponent : ComponentBase
{
    public float Speed = 5f;

    public SnakeMoveComponent()
    {
        this.Type = ComponentType.Move;
    }

    protected override void Update()
    {
        Actor.transform.position += Actor.transform.forward * Speed * Time.deltaTime;
    }
}
