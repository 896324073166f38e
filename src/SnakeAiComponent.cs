/*
 * A snake's AI: once started, it turns the snake to a random heading every TurnInterval seconds.
 * Resetting the component stops it.
 */
using UnityEngine;

public class SnakeAiComponent : ComponentBase
{
    public float TurnInterval = 1f;

    private bool _running;
    private float _time;

    public SnakeAiComponent()
    {
        this.Type = ComponentType.Ai;
    }

    public void StartAi()
    {
        _running = true;
        _time = 0;
    }

    protected override void Update()
    {
        if (!_running)
        {
            return;
        }
        _time += Time.deltaTime;
        if (_time >= TurnInterval)
        {
            _time = 0;
            Actor.transform.eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
        }
    }

    public override void ResetComponent()
    {
        _running = false;
        _time = 0;
    }
}
