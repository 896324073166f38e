/*
 * Turns the player sheep toward where the left mouse button is held and gives a seek force toward
 * that point. OnUpdate reads the mouse first and then rotates gradually. Force reuses the stored
 * click position, so it depends on OnClickToRotate having set its depth.
 */
using UnityEngine;

public class SteeringSheepMoveControl : Steering, IExecuteAct
{
    public bool IsEnable { get; set; }
    public bool IsPlanar;
    private Vector3 desiredVelocity;
    private AiSheepActorEntity _vehicle;
    private float _maxSpeed;
    public Transform PlayerTr;
    private bool _canRotate = false;
    private Vector3 _mouseDownPos = Vector3.zero;
    private Quaternion _newRotation = Quaternion.identity;
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _vehicle = (AiSheepActorEntity)entity;
        _maxSpeed = _vehicle.MaxSpeed;
        IsPlanar = _vehicle.IsPlanar;
        PlayerTr = transform;
        IsEnable = true;
        IsEnabledSteer = true;
    }
    public override Vector3 Force()
    {
        // _mouseDownPos.z was set to the player's camera depth when the click was read, so this
        // unprojects onto the player's depth plane. Before any click, the position is still zero.
        Vector3 forcemousedownPos = Camera.main.ScreenToWorldPoint(_mouseDownPos) - transform.position;
        if (IsPlanar)
        {
            forcemousedownPos.y = 0;
        }
        desiredVelocity = forcemousedownPos.normalized * _maxSpeed;

        return desiredVelocity - _vehicle.Velocity;
    }

    public void OnUpdate()
    {
        OnClickToRotate();
        if (PlayerTr != null && _canRotate)
        {
            if (PlayerTr.rotation != _newRotation)
            {
                // Turns at 100 degrees per second. _canRotate drops only after the rotation
                // matches the target.
                PlayerTr.rotation = Quaternion.RotateTowards(PlayerTr.rotation, _newRotation, 100 * Time.deltaTime);
            }
            else
            {
                _canRotate = false;
            }
        }
    }
    private void OnClickToRotate()
    {

        if (Input.GetMouseButton(0))
        {
            Vector3 tempMouseDownPos = Input.mousePosition;
            // A new target is computed only when the pointer moves while the button is held;
            // holding it still keeps the current target.
            if (tempMouseDownPos != _mouseDownPos)
            {
                _mouseDownPos = tempMouseDownPos;
                Vector3 playerScreenPosition = Camera.main.WorldToScreenPoint(PlayerTr.position);
                _mouseDownPos.z = playerScreenPosition.z;
                Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(_mouseDownPos);
                // The point's height is replaced with the player's own, so the turn stays around
                // the vertical axis.
                Vector3 _direction = new Vector3(mouseWorldPosition.x, PlayerTr.position.y, mouseWorldPosition.z) - PlayerTr.position;
                _newRotation = Quaternion.LookRotation(_direction);
                _canRotate = true;
            }

        }
    }

}
