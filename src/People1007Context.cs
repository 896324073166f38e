/*
 * Looks up character definition 1007 and builds a GoPool of its prefab under the shared
 * GameObjectPoolManager.
 */
using UnityEngine;
using Entitas;
using Umbrace.Unity.PurePool;

public class People1007Context : Context<People1007Entity, DataBase.YJCS_PlayerCharacterDefine, People1007Context>
{
    public int CharacterId = 1007;
    public override void InitializeGoPool()
    {
        // Assigned before the settings because ResID on this record selects the pool's source
        // prefab.
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);

        GameObjectPoolManager pool = GameObjectPoolManager.Instance;
        GameObjectPoolSettings settings = new GameObjectPoolSettings();
        settings.Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID);
        // The pool starts with 200 instances and may hold up to 500.
        settings.InitialSize = 200;
        settings.MaximumSize = 500;
        settings.InitialiseOnStart = true;
        settings.DontDestroyOnLoad = true;
        GoPool = pool.CreatePool(settings, GameObjectPoolManager.Instance.gameObject, true, "People1007Pool");
    }
}
