/*
 * Combines the initialize, update, fixed, late and uninitialize act interfaces with an
 * EntityMachine accessor.
 */
using StateMachine;
using UnityEngine;

public interface IEntity :
    IInitializeAct,
    IAct,
    IExecuteAct,
    IFixedExecuteAct,
    ILateExecuteAct,
    IUnInitializeAct
{
    #region Property

    EntityMachine InternalEntityMachine
    {
        get;
    }
    #endregion

}
