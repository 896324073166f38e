/*
 * Declares a per-player ranking record and a logic system that adds no behaviour of its own: every
 * lifecycle override in BrawlModeSystem only forwards to the LogicSystemEntity base.
 */
using DataBase;
using UnityEngine;

/// <summary>
/// Mutable record with no logic or checks. KillerRankInfo points at another record and PlayerEntity
/// at a live actor, so holding one record keeps both of those objects reachable.
/// </summary>
public class InGameRankInfo
{
    public int                RankNum;
    public int                FlockNum;
    public int                RankScore;
    public int                RankBonusScore;
    public string             PlayerName;
    public bool               Sex;
    public bool               IsDead;
    public InGameRankInfo     KillerRankInfo;
    /// <summary>
    /// Filled independently of IsDead, so nothing here keeps the two consistent.
    /// </summary>
    public int                DeathOrder;
    public bool               IsLocalPlayer;
    public string             TeamColor_Hex;
    public HeadSheepActorEntity PlayerEntity;
}

public class BrawlModeSystem : LogicSystemEntity
{
    public override void AddSystemStates()
    {
        base.AddSystemStates(); 
    }

    public override void Initialize(IEntity entity = null)
    {
        base.Initialize(entity);
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnLateUpdate()
    {
        base.OnLateUpdate();
    }

    public override void UnInitialize()
    {
        base.UnInitialize();
    }
}
