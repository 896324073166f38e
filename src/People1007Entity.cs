/*
 * Flock follower with resource id 1007, tagged FlockSheep; all behaviour is inherited from
 * FlockSheepActorEntity.
 */
using UnityEngine;
using DataBase;

public class People1007Entity : FlockSheepActorEntity
{
    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1007;
    }
}
