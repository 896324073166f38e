/*
 * Leaderboard screen: the top three entries fill a fixed podium, and every entry from the fourth
 * on goes to an InfinityGridLayoutGroupRank grid. Display fills the player's own row at once but
 * delays Inits by 0.5 s. Inits fetches the list, sizes the grid to the count minus three and hooks
 * UpdateChildrenCallback, so rows are filled as the grid asks for them.
 */
using System.Collections.Generic;
using welvabex;
using TorroRio.Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行页面
/// </summary>
public class YJCS_RankPanel : BaseUIForm
{
    private int amount = 5;

    public Transform grids;
    public Text txtMyName;
    public Text txtMyRank;
    public Text txtMyScore;
    public Image imgHead;


    private List<RankItem> rankItemList;
    private InfinityGridLayoutGroupRank infinityGridLayoutGroupRank;

    void Inits()
    {
        rankItemList = GameRank.getRankInfo("yjcc", "all");
        if (rankItemList != null)
        {
        
            // The first three entries go to the podium, so the grid gets the rest. For example, 10
            // entries give an amount of 7, while three or fewer entries, or a null list, give 0.
            if (rankItemList.Count <= 3)
            {
                amount = 0;
            }
            else
            {
                amount = rankItemList.Count-3;
            }
        }
        else
        {
            amount = 0;
        }

        print(amount+"       Grid      amount");
        UpdataQianSanRank();
        infinityGridLayoutGroupRank = grids.GetComponent<InfinityGridLayoutGroupRank>();
        infinityGridLayoutGroupRank.SetAmount(amount);
        infinityGridLayoutGroupRank.updateChildrenCallback = UpdateChildrenCallback;

        RegisterBtnEvent("btnClose", (go) => { CloseUIForm(); });
    }

    public override void Display()
    {
        Invoke(nameof(Inits),0.5f);
        ActiveMyRankInfo();
        base.Display();
    }

    void ActiveMyRankInfo()
    {
        UserInfo myInfo = GameRank.getSelfInfo("yjcc");

        txtMyName.text = myInfo.userName;

        // The rank id is shown only when it lies between 1 and 100. Anything else, including 0 or
        // a negative value, shows "...".
        if (GameRank.getSelfRankId("yjcc", "all")<=100&& GameRank.getSelfRankId("yjcc", "all")>0)
        {
            txtMyRank.text =""+ GameRank.getSelfRankId("yjcc", "all");
        }
        else
        {
            txtMyRank.text =  "" + GameRank.getSelfRankId("yjcc", "all");
            txtMyRank.text = "...";
        }

        // An empty or null score shows as "0".
        if (string.IsNullOrEmpty(GameRank.getSelfRankScore("yjcc", "all")))
        {
            txtMyScore.text ="0";
        }
        else
        {
            txtMyScore.text = GameRank.getSelfRankScore("yjcc","all");
        }
        imgHead.overrideSprite =  GetHeadSprite("YJCS/Prefabs/UI/Icon/" +GameRank.getSelfInfo("yjcc").headImgUrl);
    }
    void UpdateChildrenCallback(int index, Transform item)
    {
        
        // Grid index 0 is the fourth list entry, so each row reads index+3. The bound index <
        // Count-3 keeps that read inside the list.
        if (rankItemList!=null&&index<rankItemList.Count-3)
        {
            item.GetChild(1).GetComponent<Text>().text = "" + rankItemList[index+3].rankId;
            item.GetChild(2).GetComponent<Text>().text = rankItemList[index+3].userName;
            item.GetChild(3).GetComponent<Text>().text=rankItemList[index+3].score;
        }
    }

    /// <summary>
    /// Fills the three podium slots under the first child in reverse order: list entry 0 goes to
    /// child 2, entry 1 to child 1 and entry 2 to child 0. In each slot, child 1 is the avatar,
    /// child 4 the name and child 5 the score.
    /// </summary>
    void UpdataQianSanRank()
    {
        int testScore = 13;
        if (rankItemList!=null)
        {
            for (int i = 0; i < 3; i++)
            {
                if (rankItemList.Count>i)
                {
                    transform.GetChild(0).GetChild(2 - i).GetChild(1).GetComponent<Image>().overrideSprite =
                        GetHeadSprite("YJCS/Prefabs/UI/Icon/" + rankItemList[i].headImgUrl);
                    transform.GetChild(0).GetChild(2 - i).GetChild(4).GetComponent<Text>().text =
                        rankItemList[i].userName;
                    transform.GetChild(0).GetChild(2 - i).GetChild(5).GetComponent<Text>().text = rankItemList[i].score;
                }
                else
                {
                    // A slot with no entry gets the woman head, fixed name text ending in the slot
                    // index, and a score of 13 minus the index (13, 12 and 11). The null-list
                    // branch below fills all three slots the same way.
                    transform.GetChild(0).GetChild(2 - i).GetChild(1).GetComponent<Image>().overrideSprite =
                        GetHeadSprite("YJCS/Prefabs/UI/Icon/" + "womanHead");
                    transform.GetChild(0).GetChild(2 - i).GetChild(4).GetComponent<Text>().text = "我的名字厉害" + i;
                    transform.GetChild(0).GetChild(2 - i).GetChild(5).GetComponent<Text>().text = "" + (testScore-i);
                }

            
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                transform.GetChild(0).GetChild(2 - i).GetChild(1).GetComponent<Image>().overrideSprite =
                    GetHeadSprite("YJCS/Prefabs/UI/Icon/" + "womanHead");
                transform.GetChild(0).GetChild(2 - i).GetChild(4).GetComponent<Text>().text = "我的名字厉害" + i;
                transform.GetChild(0).GetChild(2 - i).GetChild(5).GetComponent<Text>().text ="" + (testScore -  i);
            }
        }
    }

    Sprite GetHeadSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
