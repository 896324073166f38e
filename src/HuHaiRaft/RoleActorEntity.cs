/*
 * Generic actor base that exposes collision and trigger delegate fields, which act components such
 * as BaseCollisionAct subscribe to. It also holds movement settings: velocity, a speed cap and a
 * planar flag.
 */
using UnityEngine;

namespace HuHaiRaft
{
    public abstract class RoleActorEntity<TObjectData> : ActorEntity<TObjectData> where TObjectData : class, new()
    {
        // ----------- 碰撞代理
        public delegate void CollisionDelegate(Collision collision);

        public delegate void TriggerDelegate(Collider otherCollider);

        /// <summary>
        /// These are public delegate fields rather than events, so any code can invoke or replace
        /// them; += combines handlers.
        /// </summary>
        public CollisionDelegate OnCollisionEnterEvents;

        // 碰撞中调用的事件
        public CollisionDelegate OnCollisionStayEvents;

        // 碰撞离开时调用的事件
        public CollisionDelegate OnCollisionExitEvents;

        // 触发器碰撞开始时调用的事件
        public TriggerDelegate OnTriggerEnterEvents;

        // 触发器碰撞中调用的事件
        public TriggerDelegate OnTriggerStayEvents;

        // 触发器碰撞离开时调用的事件
        public TriggerDelegate OnTriggerExitEvents;

        // 游戏船只具备的速度
        public Vector3 Velocity;

        // 马达的最大速度
        public float MaxSpeed = 10.0f;

        // 控制被控制的船只是否是平面运动，不是平面运动的话，速度就不受Y方向约束
        public bool IsPlanar = true;
    }
}
