/*
 * Abstract base for a head sheep that owns a flock. Subclasses spawn, stop and destroy their own
 * follower type, and FlockNum counts the followers spawned since the last reset.
 */
using UnityEngine;
using DataBase;

public abstract class HeadSheepActorEntity : SheepActorEntity
{
    public bool IsUse;//是否被实例化了
    public int FlockNum;
    public Quaternion LookQuaternion; //人物朝向
    public GameObject TargetGo; //目标方向
    public string SheepName;//创建者是谁
    public bool IsDie;

    public abstract FlockSheepActorEntity CreateFlockSheepActorEntity(TrInfo trInfo);
    public abstract void StopHeadSheepActorEntity();
    public abstract void DestoryAllSheepActorEntity();

    public override void OnActorAcquire()
    {
        base.OnActorAcquire();
        IsRecycling = false;
    }
}
