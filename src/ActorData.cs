using UnityEngine;

// 角色数据基类. 
// 不同角色及其子类可以继承该类, 并重写以声明特有的字段.
public class ActorData
{
    public int ConfigId { get; protected set; }
    
    protected ActorBase actor;
    
    // child类必须执行父类的该方法
    // 因为子类拥有父类的一份引用, 
    // 给父类内引用进行赋值时, child也会有所更改 
    public virtual void Initialize(int configId, ActorBase targetActor)
    {
        // 此方法应该根据configId读取相应配置表填充数据
        // 目前用手工填充数据代替
        ConfigId = configId;
        actor = targetActor;
    }

    // resetData在构建角色的时候并不调用
    // 在角色死亡，回收时由AI类去调用这个方法 
    public virtual void ResetData()
    {
        
    }
}
