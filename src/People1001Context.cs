/*
 * Builds the object pool for character 1001. It loads the prefab named by the definition's ResID
 * synchronously and creates a named pool that starts with 200 instances, is capped at 500 and is
 * kept across scene loads.
 */
using Umbrace.Unity.PurePool;
using UnityEngine;
public class People1001Context : Context<People1001Entity, DataBase.YJCS_PlayerCharacterDefine, People1001Context>
{
    /// <summary>
    /// The definition lookup uses this id, so changing it changes which prefab fills the pool.
    /// </summary>
    public int CharacterId = 1001;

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
            true, "People1001Pool");
    }
}
