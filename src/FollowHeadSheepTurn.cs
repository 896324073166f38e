/*
 * Snaps this sheep's rotation to its head sheep's rotation about every 0.3 seconds instead of
 * every frame.
 */
using UnityEngine;


/// <summary>
/// 跟随群头朝向行为
/// </summary>
public class FollowHeadSheepTurn : MonoBehaviour,IInitializeAct,IExecuteAct
{
    private bool _isEnable;
    public AiSheepActorEntity AiSheepActorEntity;
    public HeadSheepActorEntity HeadSheepActorEntity;
    private float _timer;

    public float IntervalTime;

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
    /// The head is captured once here, so the sheep keeps copying the head it had at
    /// initialization. IsEnable is not set here and stays false until it is assigned.
    /// </summary>
    public void Initialize(IEntity entity)
    {
        AiSheepActorEntity = (AiSheepActorEntity)entity;
        this.HeadSheepActorEntity = AiSheepActorEntity.HeadSheepActorEntity;
        _timer = 0;
        IntervalTime = 0.3f;
    }

    public void OnUpdate()
    {
        if (!IsEnable)
        {
            return;
        }
        // The frame that crosses the interval only adds time; the rotation is copied on the next
        // frame.
        if(_timer > IntervalTime)
        {
            AiSheepActorEntity.transform.rotation = HeadSheepActorEntity.transform.rotation;
            _timer = 0;
        }
        else
        {
            _timer += Time.deltaTime;
        }
        
        
    }
}
