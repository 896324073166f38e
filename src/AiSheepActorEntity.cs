/*
 * Moves an AI sheep by summing weighted steering forces into an acceleration. OnUpdate recomputes
 * the acceleration every ComputeInterval seconds, and OnFixedUpdate integrates that acceleration
 * into velocity and position. Only the head sheep turns to face where it is moving.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AiSheepActorEntity : SheepActorEntity
{
    public float MaxForce = 100;
    [Header("AI角色的质量")]
    public float Mass = 1;
    public float Damping = 10;
    public float ComputeInterval = 0.3f;
    public List<ISteering> SteeringList = new List<ISteering>();
    //角色最大速度的平方
    protected float SqrMaxSpeed;
    private Vector3 _steeringForce;
    protected Vector3 Acceleration;
    private float timer;
    private Vector3 _moveDistance;

   
    public override void Initialize(IEntity entity = null)
    {
        base.Initialize(entity);
        _steeringForce = new Vector3(0, 0, 0);
        SqrMaxSpeed = MaxSpeed * MaxSpeed;
        timer = 0;
        _moveDistance = new Vector3(0, 0, 0);

        InitVar();
    }

    public virtual void InitVar()
    {
        
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (SteeringList.Count > 0)
        {
            timer += Time.deltaTime;
            _steeringForce = new Vector3(0, 0, 0);
            // Between recomputes, the last Acceleration is reused. With the 0.3 s interval at 60
            // fps, the steerings are sampled about every 19 frames.
            if (timer > ComputeInterval)
            {
                foreach (ISteering steering in SteeringList)
                {
                    //转向力由角色携带的多个转向力累加得出,再由角色最大转向力截取，周围物体等对中心角色的影响，影响转向力，使速度发生变化
                    _steeringForce += steering.Force()*steering.Weight;
                }
                // Example: a summed force of (150,0,0) is clamped to 100. With Mass 1, the
                // acceleration becomes (100,0,0).
                _steeringForce = Vector3.ClampMagnitude(_steeringForce, MaxForce);
                Acceleration = _steeringForce / Mass;
                timer = 0;
            }
        }
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        if (SteeringList.Count > 0)
        {
            //速度
            Velocity += Acceleration *Time.fixedDeltaTime;

            //角色行进速度的截止
            if (Velocity.sqrMagnitude>SqrMaxSpeed)
            {
                // Example with MaxSpeed 2: a velocity of (3,0,4) has magnitude 5 and becomes
                // (1.2,0,1.6).
                Velocity = Velocity.normalized*MaxSpeed;
            }
            _moveDistance = Velocity*Time.fixedDeltaTime;

            if (IsPlanar)
            {
                // The vertical part is zeroed after the speed cap, so planar movement can end up
                // slower than MaxSpeed.
                Velocity.y = 0;
                _moveDistance.y = 0;
            }

            //角色移动
            transform.position += _moveDistance;
            if (Velocity.sqrMagnitude > 0.00001 && SheepType== SheepType.HeadSheep)
            {
                // Damping 10 at a 0.02 s step moves the facing 20 percent of the way toward the
                // velocity each step. The tiny-velocity check prevents turning toward a zero
                // vector.
                Vector3 newForward = Vector3.Slerp(transform.forward, Velocity, Damping*Time.deltaTime);
                if (IsPlanar)
                {
                    newForward.y = 0;
                }
                transform.forward = newForward;
            }
        }
    }
}
