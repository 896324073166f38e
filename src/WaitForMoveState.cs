/*
 * Waits for the Q key. OnUpdate checks it every frame, and on the frame the key goes down it
 * switches the sheep's state machine to joystick steering.
 */
using UnityEngine;

public class WaitForMoveState : StateMachine.EntityState

{
    private CollisionDetectorAct _collisionDetectorAct;
    private SheepActorEntity _sheepActorEntity;
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity) entity;
        _collisionDetectorAct = GetAct<CollisionDetectorAct>(_sheepActorEntity.gameObject);         
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Machine.ChangeState<AutoMoveAndTurnByJoyState>();
        }
        
    }
    
}
