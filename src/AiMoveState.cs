/*
 * Moves a computer-controlled head sheep between scene waypoints using the NavMesh agent. Enter
 * turns on the agent, collider and absorption behaviour, picks a random child of the scene object
 * named AiHeadSheepPoints as the goal and starts the run clip. OnUpdate picks a new goal once the
 * sheep is within one unit of the current one. Exit turns the three parts back off.
 */
using UnityEngine;
using UnityEngine.AI;
public class AiMoveState : StateMachine.EntityState
{

    private NavMeshAgent _navMeshAgent;
    private HeadSheepActorEntity _aiHeadSheepActorEntity;
    private Transform aiHeadSheepPoints;
    private int pointNum;
    private Transform targetPoint;
    private BoxCollider _boxCollider;
    private HeadSheepAssimilation _assimilationAct;
    private Animator _animator;


    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _aiHeadSheepActorEntity = (HeadSheepActorEntity) entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_aiHeadSheepActorEntity.gameObject);
        _boxCollider = GetAct<BoxCollider>(_aiHeadSheepActorEntity.gameObject);
        _assimilationAct = GetAct<HeadSheepAssimilation>(_aiHeadSheepActorEntity.gameObject);
        _animator = _aiHeadSheepActorEntity.gameObject.GetComponentInChildren<Animator>();
    }

    public override void Enter()
    {
        base.Enter();
        _navMeshAgent = GetAct<NavMeshAgent>(_aiHeadSheepActorEntity.gameObject);
       _navMeshAgent.enabled = true;
        _boxCollider.enabled = true;
        _assimilationAct.Initialize(_aiHeadSheepActorEntity);
        aiHeadSheepPoints = GameObject.Find("AiHeadSheepPoints").transform;
        pointNum = aiHeadSheepPoints.childCount;
        // The point parent is looked up by name on every Enter, so it must exist and have at least
        // one child. The int overload of Random.Range excludes the upper bound, so with 4 children
        // the index is 0 to 3.
        targetPoint = aiHeadSheepPoints.GetChild(Random.Range(0, pointNum));
        _navMeshAgent.destination = targetPoint.position;
        _animator.Play("running_002");
    }


    public override void OnUpdate()
    {
        base.OnUpdate();
        if (Vector3.Distance(_aiHeadSheepActorEntity.transform.position, targetPoint.position) < 1)
        {
            // The new pick can be the point just reached, and with a single child the goal never
            // changes.
            targetPoint = aiHeadSheepPoints.GetChild(Random.Range(0, pointNum));
            _navMeshAgent.SetDestination(targetPoint.position);
        }
        
    }

    public override void Exit()
    {
        base.Exit();
       _navMeshAgent.enabled = false;
       _boxCollider.enabled = false;
       _assimilationAct.UnInitialize();
    }
}
