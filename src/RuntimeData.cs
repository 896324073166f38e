/*
 * Holds match data as a singleton: the local and AI head-sheep entities, the local kill count and
 * a live ranking of every flock. StartSortingRankInfoList builds one entry per AI plus the local
 * player last, then a looping one-second timer re-sorts by flock size and death order and
 * broadcasts an update. EndSortingRankInfoList stops the timer, sorts once more and adds a
 * per-rank bonus to each flock size for the final score.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Timers;
using welvabex;

public class RuntimeData : YJCS_Singleton<RuntimeData>
{
    #region 数据处理
    public bool IsLookAd;
    #endregion


    #region 获取玩家游戏信息
    public int LocalPlayerKillCount { get; private set; }
    public InGameRankInfo PlayerInGameRankInfo { get; private set; }
    Timer _recordRankInfoTimer;
    /// <summary>
    /// Entries in the same order as OtherHeadSheepActorEntities, with the local player's entry
    /// last; AcquireFlockData relies on that index match.
    /// </summary>
    List<InGameRankInfo> _rawRankInfoList;
    /// <summary>
    /// Rebuilt as a new list over the same entry objects on each refresh, so rank fields set
    /// through it also show through _rawRankInfoList and PlayerInGameRankInfo.
    /// </summary>
    public List<InGameRankInfo> SortedRankInfoList { get; private set; }
    List<string> _flockDeathList;
    /// <summary>
    /// Each death takes this counter after incrementing as its order, so the first death is 1 and 0
    /// means still alive.
    /// </summary>
    int _flockDeathCount;
    /// <summary>
    /// Indexed by final position, so rank 1 gets +5 and rank 10 gets -2; with ten values the
    /// ranking can hold at most ten entries.
    /// </summary>
    public List<int> RankScoreBonusRule = new List<int> { 5, 4, 3, 2, 2, 1, 1, 0, -1, -2 };
    public bool IsPlayerDead { get; private set; }
    #endregion

    /// <summary>
    /// 玩家头羊实体
    /// </summary>
    public HeadSheepActorEntity PlayerHeadSheepActorEntity;

    /// <summary>
    /// 其他角色头羊实体
    /// </summary>
    public List<HeadSheepActorEntity> OtherHeadSheepActorEntities = new List<HeadSheepActorEntity>();




    public welvabex.UserInfo LocalUserInfo { get { return welvabex.GameRank.getSelfInfo("yjcc"); } }




    public override void OnSingletonInit()
    {
        
    }

    #region 游戏排名相关

    /// <summary>
    /// Code 1 gives true and 2 gives false; any other code, including the default 0 used for AI
    /// flocks, is random, and the integer Random.Range(1, 3) returns 1 or 2 with equal chance.
    /// </summary>
    private bool GetSexInfo(int sexCode = 0)
    {
        if (sexCode == 1)
        {
            return true;
        }

        else if (sexCode == 2)
        {
            return false;
        }
        else
        {
            if (UnityEngine.Random.Range(1, 3) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Returns null when no entry has the name, which leaves KillerRankInfo null for an unknown
    /// killer.
    /// </summary>
    private InGameRankInfo FindInGameRankInfo(string playerName)
    {
        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            if (SortedRankInfoList[i].PlayerName == playerName)
            {
                return SortedRankInfoList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Copies each flock's size and death flag into the entry at the same index, then replaces
    /// SortedRankInfoList with an unsorted copy; the RankNum read back for the local player is
    /// therefore the one from the previous sort.
    /// </summary>
    private void AcquireFlockData()
    {
        PlayerInGameRankInfo.FlockNum = PlayerHeadSheepActorEntity.FlockNum;

        PlayerInGameRankInfo.IsDead = PlayerHeadSheepActorEntity.IsDie;

        for (int i = 0; i < OtherHeadSheepActorEntities.Count; i++)
        {
            _rawRankInfoList[i].FlockNum = OtherHeadSheepActorEntities[i].FlockNum;

            _rawRankInfoList[i].IsDead = OtherHeadSheepActorEntities[i].IsDie;
        }

        _rawRankInfoList[_rawRankInfoList.Count - 1].FlockNum = PlayerInGameRankInfo.FlockNum;

        _rawRankInfoList[_rawRankInfoList.Count - 1].IsDead = PlayerInGameRankInfo.IsDead;

        SortedRankInfoList = new List<InGameRankInfo>(_rawRankInfoList);

        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            if (SortedRankInfoList[i].PlayerName == PlayerInGameRankInfo.PlayerName)
            {
                PlayerInGameRankInfo.RankNum = SortedRankInfoList[i].RankNum;
                break;
            }
        }
    }

    /// <summary>
    /// Bubble-sorts by flock size descending, then a stable second pass puts living flocks ahead of
    /// dead ones and orders the dead latest death first. Example: A 50 alive, B 80 died first, C 30
    /// died second sorts to B, A, C, then to A, C, B, giving ranks A=1, C=2, B=3.
    /// </summary>
    private void SortInGameRankInfoList()
    {
        AcquireFlockData();

        var swapOccured = false;
        do
        {
            swapOccured = false;
            for (int i = 0; i < SortedRankInfoList.Count - 1; i++)
            {
                if (SortedRankInfoList[i].FlockNum < SortedRankInfoList[i + 1].FlockNum)
                {
                    var temp = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = temp;
                    swapOccured = true;
                }
            }
        } while (swapOccured);

        do
        {
            swapOccured = false;
            for (int i = 0; i < SortedRankInfoList.Count - 1; i++)
            {
                // Both dead and the left one died earlier: it moves down.
                if ((SortedRankInfoList[i].DeathOrder < SortedRankInfoList[i + 1].DeathOrder) && (SortedRankInfoList[i].DeathOrder > 0))
                {
                    var temp = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = temp;
                    swapOccured = true;
                }
                else if ((SortedRankInfoList[i].DeathOrder > SortedRankInfoList[i + 1].DeathOrder) && (SortedRankInfoList[i + 1].DeathOrder == 0))
                {
                    var temp = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = temp;
                    swapOccured = true;
                }
            }
        } while (swapOccured);

        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            SortedRankInfoList[i].RankNum = i + 1;
        }

        MessageDispatcher.SendMessage("Update_PlayingPanelAllPlayerInfo");
    }

    /// <summary>
    /// Must follow a final sort, since the bonus is picked by list position: a first-place flock of
    /// 120 scores 125, and a seventh-place flock of 40 scores 41.
    /// </summary>
    private void CalculateFinalScore()
    {
        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            SortedRankInfoList[i].RankScore = SortedRankInfoList[i].FlockNum + RankScoreBonusRule[i];
            SortedRankInfoList[i].RankBonusScore = RankScoreBonusRule[i];
        }

        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            if (SortedRankInfoList[i].PlayerName == PlayerInGameRankInfo.PlayerName)
            {
                PlayerInGameRankInfo.RankNum = SortedRankInfoList[i].RankNum;
                PlayerInGameRankInfo.RankScore = SortedRankInfoList[i].RankScore;
                PlayerInGameRankInfo.RankBonusScore = SortedRankInfoList[i].RankBonusScore;
                break;
            }
        }
    }

    private void ResetInGameData()
    {
        LocalPlayerKillCount = 0;

        _flockDeathCount = 0;

        PlayerInGameRankInfo = null;

        _rawRankInfoList = null;

        _flockDeathList = null;

        SortedRankInfoList = null;

        IsPlayerDead = false;
    }

    /// <summary>
    /// PlayerHeadSheepActorEntity and OtherHeadSheepActorEntities must already be set, since every
    /// entry is built from them.
    /// </summary>
    public void StartSortingRankInfoList()
    {
        ResetInGameData();

        PlayerInGameRankInfo = new InGameRankInfo
        {
            PlayerName = PlayerHeadSheepActorEntity.SheepName,
            Sex = GetSexInfo(LocalUserInfo.sex),
            TeamColor_Hex = PlayerHeadSheepActorEntity.ObjectData.IndicatorColor,
            PlayerEntity = PlayerHeadSheepActorEntity,
            IsLocalPlayer = true,
            DeathOrder = 0
        };

        _rawRankInfoList = new List<InGameRankInfo>();

        for (int i = 0; i < OtherHeadSheepActorEntities.Count; i++)
        {
            _rawRankInfoList.Add(new InGameRankInfo
            {
                PlayerName = OtherHeadSheepActorEntities[i].SheepName,
                Sex = GetSexInfo(),
                TeamColor_Hex = OtherHeadSheepActorEntities[i].ObjectData.IndicatorColor,
                PlayerEntity = OtherHeadSheepActorEntities[i],
                IsLocalPlayer = false,
                DeathOrder = 0

            });
        }

        _rawRankInfoList.Add(PlayerInGameRankInfo);

        SortedRankInfoList = new List<InGameRankInfo>();

        _flockDeathList = new List<string>();

        // Fills SortedRankInfoList before the first tick so the update below has entries to show;
        // RankNum stays unassigned until the first sort.
        AcquireFlockData();

        // A timer left from an earlier match is cleared so only one sort loop runs at a time.
        if (_recordRankInfoTimer != null)
        {
            TimersManager.Instance.ClearTimer(_recordRankInfoTimer.Delegate());
            _recordRankInfoTimer = null;
        }

        _recordRankInfoTimer = TimersManager.Instance.SetLoopableTimer(this, 1f, SortInGameRankInfoList);

        MessageDispatcher.SendMessage("Update_PlayingPanelAllPlayerInfo");

        Debug.Log("#RuntimeData#Local Player Info: #" + PlayerInGameRankInfo.RankNum + " FlockNum = " + PlayerInGameRankInfo.FlockNum);
    }

    /// <summary>
    /// Stops the loop, sorts once more to catch the latest sizes and deaths, then computes scores,
    /// in that order.
    /// </summary>
    public void EndSortingRankInfoList()
    {
        TimersManager.Instance.ClearTimer(_recordRankInfoTimer.Delegate());
        _recordRankInfoTimer = null;
        SortInGameRankInfoList();
        CalculateFinalScore();
    }

    /// <summary>
    /// A name that is not found still uses up an order number but changes nothing else. For an AI
    /// death, the killer and victim entries go out in that order with the kill-info message, and a
    /// kill by the local player raises the kill count.
    /// </summary>
    public void RecordFlockDeath(string playerName, string killerName)
    {
        _flockDeathCount++;

        for (int i = 0; i < SortedRankInfoList.Count; i++)
        {
            if (SortedRankInfoList[i].PlayerName == playerName)
            {
                SortedRankInfoList[i].DeathOrder = _flockDeathCount;

                SortedRankInfoList[i].KillerRankInfo = FindInGameRankInfo(killerName);

                if (playerName == PlayerInGameRankInfo.PlayerName)
                {
                    PlayerInGameRankInfo.DeathOrder = _flockDeathCount;

                    PlayerInGameRankInfo.KillerRankInfo = FindInGameRankInfo(killerName);

                    IsPlayerDead = true;
                }
                else
                {
                    // The same list object is cleared, refilled and sent with every such message.
                    players.Clear();
                    players.Add(FindInGameRankInfo(killerName));
                    players.Add(FindInGameRankInfo(playerName));

                    if (killerName == PlayerInGameRankInfo.PlayerName)
                    {
                        YJCS_Singleton<RuntimeData>.Instance.AddLocalPlayerKillCount();
                    }

                    MessageDispatcher.SendMessage(this, "Active_KillRobotInfo", players);

                }

                break;
            }
        }
    }
    List<InGameRankInfo> players = new List<InGameRankInfo>();

    public void AddLocalPlayerKillCount()
    {
        LocalPlayerKillCount++;

        Debug.Log(LocalPlayerKillCount+ "             LocalPlayerKillCount");

        MessageDispatcher.SendMessage(this, "Update_LocalPlayerKillNum", LocalPlayerKillCount);
    }

    public void StopAllFlockEntity()
    {
        PlayerHeadSheepActorEntity.StopHeadSheepActorEntity();

        for (int i = 0; i < OtherHeadSheepActorEntities.Count; i++)
        {
            OtherHeadSheepActorEntities[i].StopHeadSheepActorEntity();
        }
    }

    public void DestroyAllFlockEntity()
    {
        PlayerHeadSheepActorEntity.DestoryAllSheepActorEntity();

        for (int i = 0; i < OtherHeadSheepActorEntities.Count; i++)
        {
            OtherHeadSheepActorEntities[i].DestoryAllSheepActorEntity();
        }
    }

    #endregion
}
