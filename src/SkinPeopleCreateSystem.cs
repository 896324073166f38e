/*
 * Creates twelve head-sheep entities up front, parks them off-screen at (1000, 1000, 1000) and
 * hands them out by character id. A select-role message recycles any current AI flocks and the
 * previous pick, then places the chosen entity at the tagged birth point and points the camera at
 * it. A start-role message switches the pick to joystick movement, registers it in RuntimeData as
 * the player, and turns up to nine unused entities into named AI flocks on the tagged AI path
 * points. Initialize also builds a shared pool of effect objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Umbrace.Unity.PurePool;
using DataBase;
public class SkinPeopleCreateSystem : LogicSystemEntity
{
    /// <summary>
    /// Off-screen parking position for entities not in play; Initialize and the recycling loops
    /// write the same coordinates as literals.
    /// </summary>
    public Vector3 InitVector3 = new Vector3(1000,1000,1000);

    public GameObject BirthPoint;

    public PointPath AIPoint;

    /// <summary>
    /// Static, so it is shared by all instances and reachable without one; assigned in Initialize.
    /// </summary>
    public static GameObjectPool EffectGoPool;

    /// <summary>
    /// The BirthPoint and AiPoint tagged objects must exist in the scene when this runs, and the
    /// AiPoint object must carry a PointPath.
    /// </summary>
    public override void Initialize(IEntity entity = null)
    {
        BirthPoint = GameObject.FindGameObjectWithTag("BirthPoint");

        AIPoint = GameObject.FindGameObjectWithTag("AiPoint").GetComponent<PointPath>();

        // Each context's CreateEntity is called once, at the parking position; the collection
        // initializer calls Add, so two contexts sharing a CharacterId would throw.
        _AllHeadSheepActorEntities = new Dictionary<int, HeadSheepActorEntity>()
        {
            {
                Context<SkinPeople2001Entity,YJCS_PlayerCharacterDefine,SkinPeople2001Context>.Instance.CharacterId,
                Context<SkinPeople2001Entity,YJCS_PlayerCharacterDefine,SkinPeople2001Context>.Instance.CreateEntity(new Vector3(1000,1000,1000), Vector3.zero)
            },
            {
                Context<SkinPeople2002Entity,YJCS_PlayerCharacterDefine,SkinPeople2002Context>.Instance.CharacterId,
                Context<SkinPeople2002Entity,YJCS_PlayerCharacterDefine,SkinPeople2002Context>.Instance.CreateEntity(new Vector3(1000,1000,1000),Vector3.zero)
            },
            {
                Context<SkinPeople2003Entity,YJCS_PlayerCharacterDefine,SkinPeople2003Context>.Instance.CharacterId,
                Context<SkinPeople2003Entity,YJCS_PlayerCharacterDefine,SkinPeople2003Context>.Instance.CreateEntity(new Vector3(1000,1000,1000),Vector3.zero)
            },
            {
                Context<SkinPeople2004Entity,YJCS_PlayerCharacterDefine,SkinPeople2004Context>.Instance.CharacterId,
                Context<SkinPeople2004Entity,YJCS_PlayerCharacterDefine,SkinPeople2004Context>.Instance.CreateEntity(new Vector3(1000,1000,1000),Vector3.zero)
            },
            {
                Context<SkinPeople2005Entity,YJCS_PlayerCharacterDefine,SkinPeople2005Context>.Instance.CharacterId,
                Context<SkinPeople2005Entity,YJCS_PlayerCharacterDefine,SkinPeople2005Context>.Instance.CreateEntity(new Vector3(1000,1000,1000),Vector3.zero)
            },
            {
                Context<SkinPeople2006Entity,YJCS_PlayerCharacterDefine,SkinPeople2006Context>.Instance.CharacterId,
                Context<SkinPeople2006Entity,YJCS_PlayerCharacterDefine,SkinPeople2006Context>.Instance.CreateEntity(new Vector3(1000,1000,1000),Vector3.zero)
            },
            {
                Context<SkinPeople2007Entity,YJCS_PlayerCharacterDefine,SkinPeople2007Context>.Instance.CharacterId,
                Context<SkinPeople2007Entity,YJCS_PlayerCharacterDefine,SkinPeople2007Context>.Instance.CreateEntity(new Vector3(1000,1000,1000),Vector3.zero)
            },
            {
                Context<SkinPeople2008Entity,YJCS_PlayerCharacterDefine,SkinPeople2008Context>.Instance.CharacterId,
                Context<SkinPeople2008Entity,YJCS_PlayerCharacterDefine,SkinPeople2008Context>.Instance.CreateEntity(new Vector3(1000,1000,1000),Vector3.zero)
            },
            {
                Context<SkinPeople2009Entity,YJCS_PlayerCharacterDefine,SkinPeople2009Context>.Instance.CharacterId,
                Context<SkinPeople2009Entity,YJCS_PlayerCharacterDefine,SkinPeople2009Context>.Instance.CreateEntity(new Vector3(1000,1000,1000),Vector3.zero)
            },
            {
                Context<SkinPeople2010Entity,YJCS_PlayerCharacterDefine,SkinPeople2010Context>.Instance.CharacterId,
                Context<SkinPeople2010Entity, YJCS_PlayerCharacterDefine, SkinPeople2010Context>.Instance.CreateEntity(new Vector3(1000, 1000, 1000), Vector3.zero)
            },
            {
                Context<SkinPeople2011Entity,YJCS_PlayerCharacterDefine,SkinPeople2011Context>.Instance.CharacterId,
                Context<SkinPeople2011Entity, YJCS_PlayerCharacterDefine,SkinPeople2011Context>.Instance.CreateEntity(new Vector3(1000, 1000, 1000), Vector3.zero)
            },
            {
                Context<SkinPeople2012Entity,YJCS_PlayerCharacterDefine,SkinPeople2012Context>.Instance.CharacterId,
                Context<SkinPeople2012Entity, YJCS_PlayerCharacterDefine,SkinPeople2012Context>.Instance.CreateEntity(new Vector3(1000, 1000, 1000), Vector3.zero)
            }
        };

        MessageDispatcher.AddListener("SkinPeopleCrateSystem_SelectPlayerRole",CreateRoleToBirthPointById, true);
        

        MessageDispatcher.AddListener("SkinPeopleCrateSystem_StartPlayerRole",StartRoleMove, true);

        // The pool is kept across scene loads and parented under the pool manager's object.
        EffectGoPool = GameObjectPoolManager.Instance.CreatePool(new GameObjectPoolSettings
        {
            Source = Resources.Load<GameObject>("YJCS/Prefabs/Effect/fusion"),
            InitialSize = 100, // the pool pre-instantiates this many GameObjects
            MaximumSize = 200, // the maximum allowed pool size
            InitialiseOnStart = true, // pool is immediately initialised on Start 
            DontDestroyOnLoad = true,
        }, GameObjectPoolManager.Instance.gameObject,namePool: "EffectPool");
    }

    /// <summary>
    /// Replaced in Initialize. IsUse on each value marks whether that entity is the player or an AI
    /// in the current round.
    /// </summary>
    public Dictionary<int, HeadSheepActorEntity> _AllHeadSheepActorEntities = new Dictionary<int, HeadSheepActorEntity>();

    /// <summary>
    /// 根据id 获取创建好的头羊实体
    /// </summary>
    /// <param name="id">人物皮肤id</param>
    /// <returns></returns>
    public HeadSheepActorEntity GetHeadSheepActorEntityById(int id)
    {
        // The indexer throws KeyNotFoundException for an id with no created entity, so only the
        // twelve skin ids built in Initialize are valid.
        return _AllHeadSheepActorEntities[id];   
    }

    /// <summary>
    /// 根据id切换头羊实体的出生位置
    /// </summary>
    /// <param name="message"></param>
    void CreateRoleToBirthPointById(IMessage message)
    {
        // The tagged points are looked up again on each selection rather than reusing the ones
        // found in Initialize.
        BirthPoint = GameObject.FindGameObjectWithTag("BirthPoint");

        AIPoint = GameObject.FindGameObjectWithTag("AiPoint").GetComponent<PointPath>();

        // 回收除玩家之外的其他随机的ai
        for (int i = 0; i < YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Count; i++)
        {
            // AI flocks from a previous start are parked and given IsUse false, so StartRoleMove
            // can hand them out again.
            YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.position = new Vector3(1000,1000,1000);

            YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.rotation = Quaternion.identity;

            YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].IsUse = false;
        }

        YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Clear();

        // The message data must be a boxed int skin id; any other type throws on unboxing.
        int id = (int) message.Data;

        // 回收上一个角色
        if (CurSelectPlayer != null)
        {
            // The previous pick is disabled, freed and parked before the new one is taken, so
            // reselecting the same id simply places it at the birth point again.
            CurSelectPlayer.IsEnable = false;

            CurSelectPlayer.IsUse = false;

            CurSelectPlayer.transform.position = InitVector3;
        }

        // 创建角色
        CurSelectPlayer = GetHeadSheepActorEntityById(id);

        CurSelectPlayer.transform.position = BirthPoint.transform.position;

        CurSelectPlayer.IsEnable = true;

        CurSelectPlayer.IsUse = true;

        // The camera follows this entity, and SetPlayerAnchor also retargets the see-through
        // effect to it.
        YJCS_MonoSingleton<YJCS_CameraCtrl>.Instance.SetPlayerAnchor(CurSelectPlayer.transform);
    }


    /// <summary>
    /// 当前玩家头羊实体
    /// </summary>
    public HeadSheepActorEntity CurSelectPlayer;

    /// <summary>
    /// 角色移动
    /// </summary>
    /// <param name="message"></param>
    void StartRoleMove(IMessage message)
    {
        // 回收除玩家之外的其他随机的ai
        for (int i = 0; i < YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Count; i++)
        {
            // Same recycling as on selection, so a repeated start never keeps AI flocks from the
            // previous round.
            YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.position = new Vector3(1000, 1000, 1000);

            YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.rotation = Quaternion.identity;

            YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].IsUse = false;
        }

        YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Clear();

        // 修改角色状态
        CurSelectPlayer.InternalEntityMachine.ChangeState<AutoMoveAndTurnByJoyState>();

        // 开始其他ai角色
        CurSelectPlayer.SheepName = GameKernel.GetDataCenter().PlayerData.userName;

        // Expects a prior selection: CurSelectPlayer becomes the entity RuntimeData treats as the
        // local player for ranking.
        YJCS_Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity = CurSelectPlayer;

        // Marking it used keeps the AI loop below from taking the player's entity.
        YJCS_Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity.IsUse = true;

        // With twelve entities and one taken by the player, eleven are free, so nine become AIs
        // and two stay parked.
        int maxAiHeadCount = 9;

        int count = 0;

        // Free entities are taken in the dictionary's enumeration order; count indexes the
        // auto-name list and, after incrementing, picks path point count - 1, so the nth AI gets
        // name n-1 and point n-1. GetAutoNames and AIPoint.PointList need at least nine entries.
        foreach (KeyValuePair<int, HeadSheepActorEntity> keyValuePair in _AllHeadSheepActorEntities)
        {
            if (keyValuePair.Value.IsUse == false)
            {
                keyValuePair.Value.IsUse = true;

                keyValuePair.Value.SheepName = OwnUtility.GetAutoNames()[count];

                count++;

                keyValuePair.Value.transform.position = AIPoint.PointList[count - 1].position;

                keyValuePair.Value.IsEnable = true;

                YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Add(keyValuePair.Value);

                if (maxAiHeadCount == count)
                {
                    break;
                }
            }
        }

 
        // State changes happen only after every AI is placed and registered in
        // OtherHeadSheepActorEntities.
        for (int i = 0; i < YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Count; i++)
        {
            YJCS_Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].InternalEntityMachine
                .ChangeState<AiMoveState>();
        }
    }

    /// <summary>
    /// 角色停止移动
    /// </summary>
    void EndRoleMove(IMessage message)
    {

    }

    /// <summary>
    /// 角色停止状态切换
    /// </summary>
    /// <param name="message"></param>
    void StopRoleMove(IMessage message)
    {

    }
}
