/*
 * Copies the sheep's ObjectData speed and acceleration into its NavMesh agent on each Enter.
 * Values changed in ObjectData after creation therefore apply the next time this state is entered.
 */
using DataBase;
using UnityEngine;
using UnityEngine.AI;

public class PeopleInitDataState : StateMachine.EntityState
{
    private SheepActorEntity _sheepActorEntity;

    private NavMeshAgent _navMeshAgent;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);
    }

    public override void Enter()
    {
        base.Enter();
        _navMeshAgent.speed = _sheepActorEntity.ObjectData.Speed;
        _navMeshAgent.acceleration = _sheepActorEntity.ObjectData.Acceleration;
    }
    
}
