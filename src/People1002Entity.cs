/*
 * Flock follower with resource id 1002, tagged FlockSheep; all behaviour is inherited from
 * FlockSheepActorEntity.
 */
using UnityEngine;
using DataBase;

public class People1002Entity : FlockSheepActorEntity
{
    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1002;
    }
}
