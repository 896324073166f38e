/*
 * Boots the app's scene state machine. It creates a message dispatcher host that lives across
 * scene loads, locks the screen to portrait, and registers the start-up and main scene states with
 * start-up first. Only if the SDK signature check passes does it start the SDK, open a banner ad
 * and seed leaderboard user data. A failed leaderboard refresh reruns the whole user-and-rank
 * setup after a minute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using welvabex;
using StateMachine;
using UnityEngine;

public class GameSceneMachine : SceneMachineBehaviour
{
    // Set while a delayed retry of the user-and-rank setup is pending, so that failures start one retry.
    private bool _rankRetryPending;

    public override void Initialize()
    {
        base.Initialize();

        MessageDispatcher.sStub                         = new GameObject("MessageDispatcherStub").AddComponent<MessageDispatcherStub>();
        MessageDispatcher.sStub.gameObject.tag          = "Destroy";

        gameObject.tag = "Destroy";
        // Keeps this machine alive across scene changes so the states it drives survive loading
        // their scenes.
        DontDestroyOnLoad(this);
    }

    public override void AddStates()
    {
        Screen.orientation                              = ScreenOrientation.Portrait;
        Screen.autorotateToLandscapeLeft                = false;
        Screen.autorotateToLandscapeRight               = false;
        
        Screen.autorotateToPortrait                     = true;
        Screen.autorotateToPortraitUpsideDown           = false;
        
        AddState<AppStartState>();
        AddState<MainSceneState>();
        SetInitialState<AppStartState>();

        // On failure only a toast is shown, so the SDK, ads and leaderboards are never initialized
        // for that session.
        if (LyGames.checkSignature())
        {
            Debug.Log("Check Signature: Valid");
            Init();
        }
        else
        {
            LyGames.showToast("签名无效");
        }
    }

    private void Init()
    {
        SdkLoader.init();
        LyAds.openAd("banner");
        
        InitUserAndRank();
    }

    void InitUserAndRank()
    {
        UserInfo userInfo = new UserInfo();
        // Range with int bounds excludes the maximum, so guest names run from 1000 to 9998.
        userInfo.userName   = "游客" + UnityEngine.Random.Range(1000, 9999);
        userInfo.sex        = 1;
        userInfo.headImgUrl = "manHead";

        GameRank.setDefaultUserInfo("yjcc", userInfo);
        GameRank.setDefaultGoodsNum("yjcc", 2001, 1);

        // A failed board starts the delayed retry, which refreshes both boards again; if both fail,
        // the second failure finds that retry pending and starts none.
        GameRank.updateRankInfo("yjcc", "all", delegate (int retcode)
        {
            Debug.Log("UpdateRankInfo retCode: " + retcode);
            if (retcode != 0 && !_rankRetryPending)
            {
                _rankRetryPending = true;
                StartCoroutine(UpdateRankInfoDelay());
            }
        });
            
        GameRank.updateRankInfo("sdels", "all", delegate (int retcode)
        {
            Debug.Log("UpdateRankInfo retCode: " + retcode);
            if (retcode != 0 && !_rankRetryPending)
            {
                _rankRetryPending = true;
                StartCoroutine(UpdateRankInfoDelay());
            }
        });
    }

    IEnumerator UpdateRankInfoDelay()
    {
        // WaitForSeconds uses scaled time, so while Time.timeScale is 0 (game paused) the retry
        // does not fire.
        yield return new WaitForSeconds(60);
        _rankRetryPending = false;
        InitUserAndRank();
    }
}
