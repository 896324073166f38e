/*
 * Two singleton bases: one for components, which finds or creates a GameObject that hosts itself,
 * and one for plain classes, which are built with new under a lock. Each closed generic type keeps
 * its own static instance.
 */
using UnityEngine;

/// <summary>
/// Monobehavour单例基类，自动创建gameobject挂载自己
/// </summary>
public abstract class YJCS_MonoSingleton<T> : MonoBehaviour,ISingleton where T : YJCS_MonoSingleton<T>
{
    protected static T mInstance;
    public static T Instance
    {
        get
        {
            // The scene is searched on every access, and OnSingletonInit runs only for an instance
            // created here, not for one already in the scene.
            mInstance = (T) FindObjectOfType(typeof(T));
            if (mInstance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                mInstance = obj.AddComponent<T>();

                mInstance.OnSingletonInit();
            }
            return mInstance;
        }
    }
    public virtual void OnSingletonInit() { }

    /// <summary>
    /// 如果已经在使用改实例，调用此方法释放资源
    /// 否则会因为Destroy不会立即删除对象而导致新的实例被判定重复
    /// </summary>
    public virtual void Dispose()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Clearing the static field lets the next Instance call create a fresh object.
    /// </summary>
    protected virtual void OnDestroy()
    {
        //clear instance！
        mInstance = default(T);
    }
}

/// <summary>
/// 普通单例类
/// 注意：继承此类后，要保证能进入OnSingletonInit
/// </summary>
public abstract class YJCS_Singleton<T>: ISingleton where T : YJCS_Singleton<T>, new()
{
    protected static T mInstance;

    protected YJCS_Singleton()
    {
    }
    public static T Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                    mInstance.OnSingletonInit();
                }
            }
            return mInstance;
        }
    }

    public virtual void Dispose()
    {
        // The next Instance access then builds a new object and calls OnSingletonInit again.
        mInstance = default(T);
    }
    
    public virtual void OnSingletonInit() { }

    private static object mLock = new object();

}
