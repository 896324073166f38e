/*
 * Steering force that pushes a sheep away from where its head sheep is predicted to be. It returns
 * zero unless it is enabled and a head sheep is set, and it starts disabled because Initialize
 * leaves IsEnable false.
 */
using UnityEngine;

/// <summary>
/// 躲避目标行为
/// </summary>
public class EvadeTargetAct : MonoBehaviour,IInitializeAct,ISteering
{
    [Header("是否激活")]
    private bool _isEnable;
    [Header("躲避目标")]

    public GameObject Target;
    public float MaxSpeed;
    private Vector3 _desiredVelocity;
    private SheepActorEntity _ownerEntity;
    public bool IsEnable
    {
        get
        {
            return _isEnable;
        }
        set
        {
            _isEnable = value;
        }
    }
    private float _weight;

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
    /// MaxSpeed is copied once, so later changes to the entity's MaxSpeed are not picked up here.
    /// </summary>
    public void Initialize(IEntity entity)
    {
        _ownerEntity = (SheepActorEntity) entity;
        MaxSpeed = _ownerEntity.MaxSpeed;
        _weight = 1;
    }

    public Vector3 Force()
    {
        if (_ownerEntity.HeadSheepActorEntity == null ||!_isEnable)
            return Vector3.zero;
        Target = _ownerEntity.HeadSheepActorEntity.gameObject;
        Vector3 targetDelta = Target.transform.position - transform.position;
        // Look-ahead time is distance divided by combined speed: 12 units apart, MaxSpeed 4 and
        // head speed 2 give 2 seconds.
        float lookAheadTime = targetDelta.magnitude / (MaxSpeed + Target.GetComponent<SheepActorEntity>().Velocity.magnitude);
        // Flees from the head's position projected that far along its velocity, at full MaxSpeed.
        // The returned force is desired velocity minus current velocity.
        _desiredVelocity = (transform.position - (Target.transform.position + Target.GetComponent<SheepActorEntity>().Velocity * lookAheadTime)).normalized * MaxSpeed;
        return _desiredVelocity - _ownerEntity.Velocity;
    }

}
