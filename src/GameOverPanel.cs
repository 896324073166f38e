/*
 * Builds the end-of-match screen each time it is displayed and submits the player's leaderboard
 * total. Display runs Init, which clamps the bonus, adds it to the saved rank score and submits
 * the sum. Init also sets whether the ad-replay button is visible and rebuilds the result rows
 * from RuntimeData's sorted list. Awake wires the three buttons once. Both replay paths close this
 * form, clear LoadingPanel.isStartNewGame and open the loading form; the ad path does so only
 * after a rewarded view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using welvabex;

public class GameOverPanel : BaseUIForm
{
    private List<InGameRankInfo> _rankInfos;//所有玩家的排名信息
    private UserInfo userInfo;
    /// <summary>
    /// Holds the saved leaderboard score plus this match's bonus, which is the value submitted.
    /// </summary>
    private int score;
    private void Init()
    {
        // A negative bonus is raised to 0 so it can never lower the submitted total.
        if (YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore < 0) { YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore=0;}
        //获取保存的分数并提交
        try
        {
            // If the stored text does not parse, TryParse leaves score at 0.
            int.TryParse(GameRank.getSelfRankScore("yjcc", "all"), out score);
        }
        catch (System.Exception)
        {
            score = 0;
            throw;
        }
        // Example: saved "120" plus a bonus of 30 submits "150".
        score += YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore;
        GameRank.submitRankScore("yjcc", score.ToString(), retCode =>
        {
            if (retCode == 0)
            {
                Debug.Log("StackingUp: Submit score SUCCESS!");
            }
            else if (retCode == -1)
            {
                Debug.Log("StackingUp: Submit score NETWORK ERROR!");
            }
            else if (retCode == 1)
            {
                Debug.Log("StackingUp: Submit score SUBMIT RANK SCORE ERROR!");
            }
        });
        // This ad opens with an empty result callback and no close callback, so nothing here waits
        // on it.
        LyAds.openAd("jd_finish", isSuccess =>
        {
        }, null);
        GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(false);
        // The ad-replay button is shown only while its rewarded ad is ready at display time.
        if (LyAds.isAdReady("finish_people_size"))
        {
            GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(true);
        }
        else
        {
            GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(false);
        }
        userInfo = GameRank.getSelfInfo("yjcc");
        _rankInfos = YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList;
        GameObject obj;    //清空UI
        // Old rows are destroyed so that a second Display does not pile up rows. Unity defers
        // Destroy until the end of the frame, so the old rows stay visible children until then.
        foreach (Transform temp in transform.Find("imgBg").GetChild(0))
        {
            Destroy(temp.gameObject);
        }
        obj = null;
        // The prefab is chosen by 1-based list position i, not by RankNum. The local player always
        // gets gameOverMe, so if they are at position 2 no gameOverSecond row is made and position
        // 3 still gets gameOverThird.
        for (int i = 1; i <= _rankInfos.Count; i++)
        {
            if (_rankInfos[i - 1].IsLocalPlayer)
            {
                obj = Instantiate(ResourceObj("gameOverMe"), transform.Find("imgBg").GetChild(0));
                // The local player's head is loaded from the Icon resource folder using headImgUrl
                // as a path. Child layout: 0/0 is the head, 0/1 the rank, 1 the name, 3 the flock
                // and 4 the bonus.
                obj.transform.GetChild(0).GetChild(0).GetComponent<Image>().overrideSprite= GetHeadImg(userInfo.headImgUrl);
                obj.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = _rankInfos[i - 1].RankNum.ToString();
                obj.transform.GetChild(1).GetComponent<Text>().text = _rankInfos[i - 1].PlayerName;
                obj.transform.GetChild(3).GetComponent<Text>().text = "x" + _rankInfos[i - 1].FlockNum;
                obj.transform.GetChild(4).GetComponent<Text>().text = _rankInfos[i - 1].RankBonusScore.ToString();
            }
            else
            {
                if (_rankInfos[i - 1].RankBonusScore < 0) { _rankInfos[i - 1].RankBonusScore = 0; }
                switch (i)
                {
                    case 1:
                        obj = Instantiate(ResourceObj("gameOverFirst"), transform.Find("imgBg").GetChild(0));
                        // Podium prefabs set no rank text, because the prefab itself shows the
                        // place. Children 3, 5 and 6 hold the name, flock and bonus, and child 1
                        // holds the head image.
                        obj.transform.GetChild(3).GetComponent<Text>().text = _rankInfos[i - 1].PlayerName;
                        obj.transform.GetChild(5).GetComponent<Text>().text = "x" + _rankInfos[i - 1].FlockNum;
                        obj.transform.GetChild(6).GetComponent<Text>().text = _rankInfos[i - 1].RankBonusScore.ToString();
                        print(_rankInfos[i - 1].Sex);

                        // Sex true selects the manHead icon, and false selects womanHead.
                        if (_rankInfos[i - 1].Sex)
                        {
                            obj.transform.GetChild(1).GetComponent<Image>().overrideSprite = GetHeadImg("manHead");
                        }
                        else
                        {
                            obj.transform.GetChild(1).GetComponent<Image>().overrideSprite = GetHeadImg("womanHead");
                        }
                        break;
                    case 2:
                        obj = Instantiate(ResourceObj("gameOverSecond"), transform.Find("imgBg").GetChild(0));
                        obj.transform.GetChild(3).GetComponent<Text>().text = _rankInfos[i - 1].PlayerName;
                        obj.transform.GetChild(5).GetComponent<Text>().text = "x" + _rankInfos[i - 1].FlockNum;
                        obj.transform.GetChild(6).GetComponent<Text>().text = _rankInfos[i - 1].RankBonusScore.ToString();
                        if (_rankInfos[i - 1].Sex)
                        {
                            obj.transform.GetChild(1).GetComponent<Image>().overrideSprite = GetHeadImg("manHead");
                        }
                        else
                        {
                            obj.transform.GetChild(1).GetComponent<Image>().overrideSprite = GetHeadImg("womanHead");

                        }
                        break;
                    case 3:
                        obj = Instantiate(ResourceObj("gameOverThird"), transform.Find("imgBg").GetChild(0));
                        obj.transform.GetChild(3).GetComponent<Text>().text = _rankInfos[i - 1].PlayerName;
                        obj.transform.GetChild(5).GetComponent<Text>().text = "x" + _rankInfos[i - 1].FlockNum;
                        obj.transform.GetChild(6).GetComponent<Text>().text = _rankInfos[i - 1].RankBonusScore.ToString();
                        if (_rankInfos[i - 1].Sex)
                        {
                            obj.transform.GetChild(1).GetComponent<Image>().overrideSprite = GetHeadImg("manHead");
                        }
                        else
                        {
                            obj.transform.GetChild(1).GetComponent<Image>().overrideSprite = GetHeadImg("womanHead");
                        }
                        break;
                    default:
                        // Rows from the fourth place on show RankNum in child 1, then the name,
                        // flock and bonus in children 2, 4 and 5.
                        obj = Instantiate(ResourceObj("gameOverOther"), transform.Find("imgBg").GetChild(0));
                        obj.transform.GetChild(1).GetComponent<Text>().text = _rankInfos[i - 1].RankNum.ToString();
                        obj.transform.GetChild(2).GetComponent<Text>().text = _rankInfos[i - 1].PlayerName;
                        obj.transform.GetChild(4).GetComponent<Text>().text = "x" + _rankInfos[i - 1].FlockNum;
                        obj.transform.GetChild(5).GetComponent<Text>().text = _rankInfos[i - 1].RankBonusScore.ToString();
                        break;
                }
            }
        }
    }

    public override void Display()
    {
        // Init runs before base.Display, so the rows and the submission are done before the form
        // becomes visible. The playing form is then closed.
        Init();
        YJCS_UIManager.Instance.CloseUIForms((int)UIFormType.Game);
        base.Display();
    }
    private void Awake()
    {
        // Plain replay: closes this form, marks the next load as not a new game and opens the
        // loading form.
        RegisterBtnEvent("imgBg/btnGrid/btnAgain", go =>
        {
            CloseUIForm();
            LoadingPanel.isStartNewGame = false;
            OpenUIForm((int)UIFormType.Loading);
        });
        RegisterBtnEvent("imgBg/btnGrid/btnPerfectAgain", go =>
        {
            BtnPerfectAgainClick();
        });
        RegisterBtnEvent("imgBg/btnBack", go =>
        {
            CloseUIForm();
            // Closes the screen and sends the back-to-main-menu message through MessageDispatcher.
            MessageDispatcher.SendMessage("BrawlModeEndEntityState_BackToMainMenu", 0f);
        });
    }

    private void BtnPerfectAgainClick()
    {
        // 复活按钮（加载指定视频广告，完成开启复活页面，未完成视频广告吐司提示）
        OpenAdResultCallback callback = (isSucces) =>
        {
            // A failed ad open only shows a toast, and the screen stays as it is.
            if (!isSucces) LyGames.showToast("暂无视频广告，请稍后再试");
        };
        OnAdCloseCallback onclose = (isReward) => {
            // Only a rewarded close repeats the plain replay steps. It also sets IsLookAd so later
            // code can tell the replay came from an ad.
            if (isReward) { CloseUIForm(); LoadingPanel.isStartNewGame = false; OpenUIForm((int)UIFormType.Loading); YJCS_Singleton<RuntimeData>.Instance.IsLookAd = true; }
        };
        LyAds.openAd("finish_people_size", callback, onclose);
    }

    private void ActiveBackBtn()
    {
        GetUIObj("imgBg/btnBack").SetActive(true);
    }

    private GameObject ResourceObj(string path)
    {
        // Prefabs are loaded by name from the GameOver folder under Resources, and each call loads
        // again.
        return Resources.Load<GameObject>("YJCS/Prefabs/UI/GameOver/" + path);
    }
    /// <summary>
    /// 由路径获取sprite
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private Sprite GetHeadImg(string path)
    {
        // Serves both the fixed head icons and the local player's headImgUrl, which is treated as
        // a path inside the Icon folder.
        return Resources.Load<Sprite>("YJCS/Prefabs/UI/Icon/" + path);

    }
}
