/*
 * The module host of the sheep game. Create builds and initializes the resource manager and the
 * data center once; a second Create (the game entered again) leaves them as they are. The modules
 * are then reached by type, or through the getters, which create them when first asked.
 */
using System;
using System.Collections.Generic;

public static class GameKernel
{
    private static readonly Dictionary<Type, IInitializeable> _modules = new Dictionary<Type, IInitializeable>();

    public static void Create()
    {
        if (_modules.Count > 0)
        {
            return;
        }
        // The resource manager comes first: the data center reads through it.
        Add(new ResourceMgr());
        Add(new DataCenter());
    }

    private static void Add(IInitializeable module)
    {
        _modules.Add(module.GetType(), module);
        module.Initialize();
    }

    public static T Get<T>() where T : class, IInitializeable
    {
        IInitializeable module;
        Create();
        _modules.TryGetValue(typeof(T), out module);
        return module as T;
    }

    public static DataCenter GetDataCenter()
    {
        return Get<DataCenter>();
    }

    public static ResourceMgr GetResourceMgr()
    {
        return Get<ResourceMgr>();
    }

    public static ResBinData GetBinData()
    {
        return GetDataCenter().GetResBinData();
    }
}
