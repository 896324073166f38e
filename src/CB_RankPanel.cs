/*
 * Leaderboard panel for the "cb" board. Each time it opens it fetches the all-time list, shows the
 * player's own name, rank, score and head icon, and sizes a recycling grid to the list. The grid
 * is handed UpdateChildrenCallback, which fills a row from the cached list by its index.
 */
using System.Collections.Generic;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class CB_RankPanel : MonoBehaviour
{
    public Transform grids;
    private List<RankItem> rankItemList;
    public Text txtMyName;
    public Text txtMyRank;
    public Text txtMyScore;
    public Image imgHead;

    public Button btnClose;
    private int amount = 5;
    private InfinityGridLayoutGroupRank infinityGridLayoutGroupRank;

    void OnEnable()
    {
        rankItemList = GameRank.getRankInfo("cb", "all");
        print(rankItemList);
        // The row count is capped at 99, and a null list gives zero rows. Example: 150 entries
        // show 99 rows, and 42 entries show 42.
        if (rankItemList != null)
        {
            if (rankItemList.Count >= 99)
            {
                amount = 99;
            }
            else
            {
                amount = rankItemList.Count;
            }
        }
        else
        {
            amount = 0;
        }
        ActiveMyRankInfo();
        infinityGridLayoutGroupRank = grids.GetComponent<InfinityGridLayoutGroupRank>();
        infinityGridLayoutGroupRank.SetAmount(amount);
        infinityGridLayoutGroupRank.updateChildrenCallback = UpdateChildrenCallback;
    }
    void Start()
    {
        btnClose.onClick.AddListener(CloseClick);
    }

    private void CloseClick()
    {
        MonoSingleton<MusicMgr>.Instance.PlayEffect(MusicType.CB_Music.button, true, PlayerPrefs.GetFloat("YinXiaoValue"));
        this.gameObject.SetActive(false);
    }

    private void ActiveMyRankInfo()
    {
        UserInfo userInfo = GameRank.getSelfInfo("cb");
        txtMyName.text = userInfo.userName;
        // Ranks from 1 to 100 are shown as numbers; zero, negative or larger values show "99+".
        if (GameRank.getSelfRankId("cb", "all") <= 100 && GameRank.getSelfRankId("cb", "all") > 0)
        {
            txtMyRank.text = GameRank.getSelfRankId("cb", "all") + "";
        }
        else
        {
            txtMyRank.text = "99+";
        }
        // An empty score shows a plain 0; otherwise the score gets the 关 suffix.
        if (string.IsNullOrEmpty(GameRank.getSelfRankScore("cb", "all")))
        {
            txtMyScore.text = "0";
        }
        else
        {
            txtMyScore.text = GameRank.getSelfRankScore("cb", "all") + "关";
        }
        imgHead.overrideSprite = GetHeadSprite(GameRank.getSelfInfo("cb").headImgUrl);
    }


    /// <summary>
    /// Row children are expected in this order: 0 is the medal image, 1 is the rank-number badge
    /// whose child 1 holds the number text, 2 is the head image, 3 is the name and 4 is the score.
    /// Indexes past the end of the list leave the row unchanged.
    /// </summary>
    private void UpdateChildrenCallback(int index, Transform item)
    {
        if (rankItemList != null)
        {
            if (index < rankItemList.Count)
            {
                item.GetChild(2).GetComponent<Image>().overrideSprite = GetHeadSprite(rankItemList[index].headImgUrl);
                item.GetChild(3).GetComponent<Text>().text = rankItemList[index].userName;
                item.GetChild(4).GetComponent<Text>().text = rankItemList[index].score + "";
                // The top three rows show a medal, with index 0 loading rank_no1 and so on. Every
                // later row hides the medal and shows its rankId in the badge.
                if (index == 0)
                {
                    item.GetChild(0).gameObject.SetActive(true);
                    item.GetChild(1).gameObject.SetActive(false);
                    item.GetChild(0).GetComponent<Image>().overrideSprite = GetRankSprite("1");
                }
                else if (index == 1)
                {
                    item.GetChild(0).gameObject.SetActive(true);
                    item.GetChild(1).gameObject.SetActive(false);
                    item.GetChild(0).GetComponent<Image>().overrideSprite = GetRankSprite("2");
                }
                else if (index == 2)
                {
                    item.GetChild(0).gameObject.SetActive(true);
                    item.GetChild(1).gameObject.SetActive(false);
                    item.GetChild(0).GetComponent<Image>().overrideSprite = GetRankSprite("3");
                }
                else
                {
                    item.GetChild(0).gameObject.SetActive(false);
                    item.GetChild(1).gameObject.SetActive(true);
                    item.GetChild(1).GetChild(1).GetComponent<Text>().text = rankItemList[index].rankId + "";
                }
            }
        }
    }

    private Sprite GetHeadSprite(string path)
    {
        // Head images load from Resources by the stored headImgUrl value, so a guest's "1" loads
        // YJCS/Prefabs/UI/Icon/1.
        return Resources.Load<Sprite>("YJCS/Prefabs/UI/Icon/" + path);
    }

    private Sprite GetRankSprite(string path)
    {
        return Resources.Load<Sprite>("ColorBall/UI/rank_no" + path);
    }
}
