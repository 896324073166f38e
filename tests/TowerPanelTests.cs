// The tower game's menu panels: settings, skins and skin tips, rank, daily sign-in, the lucky wheel and the run's lucky box.
using System;
using System.Linq;
using EvriDor;
using EvriDor.Managers;
using EvriDor.UI;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using Xunit;

public class TowerPanelTests : TowerGameTest
{
    /// <summary>
    /// Resets the static LyAds.watchedToEnd flag to true before the base teardown, because the last
    /// test sets it to false and the next test would otherwise start with ads that close before
    /// their reward.
    /// </summary>
    public override void Dispose()
    {
        LyAds.watchedToEnd = true;
        base.Dispose();
    }

    /// <summary>
    /// Looks up the sound manager's child AudioSource by game object name. Single throws when no
    /// source has that name or more than one does, so a renamed or duplicated source fails the test
    /// at this lookup.
    /// </summary>
    static AudioSource Source(string name)
    {
        return Global.soundMgr.GetComponentsInChildren<AudioSource>().Single(s => s.name == name);
    }

    [Fact]
    public void SettingsRefuseBadWordsAndSaveNameSexAndVolumesThroughTheDispatcher()
    {
        Boot(120);
        Click("MainUI/settingBtn");
        var input = UI<InputField>("MainUI/SettingUI/nameInput");
        Assert.StartsWith("游客", input.text);
        Assert.Equal("set_male", UI<Image>("MainUI/SettingUI/icon").sprite.name);

        // A name containing a bad word is refused. Confirm leaves the panel open, and the rank's
        // self name still has the default 游客 prefix.
        input.text = "fuck you";
        Click("MainUI/SettingUI/confirmBtn");
        Assert.True(UI("MainUI/SettingUI").activeSelf);
        Assert.StartsWith("游客", GameRank.getSelfInfo(Mode).userName);

        // A clean name, the female choice and two slider values are confirmed together. They land
        // in three places: the rank's user info (sex 1, headImgUrl "1"), the SET_ keys in
        // PlayerPrefs, and the BgMusic and SFX_Player volumes.
        input.text = "Ann";
        Click("MainUI/SettingUI/femaleSelect");
        UI<Slider>("MainUI/SettingUI/musicSld").value = 0.5f;
        UI<Slider>("MainUI/SettingUI/soundSld").value = 0.2f;
        Click("MainUI/SettingUI/confirmBtn");
        Assert.False(UI("MainUI/SettingUI").activeSelf);
        UserInfo user = GameRank.getSelfInfo(Mode);
        Assert.Equal("Ann", user.userName);
        Assert.Equal(1, user.sex);
        Assert.Equal("1", user.headImgUrl);
        Assert.Equal("Ann", PlayerPrefs.GetString("SET_NAME"));
        Assert.Equal(1, PlayerPrefs.GetInt("SET_SEX"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SET_MUSIC"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("SET_SOUND"));
        Assert.Equal(0.5f, Source("BgMusic").volume);
        Assert.Equal(0.2f, Source("SFX_Player").volume);

        // The same input field and slider taken before the first confirm now show the saved
        // values, so reopening refills the existing controls.
        Click("MainUI/settingBtn");
        Assert.Equal("Ann", input.text);
        Assert.Equal("set_female", UI<Image>("MainUI/SettingUI/icon").sprite.name);
        Assert.Equal(0.5f, UI<Slider>("MainUI/SettingUI/musicSld").value);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Finds the grid child named "item" plus the index. Find returns null when no such child
    /// exists, so GetComponent throws if the grid has not been filled.
    /// </summary>
    static YTDD_SkinItem Item(int index)
    {
        return UI("SkinUI/Panel/Frame/ScrollView/Viewport/DragBg").transform.Find("item" + index).GetComponent<YTDD_SkinItem>();
    }

    [Fact]
    public void SkinGridShowsEachSkinsStateAndSelectsAnOwnedSkin()
    {
        // HighestLevel 11 is enough for skin 1, whose tip reads 通过第10关. Skin 2 stays locked
        // because it depends on the endless score instead.
        PlayerPrefs.SetInt("HighestLevel", 11);
        Boot();
        Click("MainUI/skinBtn");
        Engine.Step();
        Assert.Equal(30, UI("SkinUI/Panel/Frame/ScrollView/Viewport/DragBg").transform.childCount);
        Assert.Equal("15/30", UI<Text>("SkinUI/Panel/Frame/skinNum").text);
        Assert.Equal(YTDD_SkinData.ItemShowType.HasGet, Item(0).curType);
        Assert.True(Item(0).itemTick.activeSelf);
        Assert.Equal(YTDD_SkinData.ItemShowType.HasGet, Item(1).curType);   // level 11 reached
        Assert.Equal(YTDD_SkinData.ItemShowType.NoGet, Item(2).curType);    // endless score 1000 not reached
        Assert.True(Item(2).itemLock.activeSelf);
        // A NoSale item shows itemCome and hides itemBall, unlike the owned and locked items above
        // it.
        Assert.Equal(YTDD_SkinData.ItemShowType.NoSale, Item(20).curType);
        Assert.True(Item(20).itemCome.activeSelf);
        Assert.False(Item(20).itemBall.activeSelf);

        // Selecting owned skin 1 moves the tick from item 0 to item 1 and switches the ball
        // material. It also opens the tips in the owned state, with the trial button hidden.
        Engine.Click(Item(1).gameObject);
        Engine.Step();
        Assert.Equal(1, Global.dataMgr.CurrentSkinIndex);
        Assert.True(Item(1).itemTick.activeSelf);
        Assert.False(Item(0).itemTick.activeSelf);
        Assert.Equal("Tennis", Global.dataMgr.CurrentBallMat.name);
        Assert.True(UI("SkinUI/TipsMask").activeSelf);
        Assert.True(UI("SkinUI/TipsMask/hasGet").activeSelf);
        Assert.False(UI("SkinUI/TipsMask/limitSkinBtn").activeSelf);
        Assert.Equal("通过第10关", UI<Text>("SkinUI/TipsMask/descText").text);

        Click("SkinUI/TipsMask/closeBtn");
        // Closing the grid removes all 30 items, so each opening rebuilds them from the skin data.
        Click("SkinUI/Panel/Frame/closeBtn");
        Assert.False(UI("SkinUI").activeSelf);
        Assert.Equal(0, UI("SkinUI/Panel/Frame/ScrollView/Viewport/DragBg").transform.childCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SkinTipsGiveAOneHourTrialAfterTheAdThatExpiresBackToTheDefaultSkin()
    {
        Boot();
        Click("MainUI/skinBtn");
        Engine.Step();
        Engine.Click(Item(2).gameObject);
        Engine.Step();
        // Clicking a locked skin only opens its tips. The current skin stays 0 until the trial
        // button's ad has run.
        Assert.Equal(0, Global.dataMgr.CurrentSkinIndex);
        Assert.False(UI("SkinUI/TipsMask/hasGet").activeSelf);
        Click("SkinUI/TipsMask/limitSkinBtn");
        Assert.False(UI("SkinUI/TipsMask").activeSelf);
        Assert.Equal(2, Global.dataMgr.CurrentSkinIndex);
        Assert.Equal(YTDD_SkinData.ItemShowType.HasGet, Item(2).curType);
        // The trial is stored two ways: a DateTime string under LimitSkin_ plus the skin name,
        // about 60 minutes ahead, and a 3600-second float under LimitTime_.
        DateTime deadline = DateTime.Parse(PlayerPrefs.GetString("LimitSkin_Basketball"));
        Assert.InRange((deadline - DateTime.Now).TotalMinutes, 59, 60);
        Assert.Equal(3600f, PlayerPrefs.GetFloat("LimitTime_Basketball"), 0);

        // The hour is up: the next opening of the grid takes the trial back.
        Click("SkinUI/Panel/Frame/closeBtn");
        // Both ToString and DateTime.Parse use the current culture, so this past deadline reads
        // back correctly. The next opening expires the trial: the selection returns to 0, item 2
        // turns NoGet and the key is emptied.
        PlayerPrefs.SetString("LimitSkin_Basketball", DateTime.Now.AddSeconds(-1).ToString());
        Click("MainUI/skinBtn");
        Assert.Equal(0, Global.dataMgr.CurrentSkinIndex);
        Assert.Equal(YTDD_SkinData.ItemShowType.NoGet, Item(2).curType);
        Assert.Equal("", PlayerPrefs.GetString("LimitSkin_Basketball"));
        Assert.Empty(Engine.Errors);
    }


    [Fact]
    public void RankShowsTheWeeklyListWithCrownsFillerRowsAndThePlayersOwnRow()
    {
        Boot();
        // Submitting "120" makes the player the only ranked entry. The callback's code is ignored.
        GameRank.submitRankScore(Mode, "120", code => { });
        Click("MainUI/rankBtn");
        Transform list = UI("RankUI/rankList").transform;
        // The list always shows 6 rows. The single real entry gets the list_crown1 sprite instead
        // of a number, and the other 5 are filler rows with hidden names.
        Assert.Equal(6, list.childCount);
        var first = list.GetChild(0).GetComponent<EvriDor.Modules.YTDD_RankListItem>();
        Assert.True(first.crownRank.gameObject.activeSelf);
        Assert.Equal("list_crown1", first.crownRank.sprite.name);
        Assert.False(first.numRank.gameObject.activeSelf);
        Assert.Equal("120", first.userScore.text);
        Assert.StartsWith("游客", first.userName.text);
        for (int i = 1; i < 6; i++)
        {
            var filler = list.GetChild(i).GetComponent<EvriDor.Modules.YTDD_RankListItem>();
            Assert.False(filler.userName.gameObject.activeSelf);
            // Filler backgrounds alternate by index: i = 1 is clear, i = 2 is white, i = 3 clear,
            // and so on.
            Assert.Equal(i % 2 == 0 ? Color.white : Color.clear, filler.boxImage.color);
        }
        var own = UI<EvriDor.Modules.YTDD_RankListItem>("RankUI/userRankWindow");
        Assert.Equal("1", own.numRank.text);
        Assert.Equal("120", own.userScore.text);
        Assert.Equal("set_male", own.avatar.sprite.name);

        Click("RankUI/closeBtn");
        Assert.False(UI("RankUI").activeSelf);
        Assert.Equal(0, list.childCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RankWithoutScoresShowsBlankRowsAndAnUnrankedPlayer()
    {
        Boot();
        Click("MainUI/rankBtn");
        Assert.Equal(6, UI("RankUI/rankList").transform.childCount);
        // With no submitted score the list still holds its 6 rows, and the player's own row reads
        // 未上榜.
        Assert.Equal("未上榜", UI<EvriDor.Modules.YTDD_RankListItem>("RankUI/userRankWindow").numRank.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithOneTrialSkinLeftTheWheelsSecondSkinSegmentGivesIt()
    {
        // Every skin except the first and the last is marked shown as unlocked. That leaves the
        // last skin as the only trial the wheel can offer, and its segment skin2 shows it.
        string last = YTDD_SkinData.skinName.Last();
        foreach (string skin in YTDD_SkinData.skinName.Skip(1).Where(s => s != last))
            PlayerPrefs.SetInt("SkinUnlockShow_" + skin, 1);
        Boot();
        Click("MainUI/roundBtn");
        Assert.Equal("choose_skin_" + last, UI<Image>("MainUI/RoundUI/dial/skin2").sprite.name);
        // A seed that stops the dial on the fourth segment, the second skin's.
        UnityEngine.Random.InitState(Enumerable.Range(0, 100).First(seed => { UnityEngine.Random.InitState(seed); return UnityEngine.Random.Range(1, 7) == 4; }));
        Click("MainUI/RoundUI/lotteryBtn");
        // The 185 frames let the dial finish turning. Afterwards light4 is lit, the hint names the
        // skin and its unlock flag is 1.
        Engine.Step(185);
        Assert.True(UI("MainUI/RoundUI/lights/light4").activeSelf);
        Assert.Equal("恭喜获得限时皮肤" + last, UI<Text>("MainUI/RoundUI/hintText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("SkinUnlockShow_" + last));
        Assert.Empty(Engine.Errors);
    }

    // The player closes the ads of the wheel, the skin tips, the sprint start and the lucky box before their rewards.
    [Fact]
    public void AnAdClosedBeforeItsRewardGivesTheMusicAndTheRunBack()
    {
        PlayerPrefs.SetInt("Year", DateTime.Now.Year);   // today's free spin is used
        PlayerPrefs.SetInt("Month", DateTime.Now.Month);
        PlayerPrefs.SetInt("Day", DateTime.Now.Day);
        Boot();
        // From here every ad in this test closes before its reward; Dispose restores the flag.
        LyAds.watchedToEnd = false;
        Click("MainUI/roundBtn");
        Click("MainUI/RoundUI/lotteryBtn");
        // After 60 frames no hint appears, so the spin gave nothing, and the background music is
        // still playing.
        Engine.Step(60);
        Assert.False(UI("MainUI/RoundUI/hintText").activeSelf);
        Assert.True(Source("BgMusic").isPlaying);
        Click("MainUI/RoundUI/closeBtn");
        Click("MainUI/skinBtn");
        Engine.Step();
        Engine.Click(Item(2).gameObject);
        Engine.Step();
        Click("SkinUI/TipsMask/limitSkinBtn");
        // The skin tips stay open and no trial is given.
        Assert.True(UI("SkinUI/TipsMask").activeSelf);
        Assert.True(Source("BgMusic").isPlaying);
        Click("SkinUI/Panel/Frame/closeBtn");

        Click("MainUI/classicalBtn");
        Click("MainUI/VideoStartUI/sureBtn");
        // The sprint start's ad also ends early, so VideoStartUI stays up and the run is started
        // with the direct button instead.
        Assert.True(UI("MainUI/VideoStartUI").activeInHierarchy);
        Assert.True(Source("BgMusic").isPlaying);
        Click("MainUI/VideoStartUI/startDirectlyBtn");
        Engine.Step();
        Click("LevelUI/LevelItems/diamondBoxBtn");
        Engine.Step(60);
        // The lucky box's early-closed ad pays nothing, so diamonds stay at 50. It also hands the
        // game back to Playing at time scale 1 with the music on.
        Assert.Equal(50, Diamonds);
        Assert.Equal(YTDD_GameController.GameState.Playing, Global.gameCtrl.CurGameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Source("BgMusic").isPlaying);
        Assert.Empty(Engine.Errors);
    }
}
