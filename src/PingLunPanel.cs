/*
 * Gives a 50-point leaderboard bonus for leaving a review. The review button opens the review
 * flow, and its completion callback reads the stored score, adds 50, submits the total and closes
 * the panel.
 */
using System;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 评论页面
/// </summary>
public class PingLunPanel : BaseUIForm
{
    private int score;

    private void Awake()
    {
        RegisterBtnEvent("imgBg/btnClose", (go) => { CloseUIForm(); });
        RegisterBtnEvent("imgBg/btnPingLun", go =>
        {
            Debug.Log("进行评论.");
            LyGames.openComment(() =>
            {
                Debug.Log("评论完成.");
                
                    try
                    {
                        // An unparsable stored score counts as 0, so the submission is just 50,
                        // while "200" becomes 250. Each completed callback adds another 50.
                        int.TryParse(GameRank.getSelfRankScore("yjcc", "all"), out score);
                    }
                    catch (Exception)
                    {
                        score = 0;
                        throw;
                    }
                    score += 50;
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


                CloseUIForm();
            });
        });
    }

    void Init()
    {
    }

    void Start()
    {
        // Runs once per component, not on each Display.
        GameRank.setSelfGoods("yjcc", 4000, 1);
    }

    public override void Display()
    {
        Init();
        base.Display();
    }
}
