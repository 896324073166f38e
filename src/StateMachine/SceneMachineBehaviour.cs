/*
 * Ties each state to a Unity scene named by its StateName and runs the states from a
 * MonoBehaviour's own Start, Update, FixedUpdate and LateUpdate. A subclass fills the states in
 * AddStates, which must also call SetInitialState because Initialize reads the initial state right
 * afterwards. A change requested with ChangeState exits the old state, loads the new state's scene
 * and listens for the active-scene event. The new state's Enter and its per-frame Update wait
 * until that event arrives, with the flags onEntering, onEntered and onExit carrying this across
 * frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StateMachine
{
    /// <summary>
    /// The Scene State Machine.
    /// </summary>
    public abstract class SceneMachineBehaviour : MonoBehaviour, IMachine
    {
        /// <summary>
        /// The Name of the Scene Machine Object.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Returns the CurrentState casted as T.
        /// </summary>
        public T CurrentState<T>() where T : IState => (T)currentState;
        /// <summary>
        /// Returns a new class of T from the States dictionary.
        /// </summary>
        public T GetState<T>() where T : IState => (T)States[typeof(T)];

        /// <summary>
        /// Whether this Machine is operating on its first Entering State.
        /// </summary>
        protected bool onEntering { get; set; }
        /// <summary>
        /// Whether this Machine is operating on its first Update State.
        /// </summary>
        protected bool onEntered { get; set; }
        /// <summary>
        /// Whether this Machine is exiting the current State.
        /// </summary>
        protected bool onExit { get; set; }

        /// <summary>
        /// The Current State.
        /// </summary>
        protected IState currentState { get; set; }
        /// <summary>
        /// The Next State.
        /// </summary>
        protected IState nextState { get; set; }
        /// <summary>
        /// The Initial State.
        /// </summary>
        protected IState initialState { get; set; }
        /// <summary>
        /// The stored State dictionary collection.
        /// </summary>
        protected Dictionary<Type, IState> States = new Dictionary<Type, IState>();

        public abstract void AddStates();

        /// <summary>
        /// Unity calls Start once before the first Update, so the states are built and the initial
        /// state entered before any per-frame step runs.
        /// </summary>
        public virtual void Start() => Initialize();

        public virtual void Initialize()
        {
            AddStates();

            currentState = initialState;
            if (currentState == null)
                throw new Exception("\n" + Name + ".NextState is null on Initialize()!\tDid you forget to call SetInitialState()?\n");


            //Initialize all of our Acts we attached in each added State within this entity machine.
            foreach (KeyValuePair<Type, IState> state in States)
                state.Value.Initialize();

            // Unlike a changed state, the initial state is entered at once without loading a
            // scene, and its Update runs from the first frame.
            onEntering = false;
            onEntered = false;
            onExit = false;
            currentState.Enter();
        }
        public virtual void Update()
        {
            //Check to see if we wish to exit the current state to a new state...
            // A change asked for while the last one still waits for its scene waits in turn until
            // that state has been entered, so each state is entered once, in its own scene.
            if (onExit && onEntering == false && onEntered == false)
            {
                currentState.Exit();

                currentState = nextState;

                // -- LOAD SCENE
                SceneManager.LoadScene(currentState.StateName);
                // The handler is subscribed after the load call, which still works because
                // SceneManager.LoadScene completes the load in a later frame.
                SceneManager.activeSceneChanged += OnActiveSceneChanged;

                nextState = null;

                // While onEntering is true the new state's Update is skipped, because its scene is
                // not yet active.
                onEntering = true;
                onExit = false;
            }

            //Check to see if we are currently Entering the state... // ---  NEW SCENE MUST HAVE LOADED
            if (onEntered)
            {
                // Reached only in the Update after OnActiveSceneChanged has run. Enter fires once,
                // and the handler is removed so later scene changes do not set onEntered again.
                // Example: the Update that handles a request calls Exit and LoadScene, and once
                // the scene is active, the following Update calls Enter and then the state's
                // Update.
                onEntering = false;
                currentState.Enter();

                SceneManager.activeSceneChanged -= OnActiveSceneChanged;
                onEntered = false;
            }

            if (onEntering == false)
                currentState.Update();
        }
        public void OnActiveSceneChanged(Scene lastScene, Scene curScene)
        {
            // Only marks the scene as ready, leaving Enter to the next Update so that it runs from
            // the machine's frame loop and not inside the scene manager's event.
            onEntering = false;
            onEntered = true;
        }
        public virtual void FixedUpdate()
        {
            // Runs only while no change is under way: from a requested change until the new state's
            // Enter, which comes in the Update after its scene is active, the state is skipped.
            if (onEntering == false && onEntered == false && onExit == false)
                currentState.FixedUpdate();
        }
        public virtual void LateUpdate()
        {
            if (onEntering == false && onExit == false)
                currentState.LateUpdate();
        }
        public void OnAnimatorIK(int layerIndex)
        {
            if (onEntering == false || onExit == false)
                return;
        }
        /// <summary>
        /// Sets the Initial State of the Machine.
        /// </summary>
        public void SetInitialState<T>() where T : IState => initialState = States[typeof(T)];
        /// <summary>
        /// Throws KeyNotFoundException unless the type was added first, so in a subclass it belongs
        /// after the AddState calls inside AddStates.
        /// </summary>
        public void SetInitialState(Type T) => initialState = States[T];
        /// <summary>
        /// Calls a State Change
        /// </summary>
        public void ChangeState<T>() where T : IState => ChangeState(typeof(T));
        public void ChangeState(Type T)
        {
            // nextState is cleared in the Update that starts the scene load, so this rejects only
            // a second request made before that Update; an unregistered type throws
            // KeyNotFoundException.
            if (nextState != null)
                throw new Exception(Name + " is already changing states, you must wait to call ChangeState()!\n");

            nextState = States[T];
            onExit = true;
        }
        /// <summary>
        /// A Check to see if the current state is T
        /// </summary>
        public bool IsCurrentState<T>() where T : IState
        {
            // Compares the exact runtime type, so a state derived from T does not match.
            if (currentState.GetType() == typeof(T))
                return true;
            return false;
        }
        public bool IsCurrentState(Type T)
        {
            if (currentState.GetType() == T)
                return true;
            return false;
        }
        /// <summary>
        /// Adds a new state to the States dictionary if it doesn't exist.
        /// </summary>
        public void AddState<T>() where T : IState, new()
        {
            if (false == ContainsState<T>())
            {
                IState state = new T();
                state.Machine = this;
                States.Add(typeof(T), state);
            }
        }
        public void AddState(Type T)
        {
            if (false == ContainsState(T))
            {
                // The type needs a public parameterless constructor for Activator.CreateInstance
                // and must be castable to State, otherwise the cast throws InvalidCastException.
                IState state = (State)Activator.CreateInstance(T);
                state.Machine = this;
                States.Add(T, state);
            }
        }
        /// <summary>
        /// Removes a State from the States dictionary if it exists.
        /// </summary>
        public void RemoveState<T>() where T : IState => States.Remove(typeof(T));
        public void RemoveState(Type T) => States.Remove(T);
        /// <summary>
        /// A check to see if the States dictionary contains the State.
        /// </summary>
        public bool ContainsState<T>() where T : IState => States.ContainsKey(typeof(T));
        public bool ContainsState(Type T) => States.ContainsKey(T);
        /// <summary>
        /// Removes all States from the state dictionary.
        /// </summary>
        public void RemoveAllStates() => States.Clear();
    }
}
