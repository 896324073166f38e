/*
 * A free sheep that moves on its own rather than following a head. It registers the init, idle,
 * target-seeking move and self-destroy states. It switches to the move state when acquired and to
 * the idle state when released, and tags itself FreeSheep with resource id 1000.
 */
using UnityEngine;
using DataBase;

public class People1000Entity : SheepActorEntity
{
    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<PeopleInitDataState>();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<FindTargetPointAndMoveState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<PeopleInitDataState>();
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FreeSheep;
        tag = "FreeSheep";
        FlockResId = 1000;
    }

    public override void OnActorAcquire()
    {
        base.OnActorAcquire();
        IsRecycling = false;
        InternalEntityMachine.ChangeState<FindTargetPointAndMoveState>();
    }

    public override void OnActorRelease()
    {
        base.OnActorRelease();
        InternalEntityMachine.ChangeState<NoneState>();
    }
}
