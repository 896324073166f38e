/*
 * Builds the object pool for character 1003. It looks up the definition, loads its ResID prefab
 * synchronously, and creates a named pool under the pool manager that starts at 200 instances, is
 * capped at 500 and is kept across scene loads.
 */
using Umbrace.Unity.PurePool;
using UnityEngine;
public class People1003Context : Context<People1003Entity, DataBase.YJCS_PlayerCharacterDefine, People1003Context>
{
    /// <summary>
    /// Changing this id changes which definition and which prefab the pool is built from.
    /// </summary>
    public int CharacterId = 1003;

    public override void InitializeGoPool()
    {
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);

        GameObjectPoolManager objectPoolManager = GameObjectPoolManager.Instance;

        GameObjectPoolSettings setting = new GameObjectPoolSettings();
        setting.Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID);

        setting.InitialSize = 200;
        setting.MaximumSize = 500;
        setting.InitialiseOnStart = true;
        setting.DontDestroyOnLoad = true;

        GoPool = objectPoolManager.CreatePool(setting, GameObjectPoolManager.Instance.gameObject,
            true, "People1003Pool");
    }
}
