/*
 * Flock follower with resource id 1009, tagged FlockSheep; all behaviour is inherited from
 * FlockSheepActorEntity.
 */
using UnityEngine;
using DataBase;

public class People1009Entity : FlockSheepActorEntity
{
    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1009;
    }
}
