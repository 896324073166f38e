/*
 * Drives a NavMeshAgent toward TargetPos. MoveToTarget starts the agent, and each enabled update
 * stops it and raises ArriveTargetEvent once the object is within 1 unit of TargetPos. TargetPos
 * is read when MoveToTarget is called, so it must be assigned first.
 */
using UnityEngine;
using System;
using UnityEngine.AI;

public class MoveToTargetAct : MonoBehaviour, IInitializeAct,IExecuteAct
    
{
    private bool _isEnable;
    public Action ArriveTargetEvent;
    public NavMeshAgent OwnerNavMeshAgent;
    //目标点
    public Vector3 TargetPos;
    /// <summary>
    /// true代表激活,false代表未激活
    /// </summary>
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

    private SheepActorEntity _sheepActorEntity;
    public void Initialize(IEntity entity)
    {
        _isEnable = true;
        // Both references are filled only while they are still null, so a second Initialize keeps
        // the first agent and entity.
        if (OwnerNavMeshAgent == null)
        {
            OwnerNavMeshAgent = GetComponent<NavMeshAgent>();
        }
        if (_sheepActorEntity == null)
        {
            _sheepActorEntity = (SheepActorEntity)entity;
        }
    }

    public void MoveToTarget()
    {
        if (!_isEnable)
        {
            return;
        }
        OwnerNavMeshAgent.isStopped = false;
        OwnerNavMeshAgent.SetDestination(TargetPos);
    }

    public void StopMoveToTarget()
    {
        if (!_isEnable)
        {
            return;
        }
        OwnerNavMeshAgent.isStopped = true;
    }

    public void OnUpdate()
    {
        if (!_isEnable)
        {
            return;
        }
        // Nothing latches arrival, so the agent is stopped and ArriveTargetEvent is raised on
        // every enabled frame spent within range.
        if (Vector3.Distance(transform.position, TargetPos) < 1.0f)
        {
            StopMoveToTarget();
            if (ArriveTargetEvent != null)
                ArriveTargetEvent();
        }
    }
}
