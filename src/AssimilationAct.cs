/*
 * Decides, when a sheep's trigger touches another sheep, whether the owner leaves for a rival
 * group. A switch always takes the same three steps: the owner is marked as recycling, its
 * AssimilationHeadSheepActorEntity is pointed at the rival group's head, and its state machine
 * moves into DestorySelfState. A free sheep joins any group it touches, a group member switches
 * only to a strictly larger group, and a head switches only when its own group is empty. A contact
 * within one group never changes anything.
 */
using UnityEngine;

public class AssimilationAct : BaseCollisionAct, IInitializeAct
{
    private SheepActorEntity _ownerSheepActorEntity;


    /// <summary>
    /// Cooldown flag; once something sets it false, Update turns it back on after the interval.
    /// </summary>
    public bool CanTrigger = true;
    //每个几秒钟可以进行碰撞
    private float IntervalTime = 3;
    /// <summary>
    /// Starts equal to the interval, so the first cooldown ends almost at once: the first frame it
    /// is false adds deltaTime to 3, and the next frame sees more than 3 and resets. Later
    /// cooldowns count up from 0 and last just over 3 seconds.
    /// </summary>
    private float _timer = 3;
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _ownerSheepActorEntity = entity as SheepActorEntity;
        // Reset on each Initialize so that a reused entity starts able to trigger.
        CanTrigger = true;
    }

    void Update()
    {
        if (!CanTrigger)
        {
            if (_timer > IntervalTime)
            {
                _timer = 0;
                CanTrigger = true;
            }
            else
            {
                _timer += Time.deltaTime;
            }
        }
    }

    public override void OnTriggerEnter(Collider otherCollider)
    {
        Debug.Log(otherCollider.name);
        // An owner already marked as recycling has been decided, so it ignores any further
        // contact.
        if (_ownerSheepActorEntity.IsRecycling)
        {
            return;
        }
        SheepActorEntity otherSheepActorEntity = otherCollider.gameObject.GetComponent<SheepActorEntity>();
        // Ground, walls and anything else that is no sheep leave the owner as it is.
        if (otherSheepActorEntity == null)
        {
            return;
        }
        if (_ownerSheepActorEntity.SheepType == SheepType.FreeSheep)// 自己的集群类型为--自由绵羊
        {
            // A free sheep joins without any size check; touching a group member takes that
            // member's head, and touching a head takes the head itself.
            if (otherSheepActorEntity.SheepType == SheepType.FlockSheep)// -（碰撞物体的类型为--绵羊集群）
            {
                //立刻回收
                _ownerSheepActorEntity.IsRecycling = true;
                //同化引力的最终目标为碰撞绵羊集群的头羊
                _ownerSheepActorEntity.AssimilationHeadSheepActorEntity
                    = otherSheepActorEntity.HeadSheepActorEntity;
                //设置过后自身状态立刻进入吸取状态
                _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
            }
            else if (otherSheepActorEntity.SheepType == SheepType.HeadSheep)// -（碰撞物体的类型为--绵羊集群的头羊）
            {
                //同化引力的最终目标为碰撞绵羊集群的头羊
                _ownerSheepActorEntity.IsRecycling = true;
                _ownerSheepActorEntity.AssimilationHeadSheepActorEntity
                    = otherSheepActorEntity as HeadSheepActorEntity;
                //设置过后自身状态立刻进入吸取状态
                _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
            }
        }

        else if (_ownerSheepActorEntity.SheepType == SheepType.FlockSheep)//自己的集群类型为--集群绵羊
        {
            //前提先判断碰撞的头羊不是自己的头羊（集群以内判断）

            if (_ownerSheepActorEntity.HeadSheepActorEntity == otherSheepActorEntity.HeadSheepActorEntity)//(碰撞物体为--集群绵羊)
            {
                //同一集群集群内的个体互相不丢失玩家
                return;
            }
            else
            {
                // The equality check above returns for members that share one head reference, so
                // only sheep of another group get here; touching a free sheep leaves the member
                // where it is.
                if (otherSheepActorEntity.SheepType == SheepType.FreeSheep)//-（碰撞物体的类型为--自由绵羊） 不丢失玩家
                {
                    /////无动作
                }
                else if (otherSheepActorEntity.SheepType == SheepType.FlockSheep)//-（碰撞物体的类型为--绵羊集群）
                {
                    // Only a strictly larger group takes the member: own head at 5 against 8
                    // switches, while 8 against 8 stays.
                    if (otherSheepActorEntity.HeadSheepActorEntity.FlockNum
                    > _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                    {
                        //如果不是丢失玩家
                        _ownerSheepActorEntity.IsRecycling = true;
                        //同化引力的最终目标为碰撞绵羊集群的头羊
                        _ownerSheepActorEntity.AssimilationHeadSheepActorEntity
                            = otherSheepActorEntity.HeadSheepActorEntity;
                        //设置过后自身状态立刻进入吸取状态
                        _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                    }
                }
                else if (otherSheepActorEntity.SheepType == SheepType.HeadSheep)// -（碰撞物体的类型为--绵羊集群的头羊）
                {
                    // Touching the rival head itself applies the same strict comparison, this time
                    // with that head's own FlockNum.
                    HeadSheepActorEntity otherHeadSheepActorEntity
                        = otherSheepActorEntity as HeadSheepActorEntity;

                    if (otherHeadSheepActorEntity.FlockNum > _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                    {
                        //如果不是丢失玩家
                        _ownerSheepActorEntity.IsRecycling = true;
                        //同化引力的最终目标为碰撞绵羊集群的头羊
                        _ownerSheepActorEntity.AssimilationHeadSheepActorEntity
                            = otherHeadSheepActorEntity;
                        //设置过后自身状态立刻进入吸取状态
                        _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                    }
                }
            }
        }
        else if (_ownerSheepActorEntity.SheepType == SheepType.HeadSheep)//自己的集群类型为--绵羊头羊
        {
            // When the other sheep's head reference is this head, the other sheep is in this
            // head's own group, and the check below returns without change.
            HeadSheepActorEntity _ownerHeadSheepActorEntity = _ownerSheepActorEntity as HeadSheepActorEntity;
            ////前提先判断碰撞的头羊不是自己的头羊（集群以内判断）
            if (_ownerHeadSheepActorEntity == otherSheepActorEntity.HeadSheepActorEntity)
            {
                return;
            }
            else
            {
                if (otherSheepActorEntity.SheepType == SheepType.FreeSheep)// -（碰撞物体的类型为--自由绵羊） 不丢失玩家
                {
                    ////无动作
                }
                else if (otherSheepActorEntity.SheepType == SheepType.FlockSheep)// -（碰撞物体的类型为--绵羊集群）
                {
                    // A head that still has members never leaves; only an empty head, with
                    // FlockNum 0, joins the group it touched.
                    if (_ownerHeadSheepActorEntity.FlockNum == 0)
                    {
                        _ownerSheepActorEntity.IsRecycling = true;
                        //同化引力的最终目标为碰撞绵羊集群的头羊
                        _ownerSheepActorEntity.AssimilationHeadSheepActorEntity
                            = otherSheepActorEntity.HeadSheepActorEntity;
                        //设置过后自身状态立刻进入吸取状态
                        _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                    }

                }
                else if (otherSheepActorEntity.SheepType == SheepType.HeadSheep)// -（碰撞物体的类型为--绵羊集群的头羊）
                {
                    HeadSheepActorEntity _otherHeadSheepActorEntity = otherSheepActorEntity as HeadSheepActorEntity;
                    // Between two heads, an empty one joins only a head that has members; two
                    // empty heads both stay as they are.
                    if (_otherHeadSheepActorEntity.FlockNum > 0 && _ownerHeadSheepActorEntity.FlockNum == 0)
                    {
                        _ownerSheepActorEntity.IsRecycling = true;
                        //同化引力的最终目标为碰撞绵羊集群的头羊
                        _ownerSheepActorEntity.AssimilationHeadSheepActorEntity
                            = _otherHeadSheepActorEntity;
                        //设置过后自身状态立刻进入吸取状态
                        _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                    }
                }
            }
        }
    }
}
