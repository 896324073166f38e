/*
 * Builds the GameObject pool for character 2011. It loads that character's definition,
 * synchronously loads its resource as the pool source, and creates a pool kept across scene loads,
 * with initial size 1 and maximum size 2.
 */
using UnityEngine;
using DataBase;
using Umbrace.Unity.PurePool;

public class SkinPeople2011Context : Context<SkinPeople2011Entity, YJCS_PlayerCharacterDefine, SkinPeople2011Context>
{
    public int CharacterId = 2011;

    public override void InitializeGoPool()
    {
        // ObjectData must be set first, because its ResID picks the resource loaded below.
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);
        var settings = new GameObjectPoolSettings();
        // 多个资源使用相同的bundle，资源唯一，释放的是同一份资源
        settings.Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID);
        settings.InitialSize = 1;
        settings.MaximumSize = 2;
        settings.InitialiseOnStart = true;
        settings.DontDestroyOnLoad = true;
        GoPool = GameObjectPoolManager.Instance.CreatePool(settings, GameObjectPoolManager.Instance.gameObject, true, "SKinPeople2011SheepPool");
    }
}
