/*
 * Runs a character's states as a frame-driven loop in which state changes can be requested at any
 * time but are carried out only inside Update. States are registered by type with AddState and one
 * is chosen with SetInitialState. Initialize must come after both, since it reads InitialState and
 * initializes every registered state with the owning entity. Update then performs a pending exit,
 * swaps in the next state and runs the deferred Enter before calling the state's per-frame step.
 * FixedUpdate and LateUpdate only forward to the current state, once it has been entered and while
 * no change waits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StateMachine
{
    /// <summary>
    /// The Entity State Machine.
    /// </summary>
    public class EntityMachine : IEntityMachine
    {
        /// <summary>
        /// The Name of the Entity Machine Object.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The Entity who owns this Machine.
        /// </summary>
        public IEntity Entity { get; set; }

        /// <summary>
        /// The Current State.
        /// </summary>
        protected IEntityState CurrentState { get; set; }

        /// <summary>
        /// The Next State.
        /// </summary>
        protected IEntityState NextState { get; set; }

        /// <summary>
        /// The Initial State.
        /// </summary>
        protected IEntityState InitialState { get; set; }
        /// <summary>
        /// A check to ensure its the currentState's first runtime.
        /// </summary>
        protected bool OnEnter { get; set; }
        /// <summary>
        /// A check to ensure a state change was called easier.
        /// </summary>
        protected bool OnExit { get; set; }

        /// <summary>
        /// The stored State dictionary collection.
        /// </summary>
        protected Dictionary<Type, IEntityState> States = new Dictionary<Type, IEntityState>();


        public EntityMachine(IEntity entity) => Entity = entity;


        /// <summary>
        /// Throws when no initial state was set; states added after this call are never
        /// initialized.
        /// </summary>
        public virtual void Initialize()
        {
            CurrentState = InitialState;
            if (CurrentState == null)
                throw new Exception("\n" + Name + ".NextState is null on Initialize()!\tDid you forget to call SetInitialState()?\n");

            //Initialize all of our Acts we attached in each added State within this entity machine.
            foreach (KeyValuePair<Type, IEntityState> entityState in States)
                entityState.Value.Initialize(Entity);

            // The initial state's Enter is not called here; setting OnEnter defers it to the first
            // Update, so a machine that is initialized but never updated never enters a state.
            OnEnter = true;
            OnExit = false;
        }
        public virtual void Enter()
        {}
        public virtual void Update()
        {
            // Before Initialize, or with no initial state, every per-frame call returns here
            // without effect.
            if (CurrentState == null) return;

            //Check to see if we wish to exit the current state to a new state...
            if (OnExit)
            {
                CurrentState.Exit();

                // The swap happens in the same Update as the exit, so the new state is entered
                // just below and also gets its first OnUpdate this frame. Example:
                // ChangeState<B>() called while A is current makes the next Update call A.Exit,
                // B.Enter and B.OnUpdate, in that order.
                CurrentState = NextState;
                NextState = null;

                OnEnter = true;
                OnExit = false;
            }

            //Check to see if we are currently Entering the state...
            if (OnEnter)
            {
                CurrentState.Enter();
                OnEnter = false;
            }

            CurrentState.OnUpdate();
        }
        public virtual void FixedUpdate()
        {
            if (CurrentState == null) return;

            // Runs only while neither flag is set: a physics step that comes before Update has
            // entered the state, or while a change waits for the next Update, skips the state.
            if (OnEnter == false && OnExit == false)
                CurrentState.OnFixedUpdate();
        }
        public virtual void LateUpdate()
        {
            if (CurrentState == null) return;

            if (OnEnter == false && OnExit == false)
                CurrentState.OnLateUpdate();
        }
        public virtual void Exit()
        {}
        /// <summary>
        /// Sets the Initial State of the Machine.
        /// </summary>
        public void SetInitialState<T>() where T : IEntityState => InitialState = States[typeof(T)];
        /// <summary>
        /// Calls a State Change
        /// </summary>
        public void ChangeState<T>() where T : IEntityState => ChangeState(typeof(T));
        public void ChangeState(Type T)
        {
            // Throws KeyNotFoundException for an unregistered type. A second call before the next
            // Update overwrites NextState, so only the last request takes effect, and requesting
            // the current type exits and re-enters the same instance.
            NextState = States[T];
            OnExit = true;
        }
        /// <summary>
        /// A Check to see if the current state is T
        /// </summary>
        public bool IsCurrentState<T>() where T : IEntityState
        {
            // Compares the exact runtime type, so a state derived from T does not match; this
            // throws NullReferenceException before Initialize, while CurrentState is still null.
            if (CurrentState.GetType() == typeof(T))
                return true;

            return false;
        }
        public bool IsCurrentState(Type T)
        {
            if (CurrentState.GetType() == T)
                return true;

            return false;
        }
        /// <summary>
        /// Adds a new state to the States dictionary if it doesn't exist.
        /// </summary>
        public void AddState<T>() where T : IEntityState, new()
        {
            // Each type is stored once, and adding an already registered type keeps the existing
            // instance unchanged.
            if (false == ContainsState<T>())
            {
                IEntityState state = new T();
                state.Machine = this;
                States.Add(typeof(T), state);
            }            
        }
        /// <summary>
        /// Removes a State from the States dictionary if it exists.
        /// </summary>
        public void RemoveState<T>() where T : IEntityState => States.Remove(typeof(T));
        /// <summary>
        /// A check to see if the States dictionary contains the State.
        /// </summary>
        public bool ContainsState<T>() where T : IEntityState => States.ContainsKey(typeof(T));
        /// <summary>
        /// Removes all States from the state dictionary.
        /// </summary>
        public void RemoveAllStates() => States.Clear();
        /// <summary>
        /// Returns the CurrentState.
        /// </summary>
        public T GetCurrentState<T>() where T : IEntityState => (T)CurrentState;
        /// <summary>
        /// Returns a stored State.
        /// </summary>
        public T GetState<T>() where T : IEntityState => (T)States[typeof(T)];
    }
}
