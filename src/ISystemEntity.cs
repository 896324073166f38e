/*
 * Extends IEntity with a call that adds the system's states.
 */
using StateMachine;

public interface ISystemEntity : IEntity
{
    void AddSystemStates();
}
