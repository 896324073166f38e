/*
 * Runs a system's logic through an EntityMachine state machine. Initialize builds the machine
 * once, lets subclasses register states through AddSystemStates, and then initializes the machine.
 * The three update hooks forward to the machine only when it exists and IsEnable is true.
 * UnInitialize tells the machine to exit.
 */
using StateMachine;

namespace HuHaiRaft
{
    /// <summary>
    /// 逻辑系统实体。
    /// </summary>
    public abstract class LogicSystemEntity : ISystemEntity
    {
        /// <summary>
        /// 状态机。
        /// </summary>
        public EntityMachine InternalEntityMachine { get;  private set;}

        /// <summary>
        /// 初始化。
        /// </summary>
        /// <param name="entity"></param>
        public virtual void Initialize(IEntity entity = null)
        {
            // This guard makes any repeated Initialize call a no-op, and the entity argument is
            // ignored either way.
            if (InternalEntityMachine == null)
            {
                InternalEntityMachine = new EntityMachine(this);
                
                // AddSystemStates runs between construction and InternalEntityMachine.Initialize,
                // so an override registers its states before the machine is initialized.
                AddSystemStates();

                InternalEntityMachine.Initialize();
            }
        }

        public virtual void AddSystemStates()
        {
        }

        /// <summary>
        /// IsEnable defaults to false, so the machine does not tick until something sets it, even
        /// after Initialize has run.
        /// </summary>
        public bool IsEnable { get; set; }

        public virtual void OnLateUpdate()
        {
            if (InternalEntityMachine != null && IsEnable)
            {
                InternalEntityMachine.LateUpdate();
            }
        }

        public virtual void OnFixedUpdate()
        {
            if (InternalEntityMachine != null && IsEnable)
            {
                InternalEntityMachine.FixedUpdate();
            }
        }

        public virtual void OnUpdate()
        {
            if (InternalEntityMachine != null && IsEnable)
            {
                InternalEntityMachine.Update();
            }
        }

        /// <summary>
        /// Exit runs regardless of IsEnable. The machine reference is kept afterwards, so a later
        /// Initialize call will not rebuild it.
        /// </summary>
        public virtual void UnInitialize()
        {
            if (InternalEntityMachine != null)
            {
                InternalEntityMachine.Exit();
            }
        }
    }
}
