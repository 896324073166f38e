/*
 * Builds the object pool for character 1002. It looks up the definition, loads its prefab
 * synchronously by ResID, and creates a named pool with 200 initial instances and a cap of 500
 * that is kept across scene loads.
 */
using Umbrace.Unity.PurePool;
using UnityEngine;
public class People1002Context : Context<People1002Entity, DataBase.YJCS_PlayerCharacterDefine, People1002Context>
{
    /// <summary>
    /// This id selects both the definition and, through its ResID, the pooled prefab.
    /// </summary>
    public int CharacterId = 1002;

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
            true, "People1002Pool");
    }
}
