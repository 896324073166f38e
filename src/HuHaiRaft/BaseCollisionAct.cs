/*
 * Base for MonoBehaviour acts that handle collision and trigger callbacks relayed through a
 * SheepActorEntity's delegate fields. Initialize stores the entity and subscribes the six virtual
 * handlers. UnInitialize removes the same six handlers. Subclasses override only the handlers they
 * need.
 */
using DataBase;
using UnityEngine;

namespace HuHaiRaft
{
    /// <summary>
    /// 碰撞处理的行为基类。
    /// 该类定义了碰撞检测、碰撞处理流程中需要执行的基本行为：包括初始化、 初始化碰撞监听操作、碰撞检测事件处理等。
    /// 
    /// 要求设计该类的主要考虑因素：
    ///
    /// 1.YJCS定义的游戏对象，并不接管Msg事件的调用，如果希望响应监听碰撞消息，
    /// 需要设置具体的act行为系统，接受碰撞事件的代理，并处理碰撞事件；YJCS将该类的设计完全续到
    /// 面向对象的范畴中，从而使得具体的act具体内容实现的功能单一、可以重用、方便编写。
    /// 2.碰撞行为方法涵盖了碰撞开始、碰撞中、碰撞结束、触发器开始、触发器中、触发器结束的行为，
    /// 一般仅重写相关的方法，实现具体的被碰撞的业务处理即可。
    /// </summary>
    public class BaseCollisionAct : MonoBehaviour, IInitializeAct, IUnInitializeAct
    {
        protected SheepActorEntity SheepActorEntity;

        public virtual void Initialize(IEntity entity)
        {
            // This is a direct cast, so an entity of another type throws InvalidCastException. A
            // null entity gets through the cast, but the registration step then throws
            // NullReferenceException.
            SheepActorEntity = (SheepActorEntity) entity;

            RegisterCollisionEvents();
        }

        /// <summary>
        /// An override that subscribes differently should mirror its change in
        /// UnRegisterCollisionEvents, so that teardown removes exactly what was added.
        /// </summary>
        protected virtual void RegisterCollisionEvents()
        {
            SheepActorEntity.OnCollisionEnterEvents += OnCollisionEnter;
            SheepActorEntity.OnCollisionStayEvents += OnCollisionStay;
            SheepActorEntity.OnCollisionExitEvents += OnCollisionExit;

            SheepActorEntity.OnTriggerEnterEvents += OnTriggerEnter;
            SheepActorEntity.OnTriggerStayEvents += OnTriggerStay;
            SheepActorEntity.OnTriggerExitEvents += OnTriggerExit;
        }

        /// <summary>
        /// Removing a delegate that was never added does nothing. Calling this before Initialize
        /// throws, because SheepActorEntity is still null.
        /// </summary>
        protected virtual void UnRegisterCollisionEvents()
        {
            SheepActorEntity.OnCollisionEnterEvents -= OnCollisionEnter;
            SheepActorEntity.OnCollisionStayEvents -= OnCollisionStay;
            SheepActorEntity.OnCollisionExitEvents -= OnCollisionExit;

            SheepActorEntity.OnTriggerEnterEvents -= OnTriggerEnter;
            SheepActorEntity.OnTriggerStayEvents -= OnTriggerStay;
            SheepActorEntity.OnTriggerExitEvents -= OnTriggerExit;
        }

        /// <summary>
        /// These names match Unity's physics messages, so Unity can also call them directly when
        /// this component's own GameObject takes part in a contact, in addition to the entity's
        /// delegates.
        /// </summary>
        public virtual void OnCollisionEnter(Collision collision)
        {
        }

        public virtual void OnCollisionStay(Collision collision)
        {
        }

        public virtual void OnCollisionExit(Collision collision)
        {
        }

        public virtual void OnTriggerEnter(Collider otherCollider)
        {
        }

        public virtual void OnTriggerStay(Collider otherCollider)
        {
        }

        public virtual void OnTriggerExit(Collider otherCollider)
        {
        }

        public virtual void UnInitialize()
        {
            UnRegisterCollisionEvents();
        }
    }
}
