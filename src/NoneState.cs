/*
 * Idle state: entering it only resets the sheep's rotation to identity, and it adds no per-frame
 * behaviour of its own.
 */
using Timers;
using UnityEngine;


public class NoneState : StateMachine.EntityState
{
    private SheepActorEntity _sheepActorEntity;
  
    public override void Initialize(IEntity entity)
    {
       base.Initialize(entity);
       _sheepActorEntity = (SheepActorEntity) entity;
    }

    public override void Enter()
    {
       base.Enter();
      _sheepActorEntity.transform.rotation = Quaternion.identity;
    }
}
