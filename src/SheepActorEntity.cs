/*
 * Shared base for free, flock and head sheep, with the SheepType enum that tells them apart. A
 * static pool of TrInfo pose snapshots is shared by all sheep. GetTrInfo fills one from the
 * current transform, and a head sheep passes it to CreateFlockSheepActorEntity, which pushes it
 * back after spawning there.
 */
using UnityEngine;
using DataBase;

public enum SheepType
{
    FreeSheep,//自由的羊
    FlockSheep,//羊群的羊
    HeadSheep, //鹅叫的羊
}

public abstract class SheepActorEntity : RoleActorEntity<YJCS_PlayerCharacterDefine>
{
    public class TrInfo
    {
        public Vector3 Pos;
        public Vector3 Rotate;
    }

    /// <summary>
    /// Static, so one pool serves every sheep; the second callback zeroes both vectors of a pooled
    /// TrInfo.
    /// </summary>
    public static ObjectPool<TrInfo> TrInfoObjPool = new ObjectPool<TrInfo>(() => new TrInfo(),
                                                                      (trInfo) =>
                                                                      {
                                                                          trInfo.Pos = Vector3.zero;
                                                                          trInfo.Rotate = Vector3.zero;
                                                                      });

    public TrInfo GetTrInfo()
    {
        TrInfo trInfo = TrInfoObjPool.Get();
        trInfo.Pos = transform.position;
        trInfo.Rotate = transform.eulerAngles;
        return trInfo;
    }

    public bool IsRecycling = false;
    public SheepType SheepType = SheepType.FreeSheep;//对象池资源类型
    public int FlockResId;//羊群的ID GameObject Tag
    /// <summary>
    /// Set by the head sheep that spawned this follower.
    /// </summary>
    public HeadSheepActorEntity HeadSheepActorEntity;
    public HeadSheepActorEntity AssimilationHeadSheepActorEntity;//被同化的头羊
}
