/*
 * Decides what a head sheep does when its trigger meets a sheep whose head is not this one. The
 * head gives itself up only when its own FlockNum is zero or less and the other flock's FlockNum
 * is larger. It then marks itself recycling, records the other head as
 * AssimilationHeadSheepActorEntity and switches to DestorySelfState. A smaller other flock, or a
 * free sheep, closes checks instead. Update reopens closed checks after two seconds, and
 * Initialize starts with checks closed.
 */
using UnityEngine;

public class HeadSheepAssimilation : AssimilationAct
{
    private float IntervalTime = 2f; // 每2秒触发一次

    private float _timer = 0f; // 计时器
    private HeadSheepActorEntity _ownerSheepActorEntity;
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _ownerSheepActorEntity = (HeadSheepActorEntity)entity;
        CanTrigger = false;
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
        if (!CanTrigger)
        {
            return;
        }
        if (otherCollider.tag == "ControlRenderer")
        {
            return;
        }

        if (_ownerSheepActorEntity.IsRecycling)
        {
            return;
        }
        SheepActorEntity targetSheepActorEntity = otherCollider.gameObject.GetComponent<SheepActorEntity>();
        if (targetSheepActorEntity == null)
        {
            return;
        }
        // The owner is its flock's head, so contacts with its own members are skipped.
        if (_ownerSheepActorEntity == targetSheepActorEntity.HeadSheepActorEntity)
        {
            return;
        }
        switch (targetSheepActorEntity.SheepType)
        {
            case SheepType.FreeSheep:
                {
                    CanTrigger = false;
                }
                break;
            case SheepType.FlockSheep:
                {
                    // Example: own FlockNum 0 against another flock's 3 makes this head give way.
                    // Own 2 against 5 changes nothing and leaves checks open, because the else
                    // branch runs only when the other flock is smaller.
                    if (targetSheepActorEntity.HeadSheepActorEntity.FlockNum > _ownerSheepActorEntity.FlockNum && _ownerSheepActorEntity.FlockNum <= 0)
                    {
                        _ownerSheepActorEntity.IsRecycling = true;
                        _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = targetSheepActorEntity.HeadSheepActorEntity;
                        _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                    }
                    else if (targetSheepActorEntity.HeadSheepActorEntity.FlockNum < _ownerSheepActorEntity.FlockNum)
                    {
                        CanTrigger = false;
                    }
                }
                break;
            case SheepType.HeadSheep:
                {
                    var otherHeadSheepActorEntity = targetSheepActorEntity as HeadSheepActorEntity;
                    // The same rule applies against another head directly, using that head's
                    // FlockNum.
                    if (otherHeadSheepActorEntity.FlockNum > _ownerSheepActorEntity.FlockNum && _ownerSheepActorEntity.FlockNum <= 0)
                    {
                        _ownerSheepActorEntity.IsRecycling = true;
                        _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = targetSheepActorEntity as HeadSheepActorEntity ;
                        _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                    }
                    else if (otherHeadSheepActorEntity.FlockNum < _ownerSheepActorEntity.FlockNum)
                    {
                        CanTrigger = false;
                    }
                }
                break;
            default:
                break;
        }
    }
}
