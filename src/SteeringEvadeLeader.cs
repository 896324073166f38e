/*
 * Decides each frame whether a sheep is too close to the point just ahead of its head sheep, and
 * switches the sibling EvadeTargetAct on or off to match. It does not steer by itself;
 * EvadeTargetAct does the moving once it is enabled.
 */
using UnityEngine;

//逃开Leader
public class SteeringEvadeLeader : InitializeAct,IExecuteAct
{
    private SheepActorEntity _ownerSheepActorEntity;
    public GameObject Leader;
    public bool IsEnable { get; set; }
    private bool _isPlanar;
    private Vector3 _leaderAhead;
    private float Leader_behind_dist;
    private Vector3 _dist;
    public float EvadeDistance;
    private float _sqrEvadeDistance;
    private EvadeTargetAct _evadeTargetActScript;
    public override void Initialize(IEntity entity)
    {
        _ownerSheepActorEntity = (SheepActorEntity) entity;
        // The inspector value is overwritten here, and the squared distance is computed only once,
        // so changing EvadeDistance after Initialize has no effect.
        EvadeDistance = 1f;
        _evadeTargetActScript = GetComponent<EvadeTargetAct>();
        _isPlanar = _ownerSheepActorEntity.IsPlanar;
        Leader_behind_dist = 1f;
        _sqrEvadeDistance = EvadeDistance * EvadeDistance;
    }

    public void OnUpdate()
    {
        if (!IsEnable || _ownerSheepActorEntity.HeadSheepActorEntity == null)return;
        Leader = _ownerSheepActorEntity.HeadSheepActorEntity.gameObject;
        // The checked point is 1 unit ahead of the leader along its heading. If the leader is
        // standing still, the normalized velocity is zero and the point is the leader's own
        // position.
        _leaderAhead = Leader.transform.position + _ownerSheepActorEntity.HeadSheepActorEntity.Velocity.normalized *
            Leader_behind_dist;
        _dist = transform.position - _leaderAhead;
        if (_isPlanar)
        {
            _dist.y = 0;
        }
        // Squared lengths are compared so no square root is needed. With EvadeDistance 1, a sheep
        // 0.8 units from the point has sqrMagnitude 0.64 < 1 and starts evading.
        if (_dist.sqrMagnitude < _sqrEvadeDistance)
        {
            _evadeTargetActScript.IsEnable = true;
            Debug.DrawLine(transform.position, Leader.transform.position);
            return;
        }
        _evadeTargetActScript.IsEnable = false;
    }
}
