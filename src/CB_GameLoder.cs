/*
 * Boot-scene script that forces portrait, runs SDK setup only when the signature check passes, and
 * 0.3 seconds later loads ColorBall_GameScene either way. Setup turns off vsync, targets 120 fps,
 * seeds CurrentLV to 1 and registers a guest leaderboard profile.
 */
using welvabex;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CB_GameLoder : MonoBehaviour
{
    private float delay = 0.3f;
    void Awake()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        if (LyGames.checkSignature())
        {
            Init();
            print("SDK 初始化");
        }
        else
        {
            LyGames.showToast("签名无效");
        }
        Invoke("LoadNextScence", delay);
    }
    void Start()
    {

    }
    private void Init()
    {
        SdkLoader.init();
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 120;

        InitRank();

        if (!PlayerPrefs.HasKey("CurrentLV"))
        {
            PlayerPrefs.SetInt("CurrentLV", 1);
        }


    }

    private void LoadNextScence()
    {
        SceneManager.LoadScene("ColorBall_GameScene");
    }

    private void InitRank()
    {
        // The guest name appends a number from 1000 to 9998, since the int Random.Range excludes
        // its upper bound.
        UserInfo testInfo = new UserInfo
        {
            userName = "游客" + Random.Range(1000, 9999),
            sex = 1,
            headImgUrl = 1 + "",
            score_all = 0 + "",
            score_week = 0 + ""
        };
        GameRank.setDefaultUserInfo("cb", testInfo);
        GameRank.updateRankInfo("cb", "all", (int retcode) =>
        {
            Debug.Log("UpdateRankInfo retCode: " + retcode);
            // Any nonzero return code retries the whole registration after 60 seconds, which also
            // rolls a new guest name.
            if (retcode != 0)
            {
                StartCoroutine(UpdateRankInfoDelay());
            }
        });

    }

    IEnumerator UpdateRankInfoDelay()
    {
        yield return new WaitForSeconds(60f);
        InitRank();
    }

    void Update()
    {

    }
}
