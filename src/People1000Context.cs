/*
 * Builds the object pool for character 1000. It looks up the character definition in the binary
 * data, loads the prefab named by its ResID synchronously, and creates a named pool under the pool
 * manager's object. The pool starts with 200 instances, is capped at 500 and is kept across scene
 * loads.
 */
using Umbrace.Unity.PurePool;

using UnityEngine;

public class People1000Context : Context<People1000Entity, DataBase.YJCS_PlayerCharacterDefine, People1000Context>
{
    /// <summary>
    /// Changing this id changes which definition and which prefab the pool uses.
    /// </summary>
    public int CharacterId = 1000;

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

        GoPool = objectPoolManager.CreatePool(setting, GameObjectPoolManager.Instance.gameObject, true, "People1000SheepPool");
    }
}
