// A run of the tower game: the level built from its table, the ball and its floors and items, the end screens.
// The stand-in engine does not simulate collisions: a bounce is the OnCollisionEnter pair that Unity would send,
// built here; triggers come from the engine once the ball is put where it overlaps them.
using System.Linq;
using EvriDor.Managers;
using EvriDor.PlayerBall;
using EvriDor.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TowerRunTests : TowerGameTest
{
    const int Second = 60;

    static YTDD_PlayerBall Ball { get { return Global.playerScript; } }
    static YTDD_GameController.GameState State { get { return Global.gameCtrl.CurGameState; } }
    static Transform Platform { get { return GameObject.Find("Platform").transform; } }
    static Transform Floor(int number) { return Platform.Find("Floor " + number); }
    static string Text(string path) { return UI<Text>(path).text; }

    // From the main menu's mode button through the panel that offers the sprint start.
    void StartRun(string modeButton)
    {
        Boot();
        Click("MainUI/" + modeButton);
        Click("MainUI/VideoStartUI/startDirectlyBtn");
        Engine.Step();
    }

    // The ball where it overlaps that object, for a frame of the engine's triggers.
    static void MoveBallTo(Vector3 position)
    {
        Ball.transform.position = position;
        Engine.Step();
    }

    // Through the floor's gap into its break trigger.
    static void PassFloor(int number)
    {
        MoveBallTo(Floor(number).position + new Vector3(0, -8, 17.5f));
    }

    // The ball on the first lethal obstacle of that floor (or of the tower).
    static void HitObstacle(int floor) { HitObstacle(Floor(floor)); }
    static void HitObstacle(Transform where)
    {
        MoveBallTo(where.GetComponentsInChildren<Collider>().First(c => c.gameObject.tag == "Obstacle_Death").transform.position);
    }

    // The ball lands on a ground's model: both sides get OnCollisionEnter, as Unity sends them (no frame is run).
    static void Land(Transform ground)
    {
        Collider model = ground.Find("model").GetComponent<Collider>();
        Collider ball = Ball.GetComponent<Collider>();
        ContactPoint[] contact = { new ContactPoint { point = Ball.transform.position } };
        model.SendMessage("OnCollisionEnter", new Collision { collider = ball, contacts = contact }, SendMessageOptions.DontRequireReceiver);
        Ball.SendMessage("OnCollisionEnter", new Collision { collider = model, contacts = contact });
    }

    // The run is over: the menu alone is shown, and the ball and the tower are gone.
    static void AssertBackOnTheMenu()
    {
        Transform root = Global.resMgr.UIGO.transform;
        Assert.Equal(new[] { "MainUI" }, Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i)).Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.False(GameObject.Find("PlayerBall"));
        Assert.False(GameObject.Find("Platform"));
        Assert.Equal(YTDD_GameController.GameState.Normal, State);
    }

    [Fact]
    public void ClassicLevelIsBuiltFromTheLevelTableAndThePlatformTurnsWithADrag()
    {
        StartRun("classicalBtn");
        Assert.Empty(Engine.Errors);
        Assert.Equal("第1关", Text("LevelUI/LevelItems/levelTitleBg/levelTxt"));
        // Level 1: ten floors 35 apart; floor 2 is "6;3" turned "0;225" with prop 1 (a diamond) on its first ground.
        Assert.Equal(10, Platform.childCount);
        Assert.Equal(-315f, Floor(10).position.y, 3);
        Transform floor2 = Floor(2);
        Assert.Equal(new[] { "ground_180", "ground_90" }, new[] { floor2.GetChild(0).name, floor2.GetChild(1).name });
        Assert.Equal(225f, floor2.GetChild(1).localEulerAngles.y, 3);
        Assert.Equal("slot_", floor2.GetChild(0).GetComponentInChildren<Diamond>().transform.parent.name.Substring(0, 5));
        Assert.NotNull(Floor(4).GetComponentInChildren<Thorn>());
        Transform ground = Floor(7).GetChild(0);
        Assert.Equal(new[] { "Obstacle_Carpet_30" }, Enumerable.Range(0, ground.childCount - 1).SelectMany(i => Enumerable.Range(0, ground.GetChild(i).childCount)
            .Select(j => ground.GetChild(i).GetChild(j).name)));
        // The last floor ends the level and breaks no more.
        Assert.Equal("ground_End_Normal", Floor(10).GetChild(0).name);
        Assert.Null(Floor(10).GetComponent<FloorCtrl>());
        Assert.Equal("Untagged", Floor(10).gameObject.tag);
        // Fog under floors 3, 6 and 9, and the last floor repeats 9's; the column runs down to the last floor.
        Transform fogs = GameObject.Find("FogHolder").transform;
        Assert.Equal(new[] { -87.5f, -192.5f, -297.5f, -332.5f }, Enumerable.Range(0, fogs.childCount).Select(i => fogs.GetChild(i).position.y));
        Transform column = GameObject.Find("column_01").transform;
        Assert.Equal(-315f, column.position.y, 3);
        Assert.Equal(365f, column.localScale.y, 3);
        // The camera follows the ball down and gives the fog it passes back to the pool.
        Transform fog = fogs.GetChild(0);
        MoveBallTo(new Vector3(0, fog.position.y - 50, 17.5f));
        Engine.Step();
        Assert.False(fog.gameObject.activeSelf);
        Assert.Same(PathologicalGames.PoolManager.Pools["Particles"].transform, fog.parent);

        Input.mousePosition = new Vector3(500, 900, 0);
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.mousePosition = new Vector3(600, 900, 0);
        Engine.Step();
        Input.SetMouseButton(0, false);
        Assert.Equal(320f, Platform.eulerAngles.y, 2);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BallBouncesBreaksFloorsWithCombosTurnsInvincibleAndBreaksTheNextFloorInItsColour()
    {
        StartRun("classicalBtn");
        Transform ground1 = Floor(1).GetChild(0);
        Land(ground1);
        Assert.Equal(100f, Ball.GetComponent<Rigidbody>().velocity.y, 3);
        Assert.Equal(1, ground1.Find("model/VfxHolder").childCount);
        Assert.Equal(1, GameObject.Find("parPoint").transform.childCount);

        // One floor scores the level number, the next ones the level times the combo, until the combo makes it invincible;
        // a bounce starts the combo again.
        PassFloor(1);
        Assert.False(Floor(1));
        Assert.False(ground1.gameObject.activeSelf);
        Land(Floor(2).GetChild(0));
        for (int floor = 2; floor <= 4; floor++) PassFloor(floor);
        Assert.Equal(1 + 1 + 2 + 3, Global.PlayerScore);
        Assert.True(Global.IsPlayerInvincible);
        Assert.Equal("+3", UI("LevelUI/LevelItems/contain/ScorePoint").GetComponentsInChildren<Text>().Last().text);

        Transform floor5 = Floor(5);
        AnimResetter debris = floor5.GetComponentInChildren<AnimResetter>(true);
        Land(floor5.GetChild(0));
        Engine.Step();
        Assert.False(floor5.gameObject.activeSelf);
        Assert.Same(YTDD_DataManager.Instance.PlayerBallMat, debris.GetComponentInChildren<MeshRenderer>().material);
        Assert.False(Global.IsPlayerInvincible);
        Assert.Equal(5, YTDD_DataManager.Instance.CurrentBlockCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DiamondAddsToTheLeaderboardAndTheCapsuleMakesTheBallInvincibleForAWhile()
    {
        PlayerPrefs.SetInt("HighestLevel", 2);
        StartRun("classicalBtn");
        Diamond diamond = Floor(3).GetComponentInChildren<Diamond>();
        MoveBallTo(diamond.transform.position);
        Assert.Equal(51, Diamonds);
        Assert.Equal("51", Text("LevelUI/LevelItems/diamondNum"));
        Engine.Step(Second);
        Assert.False(diamond.gameObject.activeSelf);

        InvincibleCapsule capsule = Floor(6).GetComponentInChildren<InvincibleCapsule>();
        MoveBallTo(capsule.transform.position);
        Assert.True(Global.IsPlayerInvincible);
        Assert.True(Ball.GetComponent<Collider>().isTrigger);
        Assert.False(capsule.capsuleRenderer.enabled);
        // Obstacles do not kill an invincible ball.
        HitObstacle(2);
        Assert.False(UI("LevelUI/revivePanel").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);
        Engine.Step(4 * Second);
        Assert.False(capsule.gameObject.activeSelf);
        Assert.False(Ball.GetComponent<Collider>().isTrigger);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AThornSweepsItsGroundBackAndForthBetweenItsBoundaries()
    {
        StartRun("classicalBtn");
        // Floor 4's thorn is on a ground_270: it turns 240° and a little more one way, meets the boundary and turns back.
        Transform thorn = Floor(4).GetComponentInChildren<Thorn>().transform;
        Engine.Step(60 * Second);
        Assert.InRange(thorn.localEulerAngles.y, 150f, 240f);
        // Back past its start, it meets the other boundary and turns again.
        Engine.Step(50 * Second);
        Assert.InRange(thorn.localEulerAngles.y, 0f, 60f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DeathOffersARevivePanelForDiamondsThenItsCountdownEndsOnTheFailScreenWithScoreAndBest()
    {
        StartRun("classicalBtn");
        PassFloor(1);
        HitObstacle(4);
        Assert.True(UI("LevelUI/revivePanel").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.Pause, State);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UI("LevelUI/revivePanel/ConfirmButton").activeSelf);
        float y = Ball.transform.position.y;

        Click("LevelUI/revivePanel/ConfirmButton");
        Assert.Equal(0, Diamonds);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);
        Assert.Equal(y + 16.4f, Ball.transform.position.y, 3);
        Assert.True(Global.IsPlayerInvincible);

        // The next hit breaks a floor and ends the invincibility; the second death costs 50 diamonds again and none are left, so only the video is offered.
        Land(Floor(5).GetChild(0));
        Engine.Step();
        HitObstacle(8);
        Assert.False(UI("LevelUI/revivePanel/ConfirmButton").activeSelf);
        Assert.True(UI("LevelUI/revivePanel/videoResButton").activeSelf);
        Engine.Step(9 * Second);
        Assert.True(UI("LevelUI/revivePanel").activeSelf);
        Engine.Step(2 * Second);
        Assert.False(UI("LevelUI/revivePanel").activeSelf);
        Assert.True(UI("FailUI").activeSelf);
        Assert.True(UI("FailUI/classicEnd").activeSelf);
        Assert.Equal("1", Text("FailUI/score"));
        Assert.Equal("历史最高分 1", Text("FailUI/highScoreTxt"));
        Assert.Equal(YTDD_GameController.GameState.End, State);

        Click("FailUI/BtnLayout/replayBtn");
        Assert.False(UI("FailUI").activeSelf);
        Assert.True(UI("LevelUI/LevelItems").activeInHierarchy);
        Assert.Equal(10, Platform.childCount);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);
        Assert.Equal(0, Global.PlayerScore);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void VideoReviveIsFreeAndAfterTheLastReviveDeathGoesStraightToTheFailScreenAndBackToTheMenu()
    {
        StartRun("classicalBtn");
        for (int death = 0; death < 2; death++)
        {
            HitObstacle(4 + 4 * death);
            Click("LevelUI/revivePanel/videoResButton");
            Assert.False(UI("LevelUI/revivePanel").activeSelf);
            Assert.Equal(YTDD_GameController.GameState.Playing, State);
            Land(Floor(5 + 4 * death).GetChild(0));
            Engine.Step();
        }
        Assert.Equal(50, Diamonds);
        HitObstacle(7);
        Assert.False(UI("LevelUI/revivePanel").activeSelf);
        Assert.True(UI("FailUI").activeSelf);

        Click("FailUI/BtnLayout/closeBtn");
        AssertBackOnTheMenu();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheSecondDiamondReviveCostsTheFiftyThatThePanelOffersItFor()
    {
        StartRun("classicalBtn");
        HitObstacle(4);
        Click("LevelUI/revivePanel/videoResButton");
        Land(Floor(5).GetChild(0));
        Engine.Step();
        welvabex.GameRank.setSelfGoods(Mode, 1001, 52);
        HitObstacle(8);
        Click("LevelUI/revivePanel/ConfirmButton");
        Assert.Equal(2, Diamonds);
        Assert.False(UI("LevelUI/revivePanel").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FailScreenOffersSharingAndAShareShowsItsToastAndCountsIt()
    {
        StartRun("classicalBtn");
        HitObstacle(4);
        Click("LevelUI/revivePanel/cancelButton");
        Assert.True(UI("FailUI/BtnLayout/shareBtn").activeSelf);
        string log = Logged(() => Click("FailUI/BtnLayout/shareBtn"));
        Assert.Contains("[Analytics] event share_start", log);
        Assert.Contains("[Toast] 分享成功", log);
        Assert.Contains("[Analytics] event share_suces", log);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FinishShowsTheWinScreenThenTheRatingPromptAndItsSkinThenTheNextLevel()
    {
        StartRun("classicalBtn");
        Land(Floor(10).GetChild(0));
        Engine.Step();
        Assert.True(UI("WinUI").activeSelf);
        Assert.True(UI("WinUI/winImage").activeSelf);
        // The button row belongs to the story result: a classic win is not closed or replayed before the next level starts.
        Assert.False(UI("WinUI/endUI_Story/BtnLayout/closeButton").activeInHierarchy);
        Assert.False(UI("WinUI/endUI_Story/BtnLayout/restartButton").activeInHierarchy);
        Assert.False(UI("LevelUI/LevelItems").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.End, State);

        // Before level 2 the player is asked for a rating; accepting it unlocks the Minions skin.
        Engine.Step(4 * Second);
        Assert.True(UI("WinUI/commentTip").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevel"));
        Engine.Click(UI("WinUI/commentTip/acceptButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("SkinUnlockShow_Minions"));
        Assert.True(UI("LevelUI/LevelItems/skinUnlockBg").activeSelf);
        Engine.Step(2);
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevel"));
        Assert.False(UI("WinUI").activeSelf);
        Assert.Equal("第2关", Text("LevelUI/LevelItems/levelTitleBg/levelTxt"));
        Assert.Equal("ground_270", Floor(2).GetChild(0).name);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);

        // From level 2 on the win is followed by the level_win ad, without the prompt.
        Land(Floor(10).GetChild(0));
        Engine.Step(4 * Second);
        Assert.False(UI("WinUI/commentTip").activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("HighestLevel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WinningLevel5BuildsLevel6()
    {
        // Level 5, the last of the first five, ends on its twelfth floor; level 6 has twelve floors too.
        PlayerPrefs.SetInt("HighestLevel", 5);
        StartRun("classicalBtn");
        Land(Floor(12).GetChild(0));
        Engine.Step(4 * Second);
        Assert.Equal(6, PlayerPrefs.GetInt("HighestLevel"));
        Assert.False(UI("WinUI").activeSelf);
        Assert.Equal("第6关", Text("LevelUI/LevelItems/levelTitleBg/levelTxt"));
        Assert.Equal(12, Platform.childCount);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EndlessModeAppendsSessionsAsTheBallGoesDownAndItsFailScreenSubmitsTheScoreAndShowsTheTopThree()
    {
        UnityEngine.Random.InitState(7);
        StartRun("infinBtn");
        Assert.Equal("一跳到底", Text("LevelUI/LevelItems/levelTitleBg/levelTxt"));
        int session = Platform.childCount;
        Assert.InRange(session, 6, 8);
        Assert.Equal(-35f * (session - 1), Floor(session).position.y, 3);

        // The next session is laid below once all but five floors of the tower are broken.
        for (int floor = 1; floor < session - 5; floor++) PassFloor(floor);
        Assert.Null(Floor(session + 1));
        PassFloor(session - 5);
        Assert.Equal(-35f * session, Floor(session + 1).position.y, 3);
        Assert.True(Global.PlayerIniScore > 0);
        string score = Global.PlayerIniScore.ToString();

        HitObstacle(Platform);
        Click("LevelUI/revivePanel/cancelButton");
        Assert.True(UI("FailUI/infinEnd").activeSelf);
        Assert.Equal(score, Text("FailUI/score"));
        Assert.Equal(score, welvabex.GameRank.getRankInfo(Mode, "week").Single().score);
        Assert.Equal(0, UI("FailUI/infinEnd/iconList").transform.childCount);

        // The next endless fail screen lists the weekly rank: so far the player's own entry.
        Click("FailUI/infinEnd/BtnLayout/replayBtn");
        Engine.Step();
        HitObstacle(Platform);
        Click("LevelUI/revivePanel/cancelButton");
        Assert.Equal(score, UI("FailUI/infinEnd/iconList").GetComponentInChildren<EndIconUI>().score.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EndlessModeKeepsGrowingPastTheLastClassicLevel()
    {
        // With this seed the first walk takes every second level from 2 to 80: 280 floors.
        UnityEngine.Random.InitState(8);
        StartRun("infinBtn");
        for (int floor = 1; floor < 275; floor++) PassFloor(floor);
        Assert.Null(Floor(281));
        // All but five broken: the next session comes from a new walk.
        PassFloor(275);
        Assert.Equal(-35f * 280, Floor(281).position.y, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StoryModeOpensWithItsCutSceneCountsDownCombinesWithTheGirlBallAndEndsWithItsDiamonds()
    {
        StartRun("storyBtn");
        Assert.Equal("一往情深", Text("LevelUI/LevelItems/levelTitleBg/levelTxt"));
        Assert.Equal("ground_End_Story", Floor(10).GetChild(0).name);
        Assert.Equal(YTDD_GameController.GameState.CutScene, State);
        Assert.True(UI("LevelUI/CutScene/opening1").activeSelf);
        Assert.True(Ball.GetComponent<Rigidbody>().isKinematic);

        Engine.Step(8 * Second);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);
        Assert.False(UI("LevelUI/CutScene/opening3").activeSelf);
        Assert.False(Ball.GetComponent<Rigidbody>().isKinematic);
        Engine.Step(10 * Second);
        Assert.InRange(Global.PlayerRemainTime, 49f, 50f);
        Assert.Equal("0 : 49", Text("LevelUI/LevelItems/remainTime"));

        // The girl ball: a short effect, the combine cut scene, then the combined ball, invincible and adored.
        MoveBallTo(Platform.GetComponentInChildren<GirlBall>().transform.position);
        Assert.True(Ball.GetComponent<Rigidbody>().isKinematic);
        Engine.Step(Second);
        Assert.True(UI("LevelUI/CutScene/combineCutScene").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.CutScene, State);
        Engine.Step(3 * Second);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);
        Assert.True(Ball.combinedGirl.activeSelf);
        Assert.True(Global.IsCombined);
        Assert.True(Global.IsPlayerInvincible);
        Assert.Same(Ball.emoji_Adored, GameObject.Find("CameraHolder/PlayerEmoji").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("BgMusicStoryAfterCombine", GameObject.Find("BgMusic").GetComponent<AudioSource>().clip.name);

        Land(Floor(10).GetChild(0));
        Engine.Step();
        Assert.True(GameObject.Find("CameraHolder/levelPass_Story"));
        Assert.False(UI("WinUI").activeSelf);
        Engine.Step(3 * Second);
        Assert.Equal(50 + 30, Diamonds);
        Assert.True(UI("WinUI/endUI_Story").activeSelf);
        Assert.Equal("storyMode_Success", UI<RawImage>("WinUI/endUI_Story/statusImage").texture.name);
        Assert.True(UI("WinUI/endUI_Story/BtnLayout/closeButton").activeInHierarchy);
        Assert.True(UI("WinUI/endUI_Story/BtnLayout/restartButton").activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StoryModeEndsInFailureWhenItsTimeRunsOut()
    {
        StartRun("storyBtn");
        Engine.Step(70 * Second);
        Assert.True(UI("WinUI/endUI_Story").activeSelf);
        Assert.Equal("storyMode_Failure", UI<RawImage>("WinUI/endUI_Story/statusImage").texture.name);
        Assert.Equal(Color.red, UI<Text>("LevelUI/LevelItems/remainTime").color);
        Assert.Equal(50, Diamonds);
        Assert.Equal(YTDD_GameController.GameState.End, State);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HudShowsProgressScoreAndDiamondsAndPauseResumesRestartsOrGoesBackToTheMenu()
    {
        StartRun("classicalBtn");
        PassFloor(1);
        PassFloor(2);
        Slider progress = UI<Slider>("LevelUI/LevelItems/indicator");
        Assert.Equal(9f, progress.maxValue);
        Assert.Equal(2f, progress.value);
        Assert.Equal("3", Text("LevelUI/LevelItems/sumScore"));
        Assert.Equal("50", Text("LevelUI/LevelItems/diamondNum"));

        Click("LevelUI/LevelItems/pauseBtn");
        Assert.True(UI("PauseUI").activeSelf);
        Assert.False(UI("LevelUI/LevelItems/pauseBtn").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.Pause, State);
        Assert.Equal(0f, Time.timeScale);
        Click("PauseUI/Btns/resumeBtn");
        Assert.False(UI("PauseUI").activeSelf);
        Assert.True(UI("LevelUI/LevelItems/pauseBtn").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);
        Assert.Equal(1f, Time.timeScale);

        // The phone's Back key pauses as the button does.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(UI("PauseUI").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.Pause, State);
        Click("PauseUI/Btns/restartBtn");
        Assert.False(UI("PauseUI").activeSelf);
        Assert.Equal(10, Platform.childCount);
        Assert.Equal("0", Text("LevelUI/LevelItems/sumScore"));
        Assert.Equal(0f, progress.value);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);

        Click("LevelUI/LevelItems/pauseBtn");
        Click("PauseUI/Btns/backMainBtn");
        AssertBackOnTheMenu();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LuckyBoxCrossesTheScreenEvery21SecondsAndItsVideoGivesARandomPrize()
    {
        StartRun("classicalBtn");
        Transform box = UI("LevelUI/LevelItems/diamondBoxBtn").transform;
        Assert.True(box.gameObject.activeSelf);
        Engine.Step(20 * Second);
        Assert.Equal(1180f, box.position.x, 1);
        Engine.Step(Second + 2);
        Assert.InRange(box.position.x, -100f, 0f);

        Click("LevelUI/LevelItems/diamondBoxBtn");
        Assert.False(box.gameObject.activeSelf);
        Assert.True(UI("LevelUI/GetPrizeUI").activeSelf);
        int prize = Diamonds - 50;
        Assert.Contains(prize, new[] { 10, 20, 50, 100 });
        Assert.Equal(prize + "钻石", Text("LevelUI/GetPrizeUI/Panel/prizeText"));
        Assert.Equal((50 + prize).ToString(), Text("LevelUI/LevelItems/diamondNum"));
        Assert.Equal(YTDD_GameController.GameState.Pause, State);
        Click("LevelUI/GetPrizeUI/Panel/okBtn");
        Assert.False(UI("LevelUI/GetPrizeUI").activeSelf);
        Assert.Equal(YTDD_GameController.GameState.Playing, State);

        // An opened box stays away for a minute.
        Engine.Step(59 * Second);
        Assert.False(box.gameObject.activeSelf);
        Engine.Step(2 * Second);
        Assert.True(box.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // Slot items, the story's end and emoji, music fades, the user-info message and the tables' text.

    [Fact]
    public void ABrokenGroundGivesBackEveryItemOfASlotToThePool()
    {
        PlayerPrefs.SetInt("HighestLevel", 2);
        StartRun("classicalBtn");
        Transform first = Floor(3).GetComponentInChildren<Diamond>().transform;
        // Two items in one slot: breaking the ground gives both back.
        Transform second = Floor(4).GetComponentInChildren<Diamond>().transform;
        second.SetParent(first.parent);
        PassFloor(3);
        Assert.False(first.gameObject.activeSelf);
        Assert.False(second.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStoryLevelFinishedInItsLastSecondsPaysItsDiamondsOnceAfterAPause()
    {
        StartRun("storyBtn");
        Engine.Step(8 * Second);
        // Finished with 3 s left; a pause and a resume during the 3 s before the result leave the countdown stopped.
        while (Global.PlayerRemainTime > 3f) Engine.Step();
        Land(Floor(10).GetChild(0));
        Input.PressKey(KeyCode.Escape);
        Engine.Step(2);
        Click("PauseUI/Btns/resumeBtn");
        Engine.Step(4 * Second);
        Assert.Equal(50 + 30, Diamonds);
        Assert.Equal("storyMode_Success", UI<RawImage>("WinUI/endUI_Story/statusImage").texture.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCombinedBallShowsItsAdoredEmojiForItsDurationThenRestsForItsInterval()
    {
        StartRun("storyBtn");
        Engine.Step(8 * Second);
        MoveBallTo(Platform.GetComponentInChildren<GirlBall>().transform.position);
        GameObject emoji = GameObject.Find("CameraHolder").transform.Find("PlayerEmoji").gameObject;
        while (!emoji.activeSelf) Engine.Step();
        // Shown for 2 s, then hidden for 4 s.
        Engine.Step(2 * Second + 6);
        Assert.False(emoji.activeSelf);
        Engine.Step(Second + Second / 2);
        Assert.False(emoji.activeSelf);
        Engine.Step(3 * Second);
        Assert.True(emoji.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnEffectPlayedDuringTheMenuMusicFadeLetsTheMusicReachItsVolume()
    {
        // The menu music is still fading in when an effect is played through the fading call.
        Boot();
        AudioSource music = GameObject.Find("BgMusic").GetComponent<AudioSource>();
        Assert.True(music.volume < 1f);
        Global.soundMgr.PlaySfx(YTDD_SoundManager.AudioSourceType.SFX_Effects_1, YTDD_SoundManager.Clips.PropCombine.ToString(), false, false);
        Engine.Step(2 * Second);
        Assert.Equal(1f, music.volume);
        Assert.Equal("BgMusicMenu", music.clip.name);
    }

    [Fact]
    public void TheUserInfoMessageReachesTheDataManager()
    {
        Boot();
        YTDD_MsgDispatcher.SendLogicMsg(null, "EVENTNAME_USERINFO", new welvabex.UserInfo { userId = "u1", userName = "Ann", headImgUrl = "1" });
        Assert.Equal("Ann", welvabex.GameRank.getSelfInfo(Mode).userName);
    }

    [Fact]
    public void ATableWithWindowsLineEndingsReadsItsDotDecimalsOnACommaDecimalPhone()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var reader = EvriDor.Tools.CSVReader.Instance;
            string[] names = null, types = null;
            var rows = reader.LoadFile("ID,Speed\r\nid,speed\r\nstring,float\r\nball,1.5\r\n", ref names, ref types);
            Assert.Equal(new[] { "id", "speed" }, names);
            Assert.Equal(new[] { "string", "float" }, types);
            Assert.Equal(1.5f, reader.GetFloat(rows, "ball", 1));
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }
}
