// The tower game from its boot class to the main menu: start, the menu's buttons, help and the back button.
using System;
using System.Linq;
using EvriDor.Managers;
using EvriDor.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boots the tower game through TowerGameTest.Boot, then drives its main menu with clicks on UI
/// paths and the Escape key. The tests check the results through the managers, PlayerPrefs, the
/// text captured by Logged and Engine.Errors. Each test starts with empty PlayerPrefs, so any
/// values set before Boot are the only saved data the game reads at its start.
/// </summary>
public class TowerMenuTests : TowerGameTest
{
    [Fact]
    public void StartBehindTheCheckCreatesEachManagerOnceRestoresVolumesAndShowsTheMainMenu()
    {
        PlayerPrefs.SetFloat("SET_MUSIC", 0.3f);
        PlayerPrefs.SetFloat("SET_SOUND", 0.6f);
        // The video share icon key is given the icon path that StorePromotion returns for slot 1.
        PlayerPrefs.SetString("welvabex.whshare.icon", StorePromotion("1", "Farm"));
        Boot(120);
        // StartLog holds what Start logged during Boot's first frame, which is where the signature
        // toast appears.
        Assert.Contains("[Toast] 签名无效", StartLog);
        // Each of the four checks finds exactly one object, so booting creates each manager and
        // the menu only once.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<YTDD_GlobalManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<YTDD_GameController>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<YTDD_DataManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MainUI>());
        Assert.Same(Global, Kept<YTDD_GlobalManager>(Global.gameCtrl, "glbMgr"));
        AudioSource[] sources = Global.soundMgr.GetComponentsInChildren<AudioSource>();
        // The five sources are the one named BgMusic, which takes the music volume, and four that
        // take the sound volume; the music volume is compared to three decimal places.
        Assert.Equal(5, sources.Length);
        Assert.Equal(0.3f, sources.Single(s => s.name == "BgMusic").volume, 3);
        Assert.All(sources.Where(s => s.name != "BgMusic"), s => Assert.Equal(0.6f, s.volume));
        Assert.Equal("BgMusicMenu", sources.Single(s => s.name == "BgMusic").clip.name);
        Assert.True(UI("MainUI").activeInHierarchy);
        Assert.False(UI("LevelUI").activeSelf);
        Assert.Equal("50", UI<Text>("MainUI/diamondNum").text);
        // With no saved date, the lottery starts with one draw.
        Assert.Equal(1, PlayerPrefs.GetInt("LotteryFrequency"));
        Assert.Equal(YTDD_GameController.GameMode.Level, Global.gameCtrl.CurrentGameMode);
        Assert.True(Global.camMgr.mainCamGo.transform.Find("Main Camera") != null);
        // Slot 1 holds a promotion and slot 2 none; the video share has its icon.
        Assert.False(UI("MainUI/PromoBtn_2").activeSelf);
        string log = Logged(() => { Click("MainUI/PromoBtn_1"); Click("MainUI/videoShareBtn"); });
        Assert.Contains("[welvabex] open promoted app Farm", log);
        Assert.Contains("[Analytics] event count_cpht {success=1}", log);
        Assert.Contains("[Analytics] event count_whfx {success=1}", log);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LotteryFrequencyComesFromTheSavedDate()
    {
        // A saved date of today gives no draw; after Restart, which keeps PlayerPrefs, the date is
        // overwritten with yesterday and the game gives one draw.
        DateTime today = DateTime.Now;
        PlayerPrefs.SetInt("Year", today.Year);
        PlayerPrefs.SetInt("Month", today.Month);
        PlayerPrefs.SetInt("Day", today.Day);
        Boot();
        Assert.Equal(0, PlayerPrefs.GetInt("LotteryFrequency"));

        Restart();
        DateTime yesterday = today.AddDays(-1);
        PlayerPrefs.SetInt("Year", yesterday.Year);
        PlayerPrefs.SetInt("Month", yesterday.Month);
        PlayerPrefs.SetInt("Day", yesterday.Day);
        Boot();
        Assert.Equal(1, PlayerPrefs.GetInt("LotteryFrequency"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ModeButtonsSetTheModeAndOpenTheVideoStartPanel()
    {
        Boot();
        // Each button must set its mode and open the video start panel, and the panel must close
        // again before the next button is pressed.
        foreach (var pair in new[] { ("classicalBtn", YTDD_GameController.GameMode.Level), ("infinBtn", YTDD_GameController.GameMode.Infinite),
                                     ("storyBtn", YTDD_GameController.GameMode.Story) })
        {
            Click("MainUI/" + pair.Item1);
            Assert.Equal(pair.Item2, Global.gameCtrl.CurrentGameMode);
            Assert.True(UI("MainUI/VideoStartUI").activeInHierarchy, pair.Item1);
            Click("MainUI/VideoStartUI/closeBtn");
            Assert.False(UI("MainUI/VideoStartUI").activeSelf);
        }
        // The last button pressed was the story one, so the game is not in classical mode.
        Assert.False(Global.IsClassical);
        // Each opening restarts the pulse of the panel's button instead of adding another.
        Transform sure = UI("MainUI/VideoStartUI/sureBtn").transform;
        // The check reads DOTween's running tween list by reflection: after three openings,
        // exactly one running tween targets the sure button.
        Assert.Single(Kept<System.Collections.IList>(typeof(DG.Tweening.DOTween), "running").Cast<object>(), t => Kept<object>(t, "target") == sure);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void VideoButtonGrantsTenDiamondsAfterTheRewardedAd()
    {
        // After 120 frames of boot, one click on the video button raises the diamond count from 50
        // to 60, both in storage and on screen.
        Boot(120);
        Click("MainUI/btnVideo");
        Assert.Equal(60, Diamonds);
        Assert.Equal("60", UI<Text>("MainUI/diamondNum").text);
        // After another 120 frames, the background music is playing the menu track again.
        Engine.Step(120);
        AudioSource bg = Global.soundMgr.GetComponentsInChildren<AudioSource>().Single(s => s.name == "BgMusic");
        Assert.True(bg.isPlaying);
        Assert.Equal("BgMusicMenu", bg.clip.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HelpOpensAndCloses()
    {
        Boot();
        Click("MainUI/tipsBtn");
        Assert.True(UI("MainUI/HelpUI").activeInHierarchy);
        Click("MainUI/HelpUI/closeBtn");
        Assert.False(UI("MainUI/HelpUI").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BackKeyOpensTheExitDialogAndItsConfirmQuits()
    {
        Boot();
        // One Escape press and one frame are enough for the exit dialog to be confirmed and for
        // Application.Quit to be logged.
        string log = Logged(() => { Input.PressKey(KeyCode.Escape); Engine.Step(); });
        Assert.Contains("[welvabex] openExitGame: confirmed", log);
        Assert.Contains("Application.Quit", log);
        Assert.Empty(Engine.Errors);
    }

    // A fresh start has no launcher to go back to.
    [Fact]
    public void TheBackButtonIsHiddenWithoutAHub()
    {
        // ResetStatics puts back the game data that a fresh launch holds, so there is no hub to
        // return to and the return button stays hidden.
        Boot();
        Assert.False(UI("MainUI/ReturnBtn").activeSelf);
    }
}
