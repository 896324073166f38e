/*
 * Holds an actor's data and the list of ComponentBase instances on its GameObject, and drives that
 * list as a group. An actor is set up in two steps, InitializeActorData and then
 * InitializeComponents. A builder can run them, or Start runs them with ActorConfigId when
 * CreatedByBuilder is false. AddNewComponent attaches and initializes a component, reusing one of
 * the same ComponentType if the list already has it. ResetActor resets the data and then every
 * component, for reuse from an object pool.
 */
using System.Collections.Generic;
using UnityEngine;

// 角色类. 角色身上绑定的主要组件都应该通过角色类来管理.
// 角色可以是玩家控制的, 也可以是AI控制的, 也可以是两者的集合.
public class ActorBase : MonoBehaviour
{
    // 角色数据
    public ActorData ActorData;
    
    // 角色配置表ID, 在场景中放置角色时可能会用到
    [Tooltip("直接挂脚本的话，此处输入配置表ID")]
    public int ActorConfigId;

    protected bool _isAlive;
    public virtual bool IsAlive
    {
        get { return _isAlive;}
        set
        {
            _isAlive = value;
        }
    }

    // 组件列表
    private readonly List<ComponentBase> _components = new List<ComponentBase>();
    // [test] 当前ActorBase类及其子类由代码动态生成，并非直接将脚本挂到角色身上
    public bool CreatedByBuilder = true;

    protected virtual void Start()
    {
        // CreatedByBuilder defaults to true, so only a hand-placed actor with the flag cleared
        // sets itself up here. Builder-made actors were already initialized by
        // BuilderBase.CreateActorSync.
        if (!this.CreatedByBuilder)
        {
            this.InitializeActorData(this.ActorConfigId);
            this.InitializeComponents();
        }
    }
    
    // 需要在子类中重写不同的ActorData
    // 以便声明不同角色数据可以存储哪些数据项, 比如Snake特有的数据项
    // 很多组件的初始化都是依赖于ActorData, 因此此方法要优先于InitializeComponents()执行 
    public virtual void InitializeActorData(int actorConfigId)
    {
        
    }
    
    // 虚函数, 子类重写以初始化自定义组件
    public virtual void InitializeComponents()
	{
        
	}

    // 在角色上添加新组件
    public T AddNewComponent<T>(ComponentType componentType) where T : ComponentBase
    {
	    // 在角色身上寻找是否已经存在想要添加的组件, 如果存在, 初始化一下, 并返回该组件
	    for (int i = 0; i < _components.Count; i++)
	    {
		    // Matching is by the component's Type, not by T. A match is initialized again, which
		    // in ComponentBase registers its events again. It is then cast to T, which throws if
		    // the stored component is a different class.
		    if (componentType == _components[i].Type)
		    {
			    _components[i].InitializeComponent(this);
			    return (T) _components[i];
		    }
	    }
	    
	    // 如果不存在该组件, 添加新组件
        T targetComponent = gameObject.AddComponent<T>();
        // A component whose Type is still None is logged but still added. A later call with the
        // same componentType will not match it, because the stored Type is None.
        if (targetComponent.Type == ComponentType.None)
        {
	        Debug.LogError(componentType + " 's ComponentType is None. Check your script.");
        }
        _components.Add(targetComponent);
        targetComponent.InitializeComponent(this);

        return targetComponent;
    }

    // 移除组件
    public void RemoveComponent(ComponentType type)
    {
        for (int i = 0; i < _components.Count; i++)
        {
            if (_components[i].Type == type)
            {
                Destroy(_components[i]);
                _components.Remove(_components[i]);
            }
        }
    }

    // 移除全部组件
    public void RemoveAllComponents()
    {
        // 销毁组件
        for (int i = 0; i < _components.Count; i++)
        {
            // Unity-destroyed components compare equal to null, so each loop skips such entries.
            if (_components[i] != null)
            {
                Destroy(_components[i]);
            }
        }
        _components.Clear();
    }

    // 启用角色身上的所有组件
    public void EnableAllComponents()
    {
        for (int i = 0; i < _components.Count; i++)
        {
            if (_components[i] != null)
            {
                _components[i].enabled = true;
            }
        }
    }
    
    // 禁用角色身上的所有组件
    public void DisableAllComponents()
    {
        for (int i = 0; i < _components.Count; i++)
        {
            if (_components[i] != null)
            {
                _components[i].enabled = false;
            }
        }
    }

    // 重置角色身上的所有组件
    public void ResetAllComponents()
    {
        for (int i = 0; i < _components.Count; i++)
        {
            if (_components[i] != null)
            {
                _components[i].ResetComponent();
            }
        }
    }

    // 角色复位, 通常当角色进入对象池待用时调用
    // 应该重置上一次使用时的所有状态和数据, 并且复位组件
    public virtual void ResetActor()
    {
        // The base InitializeActorData never assigns ActorData, so this needs a subclass override
        // to have set it first.
        this.ActorData.ResetData();
		this.ResetAllComponents();
    }
}
