/*
 * An entity state whose entry runs only the base EntityState behaviour.
 */
using UnityEngine;
using StateMachine;
using GamePlay.NPC;

public class InitGeneratorPos : EntityState
{
    public override void Enter()
    {
        base.Enter();
    }

}
