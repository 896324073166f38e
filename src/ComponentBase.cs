/*
 * Base for actor components. The constructor sets Type to None, so each subclass must set its own
 * Type for ActorBase to match it. InitializeComponent stores the owning actor and registers
 * events, and OnDestroy unregisters them.
 */
using UnityEngine;

// 组件基类
public class ComponentBase : MonoBehaviour
{
    // 组件类型
    public ComponentType Type { get; protected set; }

    // 拥有该组件的角色
    protected ActorBase Actor;

    // 激活状态
    public bool Enabled { get; protected set; }

    public ComponentBase()
	{
		this.Type = ComponentType.None;
	}

	// 事件, 使用eventManager.Regist()进行订阅
	protected virtual void RegisterEvents()
	{
		
	}

	// 事件, 使用eventManager.Unregist()进行取消订阅
	protected virtual void UnRegisterEvents()
	{
		
	}

    // 初始化组件
    public virtual void InitializeComponent(ActorBase actorBase)
    {
        this.Actor = actorBase;
		this.RegisterEvents();
    }

    // 组件重置,在角色销毁时使用,其他情况尚不明确,目前未实现任何功能
    public virtual void ResetComponent()
    {
        
    }

    protected virtual void OnEnable()
    {
        
    }

    protected virtual void FixedUpdate()
    {
        
    }

    protected virtual void Update()
    {
        
    }

    protected virtual void OnDisable()
    {
        
    }

    protected virtual void OnDestroy()
    {
        this.UnRegisterEvents();
    }
}
