/*
 * Looks up character definition 2004 and builds a small GoPool of its prefab, one instance at
 * start and two at most, under the shared GameObjectPoolManager.
 */
using UnityEngine;
using Entitas;
using Umbrace.Unity.PurePool;

public class SkinPeople2004Context : Context<SkinPeople2004Entity, DataBase.YJCS_PlayerCharacterDefine, SkinPeople2004Context>
{
    public int CharacterId = 2004;
    
    public override void InitializeGoPool()
    {
        // Assigned before the settings because ResID on this record selects the pool's source
        // prefab.
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);

        GameObjectPoolManager pool = GameObjectPoolManager.Instance;
        GameObjectPoolSettings settings = new GameObjectPoolSettings();
        settings.Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID);
        settings.InitialSize = 1;
        settings.MaximumSize = 2;
        settings.InitialiseOnStart = true;
        settings.DontDestroyOnLoad = true;
        GoPool = pool.CreatePool(settings, GameObjectPoolManager.Instance.gameObject, true,"SKinPeople2004SheepPool");
    }
}
