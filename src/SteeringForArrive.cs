/*
 * Arrive steering: returns a force toward Target that seeks at full MaxSpeed beyond
 * SlowDownDistance and scales with the remaining distance inside it. With no target it returns
 * zero. FollowHeadSheepAct moves Target each frame.
 */
using UnityEngine;

public class SteeringForArrive : MonoBehaviour, IInitializeAct,ISteering
{
    private bool _isEnable;
    [Header("权重")]
    private float _weight;
    [Header("减速距离")]
    public float SlowDownDistance;
    [Header("目标点")]
    public GameObject Target;
    private Vector3 _desiredVelocity;
    private SheepActorEntity _sheepActorEntity;
    /// <summary>
    /// 最大速度
    /// </summary>
    public float MaxSpeed;
    [Header("是否是二维平面")]
    public bool IsPlanar =true;
    public float Weight
    {
        get
        {
            return _weight;
        }
        set
        {
            _weight = value;
        }
    }

    /// <summary>
    /// MaxSpeed and IsPlanar are copied from the entity once. SlowDownDistance is fixed at 8 here,
    /// replacing any Inspector value.
    /// </summary>
    public void Initialize(IEntity entity)
    {
        _sheepActorEntity = (SheepActorEntity) entity;
        MaxSpeed = _sheepActorEntity.MaxSpeed;
        
        IsPlanar = _sheepActorEntity.IsPlanar;
        _weight = 1;
        SlowDownDistance = 8;
    }

    public virtual Vector3 Force()
    {
        if (Target == null)
        {
            return Vector3.zero;
        }
        
        
        Vector3 targetOffset = Target.transform.position - transform.position;
        if (IsPlanar) //如果是2D平面,就消除y方向的影响
        {
            targetOffset.y = 0;
        }
        if (targetOffset.magnitude > SlowDownDistance) //如果目标大于减速距离,则正常追击
        {
            _desiredVelocity = targetOffset.normalized * MaxSpeed - _sheepActorEntity.Velocity;
        }
        else //否则进行减速计算
        {
            // Inside the radius, the force is the offset minus twice the velocity. An offset of
            // (4,0,0) with velocity (1,0,0) gives (2,0,0), which shrinks as the sheep closes in.
            _desiredVelocity = targetOffset - _sheepActorEntity.Velocity - _sheepActorEntity.Velocity;
        }
        return _desiredVelocity;
    }

    void OnDrawGizmos()
    {
        if (Target == null)
        {
            return;
        }

        Gizmos.DrawWireSphere(Target.transform.position, SlowDownDistance);

    }
}
