/*
 * Shows who killed the player and adds this round's bonus to the player's leaderboard score.
 * Display runs Init first. Init clamps the bonus, submits the stored total plus the bonus, reads
 * the killer from RuntimeData and decides whether the rewarded-revive button appears. Only then
 * does ActiveMyInfo run, since it needs the fields Init filled. Both retry buttons clear
 * LoadingPanel.isStartNewGame before opening the loading form, so its timer ends in a restart
 * rather than a fresh game. The back button instead closes this form and sends the
 * back-to-main-menu message.
 */
using System;
using DG.Tweening;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 击杀显示界面
/// </summary>
public class KillGameOverPanel : BaseUIForm
{
    public Button btnBack;

    public Image imgHead;

    public Text txtEnemyName;
    public Text txtPersonNum;

    private UserInfo          userInfo;
    private InGameRankInfo    _myRankInfos;
    private InGameRankInfo    robotGameInfo;
    private int               score;

    private void Awake()
            {
                RegisterBtnEvent("imgBg/btnGrid/btnAgain", (go) => { BtnAgainClick(); });
                 RegisterBtnEvent("imgBg/btnGrid/btnPerfectAgain", (go) => { BtnPerfectAgainClick(); });
                 RegisterBtnEvent("imgBg/btnBack", (go) => { BtnBackClick(); });
            }
            void Init()
            {
                // A negative bonus is raised to zero, so it never lowers the submitted total and
                // never shows below zero.
                if (YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore<0)
                {
                    YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore = 0;
                }
                
                try
                {
                    // If the stored score text does not parse, TryParse leaves score at 0 and only
                    // the bonus is submitted. Example: a stored "120" with a bonus of 30 submits
                    // 150, while text that fails to parse submits 30.
                    int.TryParse(GameRank.getSelfRankScore("yjcc", "all"), out score);
                }
                catch (Exception)
                {
                    score = 0;
                    throw;
                }
                score += YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankBonusScore;
                // The submission is sent every time the panel is displayed. Its callback only logs
                // the result code: 0, -1 and 1 each get a message, and other codes are ignored.
                GameRank.submitRankScore("yjcc", score + "",delegate (int retCode)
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

                GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(false);

                CloseOtherUIForm((int)UIFormType.Game);

                userInfo = GameRank.getSelfInfo("yjcc");
                // 自己排名信息
                _myRankInfos = YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo;
                // The killer comes from the player's own rank info, and the head image, name and
                // count below all read it, so RuntimeData must hold it before this panel shows.
                robotGameInfo = _myRankInfos.KillerRankInfo;

                if (LyAds.isAdReady("game_yj_reborn"))
                {
                    GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(true);
                }
                else
                {
                    GetUIObj("imgBg/btnGrid/btnPerfectAgain").SetActive(false);
                }



                //结束面板

                if (robotGameInfo.Sex)
                {
                    imgHead.overrideSprite = GetHeadImg("manHead");
                }
                else
                {
                    imgHead.overrideSprite = GetHeadImg("womanHead");
                }
                txtEnemyName.text = robotGameInfo.PlayerName;

                // Shows the killer's FlockNum with an "x" prefix, e.g. 12 becomes "x12".
                txtPersonNum.text = "x" + robotGameInfo.FlockNum;

                // 广告
                LyAds.openAd("jd_death", isSuccess => { }, null);
            }

            public override void Display()
            {
                // Init must run before ActiveMyInfo, which reads userInfo and _myRankInfos set
                // there.
                Init();
                ActiveMyInfo();
                base.Display();
                
            }

            public override void Hiding()
            {
               
                base.Hiding();
            }

            void BtnAgainClick()
            {
                CloseUIForm();
                // Clearing this static flag makes LoadingPanel send the restart message rather
                // than enter a new game when its timer ends.
                LoadingPanel.isStartNewGame = false;
                OpenUIForm((int)UIFormType.Loading);


            }

            /// <summary>
            /// Starts the same restart as BtnAgainClick, but only after the ad closes with a
            /// reward, and then sets IsLookAd to true. If the ad cannot open, a toast appears and
            /// the panel stays.
            /// </summary>
            void BtnPerfectAgainClick()
            {
                OpenAdResultCallback callback = isSucces =>
                {
                    if (!isSucces)
                    {
                        LyGames.showToast("暂无视频广告，请稍后再试");
                        
                    }
                    

                };
                OnAdCloseCallback onclose = isReward =>
                {
                    if (isReward)
                    {
                        CloseUIForm();
                        LoadingPanel.isStartNewGame = false;
                        OpenUIForm((int)UIFormType.Loading);

                        YJCS_Singleton<RuntimeData>.Instance.IsLookAd = true;
                    }

                };
                
                LyAds.openAd("finish_people_size", callback, onclose);
            }

            /// <summary>
            /// Fills the player's row under imgBg/me by child index. Child 0 holds the rank text
            /// and avatar, child 1 the name, child 4 this round's bonus rather than the total, and
            /// child 5 is cleared. These indices must match the prefab.
            /// </summary>
            void ActiveMyInfo()
            {
                //我的排名
                GetUIObj("imgBg/me").transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "" + _myRankInfos.RankNum;
                //我的头像
                GetUIObj("imgBg/me").transform.GetChild(0).GetChild(1).GetComponent<Image>().overrideSprite = GetHeadImg(userInfo.headImgUrl);
                //玩家名字
                GetUIObj("imgBg/me").transform.GetChild(1).GetComponent<Text>().text = _myRankInfos.PlayerName;
                //当前得分
                GetUIObj("imgBg/me").transform.GetChild(4).GetComponent<Text>().text = "" + _myRankInfos.RankBonusScore;
                //重生按钮状态
                GetUIObj("imgBg/me").transform.GetChild(5).GetComponent<Text>().text = "";
            }

            public float JiShiTime = 3f;

            void ActiveBackBtn()
            {
                btnBack.gameObject.SetActive(true);
            }

            void BtnBackClick()
            {
                CloseUIForm();
                MessageDispatcher.SendMessage("BrawlModeEndEntityState_BackToMainMenu", 0f);
            }
            Sprite GetHeadImg(string path)
            {
                // Loads a sprite by name from the icon folder under Resources. Resources.Load
                // returns null when no such asset exists, which leaves the Image on its normal
                // sprite.
                return Resources.Load<Sprite>("YJCS/Prefabs/UI/Icon/" + path);
            }
}
