/*
 * Produces a seek force that walks an AI sheep through WayPoints in array order. It moves on to
 * the next node once the current one is within 1 unit, and uses a separate branch for the final
 * node. The owning entity sums this force with its other steerings.
 */
using UnityEngine;

//沿路径移动
public class SteeringFollowPath : Steering
{
    public GameObject[] WayPoints = new GameObject[4];
    private Transform target;
    private int currentNode;
    private float _arriveDistance; //设置到达目标的距离阈值
    private float _sqrArriveDistance;
    private int _numberOfNodes;
    private Vector3 _force;
    private Vector3 _desiredVelocity;
    private AiSheepActorEntity _aiSheepActorEntity;
    public float SlowDownDistance;
    private float _maxSpeed;
    private bool _isPlanar;
    private Transform _tr;

    public override void Initialize(IEntity entity)
    {
        // WayPoints needs at least one non-null element, because node 0 is read right away.
        base.Initialize(entity);
        _aiSheepActorEntity = (AiSheepActorEntity) entity;
        _numberOfNodes = WayPoints.Length;
        _maxSpeed = _aiSheepActorEntity.MaxSpeed;
        _isPlanar = _aiSheepActorEntity.IsPlanar;
        _tr = transform;

        currentNode = 0;
        target = WayPoints[currentNode].transform;
        _arriveDistance = 1f;
        _sqrArriveDistance = _arriveDistance * _arriveDistance;
    }

    public override Vector3 Force()
    {
        _force = new Vector3(0, 0, 0);
        Vector3 directionVector = target.position - _tr.position;
        if (_isPlanar)
        {
            directionVector.y = 0;
        }
        // The last node is the only one never advanced past, so the sheep stays on it once all
        // earlier nodes are reached.
        if (currentNode == _numberOfNodes - 1)
        {
            if (directionVector.magnitude > SlowDownDistance)
            {
                _desiredVelocity = directionVector.normalized * _maxSpeed;
                _force = _desiredVelocity - _aiSheepActorEntity.Velocity;
            }
            else
            {
                // Inside SlowDownDistance the desired velocity shrinks with the remaining distance
                // instead of being fixed at max speed.
                _desiredVelocity = directionVector;
                _force = _desiredVelocity - _aiSheepActorEntity.Velocity;
            }
        }
        else
        {
            // Arrival switches the target, but this frame's force still uses the direction to the
            // old node. The index cannot run past the array, because this branch only runs while
            // currentNode is below the last index.
            if (directionVector.sqrMagnitude < _sqrArriveDistance)
            {
                currentNode++;
                target = WayPoints[currentNode].transform;
            }
            // Classic seek: desired velocity at full speed toward the target, minus the current
            // velocity.
            _desiredVelocity = directionVector.normalized * _maxSpeed;
            _force = _desiredVelocity - _aiSheepActorEntity.Velocity;
        }

        return _force;
    }
}
