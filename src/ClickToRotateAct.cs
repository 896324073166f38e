/*
 * Steers the sheep toward the point where the left mouse button is held. While the button is
 * pressed and the cursor has moved, the cursor is projected into the world at the sheep's screen
 * depth and flattened to the sheep's height. The offset from the sheep is stored as
 * DesiredVelocity. Every enabled update sets the NavMeshAgent destination to the current position
 * plus that offset, so the last offset keeps applying after the button is released.
 */
using UnityEngine;
using UnityEngine.AI;

public class ClickToRotateAct : MonoBehaviour, IInitializeAct, IExecuteAct
{
    public GameObject target;
    private SheepActorEntity _ownerEntity;
    public Vector3 DesiredVelocity;
    private bool _isEnable;
    public float MaxSpeed;

    public Transform PlayerTr;

    /// <summary>
    /// true代表激活,false代表未激活
    /// </summary>
    public bool IsEnable
    {
        get
        {
            return _isEnable;
        }

        set
        {
            _isEnable = value;
        }
    }

    public NavMeshAgent OwnerAgent;

    //点击屏幕某点的向量
    public Vector3 MouseDownPos = Vector3.zero;

    public void Initialize(IEntity entity)
    {
        _ownerEntity = (SheepActorEntity)entity;
        PlayerTr = _ownerEntity.gameObject.transform;
        _isEnable = true;
        DesiredVelocity = Vector3.zero;
        MaxSpeed = _ownerEntity.MaxSpeed;
        OwnerAgent = GetComponent<NavMeshAgent>();
    }

    public void OnUpdate()
    {
        if (!_isEnable)
        {
            return;
        }
        OnClickToRotate();
        OwnerAgent.SetDestination(DesiredVelocity + transform.position);
    }

    private void OnClickToRotate()
    {
        //识别方向向量
        if (Input.GetMouseButton(0))
        {
            //判断位置
            Vector3 tempPos = Input.mousePosition;

            if (tempPos != MouseDownPos)
            {
                MouseDownPos = tempPos;
                //判断点的Z值
                Vector3 screenPosToZ = Camera.main.WorldToScreenPoint(PlayerTr.position);

                // Using the sheep's own screen depth makes ScreenToWorldPoint return a point on
                // the camera-facing plane through the sheep. For example, a depth of 20 places the
                // click 20 units in front of the camera.
                MouseDownPos.z = screenPosToZ.z;

                Vector3 worldPos = Camera.main.ScreenToWorldPoint(MouseDownPos);

                Vector3 desiredVector = new Vector3(worldPos.x, PlayerTr.position.y, worldPos.z);

                DesiredVelocity = desiredVector - PlayerTr.position;
            }
        }
    }

}
