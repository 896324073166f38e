/*
 * Flock follower with resource id 1011, tagged FlockSheep; all behaviour is inherited from
 * FlockSheepActorEntity.
 */
using UnityEngine;
using DataBase;

public class People1011Entity : FlockSheepActorEntity
{
    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1011;
    }
}
