/*
 * Drives the in-match HUD from broadcast messages and from polling on every physics step. Display
 * subscribes handlers for the countdown seconds, the kill count, the standings refresh and the
 * kill banner. Hiding unsubscribes them, cancels the banner's hide timer and stops the clock
 * pulse. FixedUpdate repositions the floating icons and name tags by reading the shared
 * RuntimeData singleton, whose SortedRankInfoList order decides which player each icon and tag
 * child shows. The clock pulse tween is built once in Awake and is afterwards only paused or
 * replayed.
 */
using DG.Tweening;
using Talsaza;
using System.Collections.Generic;
using Timers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlayingPanel :BaseUIForm
{

    #region UI组件
    // 计时器计时文本
    private Text txtTime;
    // 击破追随文字
    private Text txtKillNum;
    // 玩家名次文本
    private Text txtMyRank;
    // 玩家数量文本
    private Text txtMyPersonNum;
    // 玩家名字文本
    private Text txtMyName;
    // 对战玩家信息面板
    private Transform imgAllPlayerInfo;

    // 图标面板
    private Transform PlayerIcons;
    // 文字信息栏面板
    private Transform txtPlayerNames;

    //找到UI相机
    private Camera _TagUICamera;

    /// <summary>
    /// Margins in canvas units used when clamping icons: x stays within 60..1020 of a 1080-wide
    /// layout, and y stays 30 away from the bottom and the top.
    /// </summary>
    int offset_width = 60;
    int offset_height = 30;

    /// <summary>
    /// Kill banner: children 0 and 2 are head images and children 1 and 3 are name texts, filled by
    /// ActiveKillRobotInfo.
    /// </summary>
    public GameObject killInfo;

    private InGameRankInfo inGameRankInfo;
    #endregion


    /// <summary>
    /// Handle of the first banner hide timer; once set it stays non-null, which sends every later
    /// banner into the other branch of ActiveKillRobotInfo.
    /// </summary>
    Timers.Timer timer;

    Tweener tweener;

    #region Unity回调
    void Awake()
    {
        // Needs an object tagged _TagUICamera that carries a Camera; that camera maps screen
        // points onto the HUD canvas in PlayerIconFollow.
        _TagUICamera = GameObject.FindGameObjectWithTag("_TagUICamera").GetComponent<Camera>();
        txtPlayerNames = GetUIObj("txtPlayerNames").transform;
        PlayerIcons = GetUIObj("PlayerIcons").transform;
        txtMyRank = GetUIObj("imgMyInfo/txtMyRank").GetComponent<Text>();
        txtMyPersonNum = GetUIObj("imgMyInfo/txtMyPersonNum").GetComponent<Text>();
        txtMyName = GetUIObj("imgMyInfo/txtMyName").GetComponent<Text>();
        imgAllPlayerInfo = GetUIObj("imgAllPlayerInfo").transform;

        txtTime = GetUIObj("imgTimeBg/txtTime").GetComponent<Text>();
        txtKillNum = GetUIObj("imgKillBg/txtKillNum").GetComponent<Text>();

        RegisterBtnEvent("btnPause", go => BtnPauseClick());


        // Pulses the clock background between scale 1 and 1.2 every 0.3 s without end;
        // SetAutoKill(false) keeps the tween alive, so it can be paused here and replayed by
        // UpdateTxtTime.
        tweener = txtTime.transform.parent.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f)
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Yoyo)
            .SetAutoKill(false);
        tweener.Pause();
    }

    void Start()
    {

    }

    public override void Display()
    {
        MessageDispatcher.AddListener(MessageType.Update_PlayingPanelTimeText.ToString(), UpdateTxtTime, true);
        MessageDispatcher.AddListener(MessageType.Update_PlayingPanelAllPlayerInfo.ToString(), UpdataPlayingRank, true);
        MessageDispatcher.AddListener(MessageType.Update_LocalPlayerKillNum.ToString(), UpdateMyKillNum, true);

        MessageDispatcher.AddListener(MessageType.Active_KillRobotInfo.ToString(), ActiveKillRobotInfo, true);


        base.Display();
    }

    public override void Hiding()
    {
        MessageDispatcher.RemoveListener(MessageType.Update_PlayingPanelTimeText.ToString(), UpdateTxtTime);
        MessageDispatcher.RemoveListener(MessageType.Update_PlayingPanelAllPlayerInfo.ToString(), UpdataPlayingRank, true);
        MessageDispatcher.RemoveListener(MessageType.Update_LocalPlayerKillNum.ToString(), UpdateMyKillNum, true);
        MessageDispatcher.RemoveListener(MessageType.Active_KillRobotInfo.ToString(), ActiveKillRobotInfo, true);

        // Cancels any pending hide so a banner timer does not fire after the panel is gone, then
        // hides the banner at once.
        TimersManager.Instance.ClearTimer(HideKillRobotInfo);
        HideKillRobotInfo();
        tweener.Pause();
        base.Hiding();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 显示击破玩家信息
    /// </summary>
    /// <param name="message"></param>
    private void ActiveKillRobotInfo(IMessage message)
    {
        // When a banner has been shown before, it is switched off, its pending hide is cancelled and
        // a new 3-second hide timer is set before it is switched back on below.
        if (timer != null)
        {
            killInfo.SetActive(false);
            TimersManager.Instance.ClearTimer(HideKillRobotInfo);
            TimersManager.Instance.SetTimer(this, 3, HideKillRobotInfo);
        }
        else
        {
            timer = TimersManager.Instance.SetTimer(this, 3, HideKillRobotInfo);
        }
        killInfo.SetActive(true);
        // The payload must be a list of at least two entries: entry 0 fills the left head and
        // name, entry 1 the right; Sex true picks manHead and false picks womanHead.
        List<InGameRankInfo> infos = (List<InGameRankInfo>)message.Data;
        if (infos[0].Sex)
        {
            killInfo.transform.GetChild(0).GetComponent<Image>().overrideSprite = GetHeadImg("manHead");
        }
        else
        {
            killInfo.transform.GetChild(0).GetComponent<Image>().overrideSprite = GetHeadImg("womanHead");
        }
        killInfo.transform.GetChild(1).GetComponent<Text>().text = infos[0].PlayerName;
        if (infos[1].Sex)
        {
            killInfo.transform.GetChild(2).GetComponent<Image>().overrideSprite = GetHeadImg("manHead");
        }
        else
        {
            killInfo.transform.GetChild(2).GetComponent<Image>().overrideSprite = GetHeadImg("womanHead");
        }
        killInfo.transform.GetChild(3).GetComponent<Text>().text = infos[1].PlayerName;

    }
    /// <summary>
    /// 隐藏击破玩家信息
    /// </summary>
    private void HideKillRobotInfo()
    {
        killInfo.SetActive(false);
    }

    /// <summary>
    /// 点击暂停按钮
    /// </summary>
    private void BtnPauseClick()
    {
        OpenUIForm(UIFormId.PausedPanel);
        // The pause form is opened first, then the pause state is broadcast with a 0f payload for
        // other listeners.
        MessageDispatcher.SendMessage(MessageType.CommonState_GamePaused.ToString(), 0f);
    }

    //UI同步更新
    private void FixedUpdate()
    {
        // Icons and tags are repositioned on every physics step, not on every rendered frame.
        PlayerIconFollow();
    }

    /// <summary>
    /// 更改击破数
    /// </summary>
    /// <param name="message"></param>
    private void UpdateMyKillNum(IMessage message)
    {
        txtKillNum.text = message.Data + "";
    }
    /// <summary>
    /// 更改游戏已进行时间
    /// </summary>
    /// <param name="message"></param>
    private void UpdateTxtTime(IMessage message)
    {
        // Data is the remaining whole seconds; the pulse starts only on the message that carries
        // exactly 10, so a countdown that skips 10 never starts it.
        if ((int)message.Data == 10)
        {
            tweener.Play();
        }
        // For 75 seconds, minute is 1 and second is 15, which the d2 format shows as 01:15.
        int minute = (int)message.Data / 60;
        int second = (int)message.Data % 60;
        if ((int)message.Data > 10)
        {
            txtTime.text = string.Format("{0:d2}:{1:d2}", minute, second);
        }
        else
        {
            txtTime.text = string.Format("{0:d2}:{1:d2}", minute, second);
        }
    }

    private Sprite GetHeadImg(string path)
    {
        // Loads through Resources, so the sprite must sit under a Resources folder at
        // YJCS/Prefabs/UI/Icon with the given name; Resources.Load returns null when it is not
        // found.
        return Resources.Load<Sprite>("YJCS/Prefabs/UI/Icon/" + path);
    }
    /// <summary>
    /// 更新游玩中的UI
    /// </summary>
    /// <param name="message"></param>
    private void UpdataPlayingRank(IMessage message)
    {

        // Fills the three leaderboard rows from the first three sorted entries, so the list must
        // hold at least three players; child 1 is the color swatch, child 2 the flock count and
        // child 3 the name.
        for (int i = 0; i < 3; i++)
        {
            imgAllPlayerInfo.GetChild(i).GetChild(1).GetComponent<Image>().color = ColorFormat.HexToRGB(YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[i].TeamColor_Hex);
            imgAllPlayerInfo.GetChild(i).GetChild(2).GetComponent<Text>().text = "x" + YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[i].FlockNum;
            imgAllPlayerInfo.GetChild(i).GetChild(3).GetComponent<Text>().text = YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[i].PlayerName;
        }

        //改变自己那一块的信息
        txtMyRank.text = YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.RankNum + "th";
        // The own row reads PlayerInGameRankInfo, and the rank above gets a th suffix, so RankNum
        // 5 shows 5th.
        txtMyPersonNum.text = "x" + YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.FlockNum;
        txtMyName.text = YJCS_Singleton<RuntimeData>.Instance.PlayerInGameRankInfo.PlayerName;
        // The kill text is refreshed here too, so it matches RuntimeData even without a kill
        // message.
        txtKillNum.text = YJCS_Singleton<RuntimeData>.Instance.LocalPlayerKillCount + "";
        #endregion
    }

    /// <summary>
    ///保证图标和自己颜色一直保持一致
    ///保证名字和击破数不被集群包住
    /// </summary>
    void PlayerIconFollow()
    {
        // count pairs the n-th child with the n-th entry of SortedRankInfoList; children past the
        // list length are hidden, and a dead player hides its child but still uses up its index.
        int count = 0;
        if (YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList != null)
        {
            foreach (Transform t in PlayerIcons)
            {
                if (count >= YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList.Count)
                {
                    t.gameObject.SetActive(false);
                    continue;
                }
                if (YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count].IsDead)
                {
                    t.gameObject.SetActive(false);
                }
                else
                {
                    t.gameObject.SetActive(true);
                    t.GetChild(0).GetComponent<Image>().color = ColorFormat.HexToRGB(YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count].TeamColor_Hex);
                    // Projects a point 5 units above the player into main-camera screen space; the
                    // next step turns it into a world point on the icon's canvas plane through the
                    // UI camera.
                    Vector3 pos = Camera.main.WorldToScreenPoint(YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count].PlayerEntity.transform.position + new Vector3(0, 5, 0));


                    t.GetChild(2).GetComponent<Text>().text = YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count] .FlockNum+"";


                    Vector3 worldPos;
                    if (RectTransformUtility.ScreenPointToWorldPointInRectangle(t.GetComponent<RectTransform>(), pos, _TagUICamera, out worldPos))
                    {
                        t.transform.position = worldPos;
                    }

                    // From here on the work is done in the icon's anchored canvas coordinates,
                    // where the mirroring and clamping apply.
                    pos = t.transform.GetComponent<RectTransform>().anchoredPosition3D;

                    int screenHeight;

                    // The vertical range is at least 1920 units: on a screen 1080 pixels high, y
                    // is clamped to 30..1890, and on one 2400 pixels high, to 30..2370.
                    if (Screen.height > 1920) { screenHeight = Screen.height; } else { screenHeight = 1920; }

                    // A player more than 90 degrees from the camera's forward direction is behind
                    // the camera; the anchored position, measured from the bottom-left corner, is
                    // mirrored about the layout's centre before it is clamped.
                    if (Vector3.Angle(Camera.main.transform.forward, YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count].PlayerEntity.transform.position - Camera.main.transform.position) > 90)
                    {
                        pos.x = 1080 - pos.x;
                        pos.y = screenHeight - pos.y;
                    }

                    // Keeps the icon inside the layout width: an x of 10 becomes 60, and 1050
                    // becomes 1020.
                    pos.x = Mathf.Clamp(pos.x, offset_width, 1080 - offset_width);

                    pos.y = Mathf.Clamp(pos.y, offset_height, screenHeight - offset_height);
                    t.transform.GetComponent<RectTransform>().anchoredPosition = pos;
                }
                count++;
            }
            count = 0;
            // The name tags use the same index pairing, placed 2 units below the player, without
            // mirroring or clamping.
            foreach (Transform t in txtPlayerNames)
            {
                if (count >= YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList.Count)
                {
                    t.gameObject.SetActive(false);
                    continue;
                }
                if (YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count].IsDead)
                {
                    t.gameObject.SetActive(false);
                }
                else
                {
                    t.gameObject.SetActive(true);
                    Vector3 pos = Camera.main.WorldToScreenPoint(YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count].PlayerEntity.transform.position + new Vector3(0, -2, 0));
                    Vector3 worldPos;
                    if (RectTransformUtility.ScreenPointToWorldPointInRectangle(t.GetComponent<RectTransform>(), pos, _TagUICamera, out worldPos))
                    {
                        t.transform.position = worldPos;
                    }
                    // Unity UI rich text colors the name with the team hex, so the Text needs rich
                    // text on and TeamColor_Hex must be hex digits without a leading hash.
                    t.GetComponent<Text>().text = "<color=#" + YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count].TeamColor_Hex + ">" + YJCS_Singleton<RuntimeData>.Instance.SortedRankInfoList[count].PlayerName + "</color>";
                }

                count++;
            }
        }
    }
}
