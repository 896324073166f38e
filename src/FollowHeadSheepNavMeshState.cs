/*
 * Makes a flock sheep follow its head sheep through the NavMesh agent. Initialize copies speed and
 * acceleration from ObjectData. Enter enables the agent, collider and flock absorption and aims at
 * the head's position. OnUpdate re-aims only after a short random wait, so the flock lags behind
 * the head's turns. Exit turns the three parts off.
 */
using UnityEngine;
using UnityEngine.AI;

public class FollowHeadSheepNavMeshState : StateMachine.EntityState
{
    private BoxCollider _boxCollider;
    // 吸收行为的脚本
    private FlockSheepAssimilation _assimilationAct;
    // Ai组件
    private NavMeshAgent _navMeshAgent;
    private SheepActorEntity _sheepActorEntity;
    private Animator _animator;
    
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);     //拿当前实体的NavMeshAgent组件，赋值给成员变量_navMeshAgent
        _assimilationAct = GetAct<FlockSheepAssimilation>(_sheepActorEntity.gameObject);    //拿当前实体的过渡效果组建，赋值给成员变量_assimilationAct
        _boxCollider = GetAct<BoxCollider>(_sheepActorEntity.gameObject);       //拿当前实体的boxCollider组建，赋值给成员变量_boxCollider
        _navMeshAgent.speed = _sheepActorEntity.ObjectData.Speed;       //给_navMeshAgent组件的速度赋值
        _navMeshAgent.acceleration = _sheepActorEntity.ObjectData.Acceleration;     //给_navMeshAgent组件的加速度赋值
        _animator = _sheepActorEntity.gameObject.GetComponentInChildren<Animator>();
    }
    
    public override void Enter()
    {
        base.Enter();
        _navMeshAgent.enabled = true;
        _boxCollider.enabled = true;
        _assimilationAct.Initialize(_sheepActorEntity);
        _navMeshAgent.SetDestination(_sheepActorEntity.HeadSheepActorEntity.transform.position );
    }

    
    private float IntervalTime = 0.3f;
    private float time;
    public override void OnUpdate()
    {
        base.OnUpdate();
        // 刷新羊群导航终点,这样做可以有跟随的效果(使羊群转头时不立刻改变位置，减小寻路复杂度)

        if (time > IntervalTime)
        {
            //将头羊的位置设为羊群的导航终点
            _navMeshAgent.SetDestination( _sheepActorEntity.HeadSheepActorEntity.transform.position);
            // On a refresh frame, time resets and the method returns before a new interval is
            // rolled.
            time = 0;
            return;
        }
        else
        {
            time += Time.deltaTime;
        }
        
        // IntervalTime is re-rolled between 0.3 and 0.8 on every frame that does not refresh. The
        // wait therefore ends when the accumulated time passes the latest roll, for example 0.45 s
        // against a roll of 0.4.
        IntervalTime = Random.Range(0.3f,0.8f);  //更新时间间隔，让羊群更新“跟随头羊”状态下的位置更加随机，减小寻路复杂度
    }
    
    public override void Exit()
    {
        base.Exit();
        _navMeshAgent.enabled = false;
        _boxCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
