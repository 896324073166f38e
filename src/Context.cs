/*
 * Gives each entity type one self-created manager that acquires entity GameObjects from a pool and
 * keeps the list of live entities. Each frame it drives their Update, FixedUpdate and LateUpdate.
 * Destroying an entity runs through its OnDestroyEntity event. The entity is removed from the live
 * list, updated once more in the next Update, and only then released to the pool. A subclass must
 * assign GoPool, usually from InitializeGoPool, before the first CreateEntity.
 */
using System.Collections.Generic;
using Umbrace.Unity.PurePool;
using UnityEngine;

/// <summary>
/// 实体管理上下文，实体类是挂载在游戏物体上的脚本，该类封装此类实例的创建，保存，缓存池管理，销毁与释放
/// </summary>
/// <typeparam name="TEntity">实体类型，用来约束实体，继承于Unity.MonoBehaviour可以被挂载且实现接口IActorEntity</typeparam>
/// <typeparam name="TObjectData">实体携带的数据，提供一个创建的类型参数，约束只能是自定义类型</typeparam>
/// <typeparam name="TContext">上下文类型，单例模式，约束继承于Unity.MonoBehaviour且实现IContext接口</typeparam>
public class Context<TEntity, TObjectData, TContext> : MonoBehaviour, IContext<TEntity, TObjectData>, IContext
    where TEntity : MonoBehaviour, IActorEntity<TObjectData>
    where TObjectData : class, new()
    where TContext : MonoBehaviour, IContext
{
    #region 内部字段

    private static TContext _instance;
    private List<TEntity> _entities = new List<TEntity>(); //所有活跃的实体集合
    private List<TEntity> _waitToReleaseEntity = new List<TEntity>(); //等待释放回收的实体，这些实体已经销毁，实体行为无法继续进行，但需要被更新，等待池释放后从场景移除
    private GameObjectPool _goPool; //该脚本实例管理的实体所依附的游戏物体的缓冲池
    private TEntity[] _entitiesCache; //转出对于类型的实体数组，由于转换后者较公用，所以有缓存，但需要注意的是，缓存的数组元素改变时，其改变会自动反映到集合的类型元素
    private ActorEntityEvent _cachedDestroyActorEntity; //实体脚本的销毁事件的回调缓存
    #endregion

    #region 外部对外开放的属性

    public static TContext Instance
    {
        get
        {
            // The manager creates its own host object on first access. That object is tagged
            // "Destroy" and kept across scene loads.
            if (_instance == null)
            {
                var go = new GameObject(typeof(TContext).Name);
                _instance = go.AddComponent<TContext>();
                go.tag = "Destroy";
                DontDestroyOnLoad(go); //场景跳转时不会销毁
            }
            return _instance;
        }
    }

    public int Count
    {
        get { return _entities.Count; }
    }

    public GameObjectPool GoPool
    {
        get { return _goPool; }
        // The setter also hooks the acquire handler and caches the destroy delegate. If the pool
        // were set by other means, CreateEntity would subscribe a null delegate.
        set
        {
            _goPool = value;
            _goPool.ObjectAcquiredEvent.AddListener(OnObjectAcquire);
            _cachedDestroyActorEntity = OnDestroyEntity;
        }
    }

    public virtual void InitializeGoPool()
    {
        
    }

    /// <summary>
    /// 当从缓冲池中Acquire时调用，主要用于实体被缓存然后再挂载脚本
    /// </summary>
    private void OnObjectAcquire(GameObject go)
    {
        // A pooled object that already has the component skips OnCreate, so the state machine is
        // built only the first time. OnActorAcquire runs on every acquisition.
        TEntity entity = go.GetComponent<TEntity>();
        if (!entity)
        {
            entity = go.AddComponent<TEntity>();
            // The context's ObjectData is handed over only when the component is first added.
            // Changing it later does not affect recycled entities.
            entity.ObjectData = ObjectData; //初始化实体所携带的数据参数
            entity.OnCreate(); //初始化实体状态机
        }
        entity.OnActorAcquire(); //执行实体脚本的特定
    }
    #endregion

    #region 外部行为

    public TEntity CreateEntity(Vector3 pos, Vector3 rotate)
    {
        if (_goPool == null)
        {
            InitializeGoPool();
        }
        // The GetComponent below relies on the acquire handler having already added the component
        // to this object.
        GameObject go = _goPool.Acquire();
        go.transform.position = pos;
        go.transform.eulerAngles = rotate;
        TEntity entity = go.GetComponent<TEntity>();
        _entities.Add(entity);
        // Any change to _entities invalidates the snapshot array returned by GetEntities.
        _entitiesCache = null;
        entity.OnDestroyEntity += _cachedDestroyActorEntity;
        return entity;
    }

    public TObjectData ObjectData { get; set; }

    public void DestroyAllEntities()
    {
        // The loop runs over the snapshot array, because each Destroy removes the entity from
        // _entities through the callback.
        foreach (TEntity entity in GetEntities())
        {
            entity.Destroy();
        }
        _entities.Clear();
    }

    public bool HasEntity(TEntity entity)
    {
        return _entities.Contains(entity);
    }

    public TEntity[] GetEntities()
    {
        if (_entitiesCache == null)
        {
            // Callers share this array, so it should be treated as read-only. It is rebuilt only
            // after the list changes.
            _entitiesCache = new TEntity[_entities.Count];
            _entities.CopyTo(_entitiesCache);
        }
        return _entitiesCache;
    }

    private void OnDestroyEntity(IActorEntity entity)
    {
        var specificEntity = (TEntity) entity;
        // Removing the same entity twice, or one this context does not own, only logs the error
        // and skips release.
        if (!_entities.Remove(specificEntity))
        {
            Debug.LogError("实体移除失败,集合中未包含该实体");
            return;
        }
        _entitiesCache = null; //实体集合元素改变，清除缓存
        entity.OnActorRelease(); //执行特定的实体脚本的释放之前
        _waitToReleaseEntity.Add(specificEntity);
        // UnInitialize clears the entity's event subscribers, so a later Destroy call on it raises
        // nothing.
        specificEntity.UnInitialize(); //关闭实体状态机，执行实体机特有释放操作，内含 OnLeave -> CleanUp
    }
    #endregion

    #region 对外提供的重置操作
    public void Reset()
    {
        DestroyAllEntities();
    }
    #endregion

    #region 通过循环体调用来自脚本实体的状态机Update &  释放等待的实体，意味实体销毁后的，但毕竟已经在执行过程中，释放会造成报错，所以等销毁后，完成本帧的所有更新后决定回收到缓存池
    protected virtual void Update()
    {
        if (_entities.Count != 0)
        {
            for (int i = 0; i < _entities.Count; i++)
            {
                TEntity entity = _entities[i];
                entity.OnUpdate();
                // An entity that destroyed itself in its update has left the list, and the next one
                // has moved into its index, so that index is run again.
                if (i < _entities.Count && _entities[i] != entity)
                {
                    i--;
                }
            }
        }
        if (_waitToReleaseEntity.Count != 0)
        {
            for (int i = 0; i < _waitToReleaseEntity.Count; i++)
            {
                // A queued entity gets one more update before its object goes back to the pool.
                // The queue is cleared afterwards so that no object is released twice.
                _waitToReleaseEntity[i].OnUpdate();
                _goPool.Release(_waitToReleaseEntity[i].gameObject);
            }
            _waitToReleaseEntity.Clear();
        }
    }
    #endregion

    #region 通过循环体调用来自脚本实体的状态机FixedUpdate

    protected virtual void FixedUpdate()
    {
        if (_entities.Count != 0)
        {
            for (int i = 0; i < _entities.Count; i++)
            {
                _entities[i].OnFixedUpdate();
            }
        }
    }
    #endregion

    #region 通过循环体调用LateUpdate
    protected virtual void LateUpdate()
    {
        if (_entities.Count != 0)
        {
            for (int i = 0; i < _entities.Count; i++)
            {
                _entities[i].OnLateUpdate();
            }
        }
    }
    #endregion
}
