/*
 * On each enabled update, places the SteeringForArrive target a fixed distance behind the flock
 * head, opposite to the head's velocity. The arrive steering on the same object then pulls this
 * sheep into a trailing position. This class only writes that position; the force comes from
 * SteeringForArrive.
 */
using UnityEngine;

/// <summary>
/// 身后跟随群头行为
/// </summary>
public class FollowHeadSheepAct : MonoBehaviour,IInitializeAct,IExecuteAct
{
    [Header("权重")]
    private float _weight;

    private bool _isEnable;

    [Header("目标位置")]
    public Vector3 Target;
    private SheepActorEntity _ownerEntity;
    [Header("跟随的目标")]
    public GameObject Leader;
    private SheepActorEntity _leaderController;
    private Vector3 leaderVelocity;
    [Header("落后领队的距离")]
    public float LeaderBehindDist = 5;
    //SteeringForArrive脚本
    private SteeringForArrive _arriveScript;
    //随机偏移量
    private Vector3 _randomOffset;

    public float Weight
    {
        get
        {
            return _weight;
        }
        set
        {
            _weight = value;
        }
    }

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

    /// <summary>
    /// Requires a SteeringForArrive on the same GameObject. That component gets a new empty
    /// GameObject as its target, which OnUpdate then moves.
    /// </summary>
    public void Initialize(IEntity entity)
    {
        _ownerEntity = (SheepActorEntity)entity;
        _weight = 1;
        _isEnable = true;
        _arriveScript = GetComponent<SteeringForArrive>();
        _arriveScript.Target = new GameObject("arriveTarget");
    }

    public void OnUpdate()
    {
        if(!IsEnable)
        {
            return;
        }
        // The leader is bound on the first enabled update and then cached, so a later change of
        // the owner's HeadSheepActorEntity is not followed.
        if (_leaderController == null)
        {
            _leaderController = _ownerEntity.HeadSheepActorEntity;
            Leader = _leaderController.gameObject;
        }
        leaderVelocity = _leaderController.Velocity;
        // Example: a head at (10,0,0) moving along +x with LeaderBehindDist 5 gives (5,0,0). A
        // zero velocity normalizes to zero, which puts the target on the head itself.
        Target = Leader.transform.position + LeaderBehindDist * -leaderVelocity.normalized;
        _arriveScript.Target.transform.position = Target;
    }
}
