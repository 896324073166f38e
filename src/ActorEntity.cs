/*
 * Base for pooled entity components whose behaviour lives in an EntityMachine. The owning context
 * calls OnCreate once when the component is added. After that, the Update family is forwarded to
 * the machine only while IsEnable is true. Destroy only raises OnDestroyEntity; removal and
 * release are left to whoever is subscribed.
 */
using StateMachine;
using UnityEngine;

/// <summary>
/// 非侵入式实体，通过代码进行动态挂载
/// </summary>
/// <typeparam name="TObjectData">实体携带的数据，约束类型为实体类类型，此类只能作为父类继承，无法进行其他操作</typeparam>
public abstract class ActorEntity<TObjectData> : MonoBehaviour, IActorEntity<TObjectData>
    where TObjectData : class, new()
{
    #region 实现的可埋藏起来（internal）的借口方法，以及实现的对外开发的属性等（接口直接访问方法）

    /// <summary>
    /// 内部实体状态机，通过该类实体调用状态机方法，方便拓展状态机
    /// </summary>
    public EntityMachine InternalEntityMachine { get; private set; }

    #endregion

    #region 向IEntity添加的方法

    /// <summary>
    /// 由于继承的状态机管理行为，故步骤相似，此方法即为添加特定的实体行为所进行的操作
    /// 单继承结构而非组合
    /// </summary>
    public virtual void AddActorEntityStates()
    {
    }

    #endregion

    #region 向IActorEntity添加的方法

    public event ActorEntityEvent OnDestroyEntity;
    #endregion

    #region 实现的IExecuteAct方法

    public bool IsEnable { get; set; }

    #endregion

    #region 实现的IActorEntity<TObjectData>方法

    /// <summary>
    /// 实现的数据载入接口
    /// </summary>
    public TObjectData ObjectData { get; set; }
    #endregion

    #region 实现的实体接口方法

    /// <summary>
    /// 初始化时调用
    /// </summary>
    public void OnCreate()
    {
        // Order matters: data is initialized first, then the machine is built around this entity,
        // subclasses add their states, and only then is the machine initialized.
        OnCreateDataInitialize();
        InternalEntityMachine = new EntityMachine(this);
        AddActorEntityStates();
        InternalEntityMachine.Initialize();
    }

    /// <summary>
    /// 实体行为初始化时，数据初始化入口
    /// </summary>
    public virtual void OnCreateDataInitialize()
    {
        
    }
    #endregion

    #region 实现的IAct接口

    public virtual void Initialize(IEntity entity = null)
    {
        
    }

    public virtual void UnInitialize()
    {
        // Dropping all subscribers keeps a released entity from notifying its context a second
        // time.
        OnDestroyEntity = null;
    }

    /// <summary>
    /// 如果是激活的，表示该实体行为可操作
    /// </summary>
    public virtual void OnUpdate()
    {
        // IsEnable starts as false, so nothing runs until something such as Reactivate sets it.
        if (IsEnable)
        {
            InternalEntityMachine.Update();
        }
    }
    public virtual void OnLateUpdate()
    {
        if (IsEnable)
        {
            InternalEntityMachine.LateUpdate();
        }
    }
    public virtual void OnFixedUpdate()
    {
        if (IsEnable)
        {
            InternalEntityMachine.FixedUpdate();
        }
    }

    /// <summary>
    /// 重激活 
    /// </summary>
    public void Reactivate()
    {
        IsEnable = true;
    }

    public virtual void OnActorAcquire()
    {
        
    }

    public virtual void OnActorRelease()
    {
        
    }

    public void Destroy()
    {
        // Without subscribers, for example after UnInitialize, Destroy does nothing.
        if (OnDestroyEntity != null)
        {
            OnDestroyEntity(this);
        }
    }

    #endregion
}
