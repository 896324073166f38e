/*
 * Base for flock followers of a head sheep. It registers the init, idle, follow-head and
 * self-destroy states, and starts in the init state.
 */
using UnityEngine;
using DataBase;

public class FlockSheepActorEntity : SheepActorEntity
{
    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<PeopleInitDataState>();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<FollowHeadSheepNavMeshState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<PeopleInitDataState>();
    }

    public override void OnActorAcquire()
    {
        base.OnActorAcquire();
        // Being acquired skips the init state and starts following at once; clearing IsRecycling
        // and setting IsEnable make the reused follower active again.
        InternalEntityMachine.ChangeState<FollowHeadSheepNavMeshState>();
        IsRecycling = false;
        IsEnable = true;
    }

    public override void OnActorRelease()
    {
        base.OnActorRelease();
        IsEnable = false;
    }
}
