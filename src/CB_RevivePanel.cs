/*
 * Revive prompt shown after the ball dies. Enabling it stops the background music, pauses the game
 * with Time.timeScale 0 and starts a countdown from 10. The revive button is shown only when the
 * "game_reborn" ad is ready. Watching that ad to the end resumes play through ReviveCallBack,
 * while a failed or unrewarded ad restarts the countdown. Reaching zero, or pressing the no-revive
 * button, goes to GameOver, which resets the player, camera and level and returns to the main
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CB_RevivePanel : MonoBehaviour
{
    public Text JiShiTxt;
    public Text txtCurrentLv;
    public Button btnRevive;
    public Button btnNoRevive;
    public GameObject CB_MainPanel;
    public GameObject CB_GamePanel;
    /// <summary>
    /// Seconds left; reset to 10 on every OnEnable.
    /// </summary>
    int time= 10;

    private void OnEnable()
    {
        MusicMgr.Instance.StopBgMusic();
        MusicMgr.Instance.PlayEffect(MusicType.CB_Music.fail,true, PlayerPrefs.GetFloat("YinXiaoValue"));

        time = 10;
        Time.timeScale = 0;
        txtCurrentLv.text = ""+PlayerPrefs.GetInt("CurrentLV");

        StartCoroutine ("JiShi");

        //复活广告
        if (welvabex.LyAds.isAdReady ("game_reborn"))
        {
            btnRevive.gameObject.SetActive (true);
        }
        else
        {
            btnRevive.gameObject.SetActive (false);
        }
}
    void Start ()
    {
        btnRevive.onClick.AddListener (BtnRevive);
        btnNoRevive.onClick.AddListener (BtnNoRevive);

    }

    IEnumerator JiShi()
    {
        JiShiTxt.text =time+"";
        while (time >= 0) {
            // A realtime wait is needed because Time.timeScale is 0 while the panel is up; a
            // scaled wait would never finish.
            yield return new WaitForSecondsRealtime (1.0f);
            time--;
            MusicMgr.Instance.PlayEffect (MusicType.CB_Music.countdown, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
            JiShiTxt.text = time + "";
            if (time == 0) {
                
                // Stopped by name because it was started with the string "JiShi".
                StopCoroutine ("JiShi");
                gameObject.SetActive (false);
                GameOver ();
            }
        }
    }

    void GameOver()
    {
        if (welvabex.LyAds.isAdReady ("jd_death")) {
            welvabex.LyAds.openAd ("jd_death", (bool isSuccess) => {

            }, null);
        }
        // Restores the time scale paused on enable, then destroys and reloads the level before
        // showing the main panel.
        Time.timeScale = 1;
        CB_GameCol.Instance.isPlaying = false;
        ColorBall_PlayerCol.instance.PlayerStayCol();
        GameCameraCol.Instance.Init();
        ColorBall_PlayerCol.instance.Init();
        CB_GameCol.Instance.DestroyLV();
        CB_GameCol.Instance.LoadLV();
        CB_GamePanel.SetActive(false);
        CB_MainPanel.SetActive(true);
        gameObject.SetActive(false);
    }

    //复活按钮点击
    void BtnRevive()
    {
        MusicMgr.Instance.PlayEffect (MusicType.CB_Music.button, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
        // The countdown stops while the ad is tried. Either callback restarts it if the ad fails
        // to open or closes without a reward.
        StopCoroutine ("JiShi");
        welvabex.OpenAdResultCallback onAdOpenCallback = delegate (bool isSuccess) {
            if (isSuccess)
            {
                welvabex.LyAnalytics.eventNum("count_video_num");
            }
            else
            {
                welvabex.LyGames.showToast("暂无视频广告，请稍后再试");
                StartCoroutine ("JiShi");
            }
        };

        welvabex.OnAdCloseCallback onAdCloseCallback = delegate (bool isRewarded)
        {
            Debug.Log("onAdCloseCallback 1111111");
            if (isRewarded)
            {
				ReviveCallBack ();
				Debug.Log("onAdCloseCallback isRewarded");
            }
            else {
                welvabex.LyGames.showToast("需要看完视频才能复活");
                StartCoroutine ("JiShi");
            }
        };

        welvabex.LyAds.openAd("game_reborn", onAdOpenCallback, onAdCloseCallback);
    }
    void BtnNoRevive()
    {
        MusicMgr.Instance.PlayEffect (MusicType.CB_Music.button, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
        GameOver();
    }

    void ReviveCallBack()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
		MusicMgr.Instance.StartBgMusic ();
		CB_GameCol.Instance.isPlaying = true;
		ColorBall_PlayerCol.instance.Revive();
		MusicMgr.Instance.PlayEffect (MusicType.CB_Music.revive, true, PlayerPrefs.GetFloat ("YinXiaoValue"));
    }
    void Close()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

   
}
