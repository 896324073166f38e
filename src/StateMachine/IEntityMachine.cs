using System;

namespace StateMachine
{
    /// <summary>
    /// Declares a state machine owned by an entity: states are keyed by type and can be added,
    /// removed, checked, fetched and switched to, with the machine carrying a name and a settable
    /// IEntity.
    /// </summary>
    public interface IEntityMachine
    {
        void SetInitialState<T>() where T : IEntityState;

        void ChangeState<T>() where T : IEntityState;

        void ChangeState(Type T);

        bool IsCurrentState<T>() where T : IEntityState;

        bool IsCurrentState(Type T);

        T GetCurrentState<T>() where T : IEntityState;


        T GetState<T>() where T : IEntityState;

        /// <summary>
        /// The new() constraint lets the machine construct the state itself from its type.
        /// </summary>
        void AddState<T>() where T : IEntityState, new();

        void RemoveState<T>() where T : IEntityState;

        bool ContainsState<T>() where T : IEntityState;
        void RemoveAllStates();
        string Name
        {
            get; set;
        }
        IEntity Entity
        {
            get; set;
        }
    }
}
