/*
 * A head sheep variant whose flock members are People1009 entities. It registers the idle,
 * joystick, AI roaming and absorbed states, with idle as the start state.
 * CreateFlockSheepActorEntity spawns a follower from a pooled TrInfo and counts it, and the stop
 * and destroy methods act on every entity in the People1009 context.
 */
using DataBase;
using UnityEngine;


public class SkinPeople2009Entity : HeadSheepActorEntity
{
    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<AutoMoveAndTurnByJoyState>();
        InternalEntityMachine.AddState<AiMoveState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<NoneState>();
    }

    public override FlockSheepActorEntity CreateFlockSheepActorEntity(TrInfo trInfo)
    {
        var clone = Context<People1009Entity, YJCS_PlayerCharacterDefine,
            People1009Context>.Instance.CreateEntity(trInfo.Pos, trInfo.Rotate);
        clone.HeadSheepActorEntity = this;
        TrInfoObjPool.Push(trInfo);
        FlockNum++;
        // The camera zoom message carries the new FlockNum and is sent only while this head is in
        // joystick steering; AI-controlled heads grow without it.
        if (InternalEntityMachine.IsCurrentState<AutoMoveAndTurnByJoyState>())
        {
            MessageDispatcher.SendMessage(this, "CameraCtrl_ZoomOnFlock", FlockNum, 0);
        }

        return clone;
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.HeadSheep;
        tag = "HeadSheep";
        FlockResId = 2009;
    }

    public override void StopHeadSheepActorEntity()
    {
        InternalEntityMachine.ChangeState<NoneState>();
        var entities = Context<People1009Entity, YJCS_PlayerCharacterDefine, People1009Context>.Instance.GetEntities();
        foreach (var sheepActorEntity in entities)
        {
            // Every People1009 entity in the context is disabled, not only those whose
            // HeadSheepActorEntity is this head.
            sheepActorEntity.IsEnable = false;
        }
    }

    // 删除所有玩家扮演的羊
    public override void DestoryAllSheepActorEntity()
    {
        Context<People1009Entity,YJCS_PlayerCharacterDefine, People1009Context>.Instance.DestroyAllEntities();
        InternalEntityMachine.ChangeState<NoneState>();
        // 初始化
        IsUse = false;
        IsDie = false;
        IsRecycling = false;
        FlockNum = 0;
    }
 
}
