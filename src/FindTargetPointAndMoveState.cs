/*
 * Makes a free sheep wander. Enter enables the agent, collider and free-sheep absorption and faces
 * the sheep in a random direction. OnUpdate walks it forward along its current heading and picks a
 * new random heading every 5 to 9 seconds. Exit turns the three parts off.
 */
using DataBase;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class FindTargetPointAndMoveState : StateMachine.EntityState
{
    private float _moveSpeed = 2f;
    private float times = 5;
    // 移动过程中的碰撞器
    private BoxCollider _boxCollider;
    // 吸收行为的脚本
    private FreeSheepAssimilation _assimilationAct;
    // Ai组件
    private NavMeshAgent _navMeshAgent;
    private SheepActorEntity _sheepActorEntity;
    private int  _changeRotationTime;

    private Animator _animator;
    private float elapsedTime;
    public override void Initialize(IEntity entity)
    {
        _sheepActorEntity = (SheepActorEntity) entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);
        _boxCollider = GetAct<BoxCollider>(_sheepActorEntity.gameObject);
        _assimilationAct = GetAct<FreeSheepAssimilation>(_sheepActorEntity.gameObject);
        _animator = _sheepActorEntity.gameObject.GetComponentInChildren<Animator>();
        // One ObjectData speed drives both the agent and the manual forward motion.
        _moveSpeed = _sheepActorEntity.ObjectData.Speed;
        _navMeshAgent.speed = _sheepActorEntity.ObjectData.Speed;
    }
    public override void Enter()
    {
        _navMeshAgent.enabled = true;
        _boxCollider.enabled = true;
        _assimilationAct.Initialize(_sheepActorEntity);
        _sheepActorEntity.transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);//初始化角度
    }


    // 随机选择一个结合点
    public void ArriveTargetPoint()
    {
        int i = PointPath.Instance.PointList.Count;
       int j =  Random.Range(0, i - 1);
       
    }


    public override void OnUpdate()
    {
        elapsedTime += Time.deltaTime;
        // times holds the elapsed time at which the next turn happens. Random.Range(5, 10) on ints
        // returns 5 to 9, so with elapsedTime at 5.02 and a roll of 7, the next turn comes at
        // 12.02.
        if (elapsedTime > times)
        {
            times = Random.Range(5, 10);  //此处的数值一定要较大，才能漫游地比较自然
            times += elapsedTime;
            ChangeMoveRotate();
        }
        _sheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);    
    }

    private void ChangeMoveRotate()
    {
        // Only the yaw changes, in whole degrees from 0 to 359.
        _sheepActorEntity.transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
    }
    

    public override void Exit()
    {
        
        _navMeshAgent.enabled = false;
        _boxCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
