/*
 * Makes a loose sheep join a flock on contact. When its trigger meets a sheep of type FlockSheep
 * or HeadSheep, it marks itself recycling, records that flock's head as
 * AssimilationHeadSheepActorEntity and switches its state machine to DestorySelfState. Contacts
 * with free sheep and with objects that have no SheepActorEntity are ignored.
 */
using UnityEngine;

public class FreeSheepAssimilation : BaseCollisionAct
{
    public bool CanTrigger = true;
    private float IntervalTime = 3f; // 每3秒触发一次

    private float _timer = 3f; // 计时器
    private SheepActorEntity _ownerSheepActorEntity;
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _ownerSheepActorEntity = (SheepActorEntity)entity;
        CanTrigger = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (!CanTrigger)
        {
            if (_timer > IntervalTime)
            {
                _timer = 0f;
                CanTrigger = true;
            }
            else
            {
                _timer = _timer + Time.deltaTime;
            }
        }
    }
    
    public override void OnTriggerEnter(Collider otherCollider)
    {
        if (otherCollider.tag == "ControlRenderer")
        {
            return;
        }

        // The flag is set just below when the sheep joins a flock. Any later contact returns here
        // instead of switching state again.
        if (_ownerSheepActorEntity.IsRecycling)
        {
            return;
        }
        SheepActorEntity targetSheepActorEntity = otherCollider.gameObject.GetComponent<SheepActorEntity>();
        if (targetSheepActorEntity == null)
        {
            return;
        }
        switch (targetSheepActorEntity.SheepType)
        {  
            case SheepType.FlockSheep:
                {
                    _ownerSheepActorEntity.IsRecycling = true;
                    // For a flock sheep, the recorded head is that sheep's head and not the sheep
                    // touched. For a head sheep, the recorded head is the touched sheep itself.
                    _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = targetSheepActorEntity.HeadSheepActorEntity;
                    _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                }
                break;
            case SheepType.HeadSheep:
                {
                    _ownerSheepActorEntity.IsRecycling = true;
                    _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = targetSheepActorEntity as HeadSheepActorEntity;
                    _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                }
                break;
            case SheepType.FreeSheep:
                break;
            default:
                break;
        }
    }
}
