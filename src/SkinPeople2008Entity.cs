/*
 * Head sheep with resource id 2008 that leads People1008Entity followers from People1008Context
 * and starts idle. Spawning links each follower back here and counts it in FlockNum. Stop idles
 * the head and disables the followers; DestoryAll removes them and resets the head for reuse.
 */
using UnityEngine;
using DataBase;

public class SkinPeople2008Entity : HeadSheepActorEntity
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
        People1008Entity sh = Context<People1008Entity, YJCS_PlayerCharacterDefine, People1008Context>.Instance.CreateEntity(trInfo.Pos, trInfo.Rotate);
        sh.HeadSheepActorEntity = this;
        // The TrInfo goes back to the shared pool right after its vectors were passed by value, so
        // callers must not use it after this call.
        TrInfoObjPool.Push(trInfo);
        FlockNum++;
        // The zoom message goes out only in AutoMoveAndTurnByJoyState and carries the new count,
        // e.g. 3 after the third follower.
        if (InternalEntityMachine.IsCurrentState<AutoMoveAndTurnByJoyState>())
        {
            MessageDispatcher.SendMessage(this, "CameraCtrl_ZoomOnFlock", FlockNum, 0.0f);
        }
        return sh;
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.HeadSheep;
        tag = "HeadSheep";
        FlockResId = 2008;
    }

    public override void StopHeadSheepActorEntity()
    {
        InternalEntityMachine.ChangeState<NoneState>();
        SheepActorEntity[] entities = Context<People1008Entity, YJCS_PlayerCharacterDefine, People1008Context>.Instance.GetEntities();
        foreach (SheepActorEntity sheep in entities)
        {
            sheep.IsEnable = false;
        }
    }

    public override void DestoryAllSheepActorEntity()
    {
        // Followers are destroyed before the head is reset; FlockNum returns to 0, so the next
        // spawn reports 1.
        Context<People1008Entity, YJCS_PlayerCharacterDefine, People1008Context>.Instance.DestroyAllEntities();
        InternalEntityMachine.ChangeState<NoneState>();
        IsUse = false;
        IsDie = false;
        IsRecycling = false;
        FlockNum = 0;
    }
}
