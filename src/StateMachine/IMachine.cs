using System;

namespace StateMachine
{
    /// <summary>
    /// Declares a general state machine over IState, with generic and Type-based forms of setting
    /// the initial state, adding, removing, checking and changing states.
    /// </summary>
    public interface IMachine
    {
        void SetInitialState<T>() where T : IState;

        void SetInitialState(Type T);

        void ChangeState<T>() where T : IState;

        void ChangeState(Type T);

        bool IsCurrentState<T>() where T : IState;

        bool IsCurrentState(Type T);

        T CurrentState<T>() where T : IState;


        T GetState<T>() where T : IState;

        /// <summary>
        /// The generic AddState needs a parameterless constructor; the Type overload carries no
        /// such constraint.
        /// </summary>
        void AddState<T>() where T : IState, new();

        void AddState(Type T);

        void RemoveState<T>() where T : IState;

        void RemoveState(Type T);

        bool ContainsState<T>() where T : IState;

        bool ContainsState(Type T);

        void RemoveAllStates();
        string Name
        {
            get; set;
        }
    }
}
