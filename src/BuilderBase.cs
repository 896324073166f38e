/*
 * Loads an actor's prefab synchronously and instantiates it with this builder's tag and layer. It
 * then adds the actor script and initializes it. GetResId, which subclasses may override, supplies
 * the resource ID that BuilderHelper turns into a path.
 */
using UnityEngine;

// 各种对象的Builder基类. 
public class BuilderBase {

    // 标签
    protected string GameObjectTag = "Untagged";
    // 层级
    protected int GameObjectLayer = LayerMask.NameToLayer("Default");

    // 获取资源配置表ID, 默认等于角色配置表ID(构建不同类型角色时二者相同) 
    protected virtual int GetResId(int actorConfigId)
    {
        return actorConfigId;
    }

    // 同步加载版本
    public T CreateActorSync<T>(int actorConfigId) where T : ActorBase
    {
        // Stays null when the prefab fails to load, so callers must check the result.
        T actorComponent = default(T);

        // 读取资源配置表
        string assetPath = BuilderHelper.GetAssetPath(this.GetResId(actorConfigId));
        // 预载入
        GameObject prefabObject = GameKernel.GetResourceMgr().LoadNormalObjSync<GameObject>(assetPath);
        if (prefabObject != null)
        {
            // 实例化
            GameObject sceneObject = GameObject.Instantiate(prefabObject);
            // 设置tag
            sceneObject.tag = GameObjectTag;
            // 设置layer
            sceneObject.layer = GameObjectLayer;

            // 添加组件, 初始化
            actorComponent = sceneObject.AddComponent<T>();
            // Set before initializing so the actor's own Start does not initialize it a second
            // time.
            actorComponent.CreatedByBuilder = true;
            actorComponent.InitializeActorData(actorConfigId);
            actorComponent.InitializeComponents();
        }
        else
        {
            Debug.LogError(string.Format("#{0}# Cannot load prefab object, roleConfigID: {1}", this.GetType().Name, actorConfigId));
        }

        return actorComponent;
    }
}
