/*
 * Steers a flock sheep by hand relative to its head sheep, using the head's TargetGo and
 * LookQuaternion instead of agent paths. Enter enables the agent, sphere collider and absorption,
 * plays the run clip and sets a first facing. For two seconds OnUpdate keeps the sheep looking at
 * TargetGo. After that a timer clears isLookAt, and OnUpdate turns the sheep toward the head's
 * facing and picks a forward, backward or zero speed from where the sheep stands. Exit turns the
 * three parts off.
 */
using UnityEngine;
using UnityEngine.AI;

public class FollowHeadSheepState : StateMachine.EntityState
{
    private Animation _animation;
    private SphereCollider _sphereCollider;
    // 吸收行为的脚本
    private AssimilationAct _assimilationAct;
    // Ai组件
    private NavMeshAgent _navMeshAgent;
    // 移动点
    private Vector3 _movePoint = Vector3.zero;
    // 移动距离
    private int _distance = 3;

    // 移动速度
    private float _moveSpeed = 4.5f;

    // 旋转速度
    private float _rotateSpeed = 8f;


    private SheepActorEntity _sheepActorEntity;
    
    // 跟随头羊的朝向
    private Quaternion _newQuaternion;

    private float _curAngle;

    private bool _isLookAt = true;

    private float _angle = 135f;
    
    private float _doTweeningTime = 2f;
    private bool _isDoTweening;

    private bool isLookAt = true;

    private bool isAA = true;
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);     //拿当前实体的NavMeshAgent组件，赋值给成员变量_navMeshAgent
        _assimilationAct = GetAct<AssimilationAct>(_sheepActorEntity.gameObject);    //拿当前实体的过渡效果组建，赋值给成员变量_assimilationAct
        _sphereCollider = GetAct<SphereCollider>(_sheepActorEntity.gameObject);       //拿当前实体的sphereCollider组建，赋值给成员变量_sphereCollider
        _animation = _sheepActorEntity.gameObject.GetComponentInChildren<Animation>();
    }
    
    
    private float times = 0.5f;
    private float timeee;
    
    public override void Enter()
    {
        base.Enter(); 
       _navMeshAgent.enabled = true;
        _sphereCollider.enabled = true;
        _assimilationAct.Initialize(_sheepActorEntity); 
        _animation.Play("run");
         // _curAngle is the angle between the head-to-sheep offset and the head's forward. 0
         // degrees means straight ahead of the head, 180 means straight behind.
         _curAngle = Vector3.Angle(_sheepActorEntity.transform.position - _sheepActorEntity.HeadSheepActorEntity.transform.position ,_sheepActorEntity.HeadSheepActorEntity.transform.forward);
         // A sheep at 150 degrees or more, roughly behind the head, copies the head's facing; any
         // other sheep looks at TargetGo.
         if (_curAngle < 150.0f)
         {
             _sheepActorEntity.transform.LookAt(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position);
             
         }
         else
         {
             _sheepActorEntity.transform.rotation = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;  

         }        
         
         // 2秒后不再朝向目标点
        isLookAt = true;
        // isLookAt is set to true first, so each Enter restarts the two-second look phase.
        MonoSingleton<Timers.TimersManager>.Instance.SetTimer(this, 2, ()=>StopLookAt());
    }

    private void StopLookAt()
    {
        isLookAt = false;
    }

    public override void OnUpdate()
    {

            base.OnUpdate();
            _curAngle = Vector3.Angle(_sheepActorEntity.transform.position - _sheepActorEntity.HeadSheepActorEntity.transform.position ,_sheepActorEntity.HeadSheepActorEntity.transform.forward);
            // During the look phase _moveSpeed keeps its last value, which is 4.5 on the first
            // entry.
            if (isLookAt)
            {
                _sheepActorEntity.transform.LookAt(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position);
            }
            else
            {
                _newQuaternion = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;  
                _sheepActorEntity.transform.rotation =
                    Quaternion.Slerp(_sheepActorEntity.transform.rotation, _newQuaternion, _rotateSpeed * Time.deltaTime);    
                // Between 90 and 150 degrees, beside the head, the sheep stops. Below 90, ahead of
                // the head, it backs up at 7 when more than 5 units from TargetGo and at 4
                // otherwise.
                if (_curAngle < 150.0f)
                {
                    _moveSpeed = 0;
                    if (_curAngle < 90)
                    {
                        if(Vector3.Distance(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position, _sheepActorEntity.transform.position) > 5)
                        {
                            _moveSpeed = -7f;                                   // 后退
                        }
                        else
                        {
                            _moveSpeed = -4f;
                        }
                       
                    }
                    
                }
                else
                {
                    // Behind the head, the sheep moves forward at 7 beyond 15 units from TargetGo
                    // and at 5 otherwise. For example, a sheep 20 units back at 170 degrees runs
                    // at 7.
                    if (Vector3.Distance(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position,
                        _sheepActorEntity.transform.position) > 15)
                        _moveSpeed = 7f;
                    else
                        _moveSpeed = 5f;
                }
            }
            _sheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed); 
    }

    public void OnMove()
    {
        //实现指定位置朝向
        _newQuaternion = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;
        _sheepActorEntity.transform.rotation =
            Quaternion.Slerp(_sheepActorEntity.transform.rotation, _newQuaternion, _rotateSpeed * Time.deltaTime);    
    }

    public override void Exit()
    {
        //本状态的exit只做三件事：1 navMeshAgent 失效 2 SphereCollider失效 3 吸收特效组件返回待初始状态
        base.Exit();
        _navMeshAgent.enabled = false;
        _sphereCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
