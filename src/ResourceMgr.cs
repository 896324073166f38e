/*
 * Loads assets from Unity's Resources folders, either by a direct path or by an id that is first
 * resolved to a path through the game's binary data tables. The id-based calls build on each
 * other: LoadResSyncMemory returns the prefab itself, LoadResSync creates an instance from it, and
 * LoadUiSync does both in one step for screens. LoadConfigFile hands back the raw bytes of a text
 * asset.
 */
using UnityEngine;
using Umbrace.Unity.PurePool;
using System;

/// <summary>
/// 资源管理，可以加载prefab，同步/异步载入资源文件
/// </summary>
public class ResourceMgr : IInitializeable, IUpdateable
{
    /// <summary>
    /// 资源读取完成初始化
    /// </summary>
    private bool _isInitalized = false;
    public void Initialize()
    {
        _isInitalized = true;
        UnityEngine.Debug.Log("ResourceMgr Initialize Finished !");
    }
    public void UnInitialize()
    {
        _isInitalized = false;
    }
    /// <summary>
    /// Returns null after logging a warning when nothing of type T exists at the path, so callers
    /// must check the result.
    /// </summary>
    public T LoadNormalObjSync<T>(string path) where T : UnityEngine.Object
    {
        T obj = UnityEngine.Resources.Load<T>(path);
        if (obj == null)
        {
            UnityEngine.Debug.LogWarning(string.Format("该资源不存在，路径:{0}", path));
        }
        return obj;
    }

    /// <summary>
    /// 加载资源（不实例化）
    /// </summary>
    /// <param name="id">资源id</param>
    /// <returns></returns>
    public GameObject LoadResSyncMemory(int id)
    {
        // 查data表得到path：
        string path = GameKernel.GetBinData().GetResConfigById(id).Path;
        // 加载资源
        GameObject obj = Resources.Load<GameObject>(path);
        // A missing asset is logged as an error here but only as a warning in the path-based
        // loader; null is returned in both cases.
        if (obj == null)
        {
            UnityEngine.Debug.LogError(string.Format("该资源不存在，ID:{0},路径:{1}", id, path));
        }
        return obj;
    }

    /// <summary>
    /// 载入资源（实例化）
    /// </summary>
    /// <param name="id">资源id</param>
    /// <returns></returns>
    public GameObject LoadResSync(int id)
    {
        // 得到original：
        var original = LoadResSyncMemory(id);
        // 实例化
        return GameObject.Instantiate(original);
    }

    /// <summary>
    /// 载入界面（自动实例化）
    /// </summary>
    /// <param name="id">资源id</param>
    /// <returns></returns>
    public GameObject LoadUiSync(int id)
    {
        // 查data表得到path：
        string path = GameKernel.GetBinData().GetUiPathById(id).Path;
        // 加载资源
        GameObject obj = Resources.Load<GameObject>(path);
        if (obj == null)
        {
            UnityEngine.Debug.LogWarning(string.Format("该资源不存在，ID:{0},路径:{1}",id,path));
            return null;
        }
        return GameObject.Instantiate(obj);
    }

    public void Update()
    {

    }

    /// <summary>
    /// The path is given without an extension, as Resources.Load expects; the asset's bytes are
    /// returned, or null with an error logged when no TextAsset is found.
    /// </summary>
    public byte[] LoadConfigFile(string resPath, string fileSuffix)
    {
        //txt是自定义的文本文件类型，解决浏览器问题，暂时忽略后缀名
        byte[] bytes = null;
        // 同步加载ResourcesAssetLoader
        TextAsset temp = null;
        temp = Resources.Load<TextAsset>(resPath);
        if (temp != null)
            bytes = temp.bytes;
        if (bytes == null)
            UnityEngine.Debug.LogError("can find skill config:" + resPath);
        return bytes;
    }
}
