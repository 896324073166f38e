/*
 * Base class for entity states in which every step is an empty virtual for subclasses to override.
 * It records the owning entity when the machine initializes it, and exposes typed casts of that
 * entity and of the machine assigned by AddState.
 */
using UnityEngine;

namespace StateMachine
{
    /// <summary>
    /// The abstract State that operates an EntityMachine.
    /// </summary>
    public abstract class EntityState : IEntityState, IInitializeAct, IAct, IExecuteAct, IFixedExecuteAct, ILateExecuteAct
    {
        /// <summary>
        /// The State Name.
        /// </summary>
        public string StateName { get; set; }

        public virtual void Initialize(IEntity entity)
        {
            // Entity has a private setter, so this call from the machine's Initialize is the only
            // place it is set; an override that skips the base leaves Entity null.
            Entity = entity;
        }

        public TAct GetAct<TAct>(GameObject go) where TAct : Component
        {
            // Returns the component already on the GameObject, or adds one when none is found, so
            // repeated calls for the same type reuse a single component.
            if (go.GetComponent<TAct>() != null)
                return go.GetComponent<TAct>();
            else
                return go.AddComponent<TAct>();
        }

        public virtual void Enter()
        {}
        public virtual void OnUpdate()
        {}
        public virtual void OnFixedUpdate()
        {}
        public virtual void OnLateUpdate()
        {}
        public virtual void Exit()
        {}

        /// <summary>
        /// Returns the Machine as a new class that cast from IMachine stored.
        /// </summary>
        public IEntityMachine Machine { get; set; }
        /// <summary>
        /// Returns a bool check if this state is enabled.
        /// </summary>
        public bool IsEnable { get => Machine.IsCurrentState(GetType()); set {} }

        /// <summary>
        /// The IEntity owner.
        /// </summary>
        public IEntity Entity { get; private set; }

        /// <summary>
        /// Returns the entity as a new class that cast from IEntity stored.
        /// </summary>
        public T GetEntity<T>() where T : IEntity => (T)Entity;
        /// <summary>
        /// Returns the machine as a new class that cast from IMachine stored.
        /// </summary>
        public T GetMachine<T>() where T : IEntityMachine => (T)Machine;
    }
}
