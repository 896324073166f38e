/*
 * Lets the player steer a head sheep with an on-screen joystick while it keeps running forward.
 * Enter enables the agent, collider and absorption behaviour, creates the input prefab when needed
 * and subscribes OnMove to the joystick. OnUpdate only moves the sheep straight ahead, and OnMove
 * only turns it. Exit destroys the input object and turns the rest off.
 */
using UnityEngine;
using UnityEngine.AI;

public class AutoMoveAndTurnByJoyState : StateMachine.EntityState
{
    private Animator _animator;
    private GameObject _playerInput;
    private ETCJoystick _etcJoystick;
    

    private HeadSheepActorEntity _headSheepActorEntity;
    // 移动点
    private Vector3 _movePoint = Vector3.zero;

    // 移动距离
    private int _distance = 3;

    // 移动速度
    private float _moveSpeed = 4.5f;

    // 旋转速度
    private float _rotateSpeed = 9.9f;

    public NavMeshAgent OwnerAgent;
    // 吸收行为的脚本
    private HeadSheepAssimilation _assimilationAct;
    private BoxCollider _boxCollider;
    public override void Initialize(IEntity entity)
    {
        
        base.Initialize(entity);
        _headSheepActorEntity = (HeadSheepActorEntity) entity;
        OwnerAgent = _headSheepActorEntity.GetComponent<NavMeshAgent>();
        // The agent's speed and acceleration, and the forward speed OnUpdate uses, all come from
        // the entity's ObjectData, so the 4.5 default of _moveSpeed is replaced here.
        OwnerAgent.speed = _headSheepActorEntity.ObjectData.Speed;
        OwnerAgent.acceleration = _headSheepActorEntity.ObjectData.Acceleration;
        _assimilationAct = GetAct<HeadSheepAssimilation>(_headSheepActorEntity.gameObject);
        _boxCollider = GetAct<BoxCollider>(_headSheepActorEntity.gameObject);
        _animator = _headSheepActorEntity.gameObject.GetComponentInChildren<Animator>();
        _moveSpeed = _headSheepActorEntity.ObjectData.Speed;
    }



    public override void Enter()
    {
        base.Enter();
       OwnerAgent.enabled = true;
                // Exit destroys _playerInput, and Unity's null check then reports it as null. So
                // every Enter that follows an Exit instantiates a fresh prefab and looks the
                // joystick up again.
                if (_playerInput == null)
                {
                    _playerInput = Object.Instantiate(Resources.Load<GameObject>("JALROZO/Prefabs/InputControl/PlayerInput"));
                    _etcJoystick = ETCInput.GetControlJoystick("PlayerJoyStick");
                }
                _playerInput.SetActive(true);
                _etcJoystick.onMove.AddListener(OnMove);
                _boxCollider.enabled = true;
                _assimilationAct.Initialize(_headSheepActorEntity);
                _animator.Play("running_002");
                
    }


    public override void OnUpdate()
    {
        base.OnUpdate();

        // Translate works in local space, so the sheep advances along its own facing. At speed 4.5
        // and a 0.02 s frame that is 0.09 units.
        _headSheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);
    }

    /// <summary>
    /// Each joystick callback turns the sheep a fraction _rotateSpeed * deltaTime of the way toward
    /// the stick direction, about 0.16 at 60 fps, so a held stick turns it gradually.
    /// LookQuaternion is stored on the entity, where following sheep read it.
    /// </summary>
    public void OnMove(Vector2 dir)
    {
        //1 摇杆移动时onmove会不断调用，让羊不停转弯
        //2 rotatespeed是控制角度变化的变量，可以调参以便转弯时看起来有倾向性
            _movePoint = new Vector3(dir.x, 0, dir.y).normalized;
            
            // 调用着方法，_headSheepActorEntity为专属羊在此时的方向
            _headSheepActorEntity.LookQuaternion = Quaternion.LookRotation(_movePoint,Vector3.up);
            //让专属羊旋转
            _headSheepActorEntity.transform.rotation = Quaternion.Slerp(_headSheepActorEntity.transform.rotation, _headSheepActorEntity.LookQuaternion, _rotateSpeed * Time.deltaTime);

    }

    public override void Exit()
    {
        base.Exit();
        OwnerAgent.enabled = false;
        Object.Destroy(_playerInput);
        _boxCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
