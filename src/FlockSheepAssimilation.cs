/*
 * Decides whether a flock sheep leaves its flock when its trigger meets a sheep (tagged FlockSheep,
 * HeadSheep or FreeSheep) that has a different head. It compares the FlockNum of the two heads.
 * If the other head's flock is larger, this sheep marks itself recycling, records that head as
 * AssimilationHeadSheepActorEntity and switches its state machine to DestorySelfState. If the
 * other flock is smaller, or the other sheep is free, checks close instead. Update reopens closed
 * checks after about two seconds, and Initialize starts with checks closed, so a newly initialized
 * sheep first waits out one interval.
 */
using UnityEngine;

public class FlockSheepAssimilation : AssimilationAct
{
    private float IntervalTime = 2f; // 每2秒触发一次

    /// <summary>
    /// Accumulates only while CanTrigger is false and is reset to zero when checks reopen.
    /// </summary>
    private float _timer = 0f; // 计时器

    private FlockSheepActorEntity _ownerSheepActorEntity;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _ownerSheepActorEntity = (FlockSheepActorEntity)entity;
        CanTrigger = false;
    }

    // Update is called every frame, if the MonoBehaviour is enabled.
    void Update()
    {
        if (!CanTrigger)
        {
            // The comparison is strict, and the frame that pushes the timer past the interval only
            // adds time. Checks therefore reopen on the following frame.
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
        if(!CanTrigger)
        {
            return;
        }
        if (otherCollider.tag == "ControlRenderer")
        {
            return;
        }

        // A sheep already marked as recycling is skipped, so this handler does not switch it to
        // DestorySelfState again while the flag stays set.
        if (_ownerSheepActorEntity.IsRecycling)
        {
            return;
        }

        if (otherCollider.tag == "FlockSheep" || otherCollider.tag == "HeadSheep" || otherCollider.tag == "FreeSheep")
        {
            SheepActorEntity targetSheepActorEntity = otherCollider.gameObject.GetComponent<SheepActorEntity>();
            // Sheep of the same flock share one head, so contacts within a flock are ignored.
            if (_ownerSheepActorEntity.HeadSheepActorEntity == targetSheepActorEntity.HeadSheepActorEntity)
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
                        // Example: other head FlockNum 8 against own head 5 moves this sheep to
                        // the larger flock. 5 against 8 only closes checks. Equal counts change
                        // nothing and leave checks open.
                        if(targetSheepActorEntity.HeadSheepActorEntity.FlockNum > _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                        {
                            _ownerSheepActorEntity.IsRecycling = true;
                            _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = targetSheepActorEntity.HeadSheepActorEntity;
                            _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                        }
                        else if(targetSheepActorEntity.HeadSheepActorEntity.FlockNum < _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                        {
                            CanTrigger = false;
                        }
                    }
                    break;
                case SheepType.HeadSheep:
                    {
                        // Against a head sheep, the rule uses that head's own FlockNum and has the
                        // same three outcomes.
                        HeadSheepActorEntity headSheepActorEntity = targetSheepActorEntity as HeadSheepActorEntity;
                        if (headSheepActorEntity.FlockNum > _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                        {
                            _ownerSheepActorEntity.IsRecycling = true;
                            _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = headSheepActorEntity;
                            _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                        }
                        else if (headSheepActorEntity.FlockNum < _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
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
}
