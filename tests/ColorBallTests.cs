// ColorBall from its loader through the lobby, a run, death and revive, the finish, pause, rank and settings.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using welvabex;
using Xunit;

public class ColorBallTests : ColorBallGameTest
{
    static AudioSource Bgm() { return MusicMgr.Instance.GetComponents<AudioSource>().First(s => s.loop); }

    static Transform Ball() { return ColorBall_PlayerCol.instance.transform; }

    /// <summary>
    /// Returns the first Danger-tagged node, inactive ones included, among all live chunks whose
    /// ColorBall_CubeMoveCol moveType equals kind. A null kind instead matches a Danger node that
    /// has no such component, which is a static block. First throws when the course holds no match.
    /// </summary>
    static Transform Obstacle(MoveType? kind)
    {
        return Chunks().SelectMany(c => c.GetComponentsInChildren<Transform>(true)).First(t => t.CompareTag("Danger")
            && (t.GetComponent<ColorBall_CubeMoveCol>() == null ? kind == null : t.GetComponent<ColorBall_CubeMoveCol>().moveType == kind));
    }

    // Chunks 1 (standing, rotate, touMing) and 2 (transform, fall, changeColor) first: every obstacle kind is on the course.
    static void AllKindsFirst()
    {
        // The item keys hold chunk numbers that the layout reads. The layout test shows this:
        // item1 = 30 puts LV_30(Clone) at index 1.
        PlayerPrefs.SetInt("item0", 1);
        PlayerPrefs.SetInt("item1", 2);
    }

    /// <summary>
    /// With init false, CB_GameLoder.Init is not called, so CurrentLV stays unset. After 17 frames
    /// the toast is logged but the start scene is still active. Three more frames, 20 in all, reach
    /// ColorBall_GameScene.
    /// </summary>
    [Fact]
    public void LoaderShowsTheSignatureToastAndLoadsTheGameSceneAfterPointThreeSeconds()
    {
        Boot(init: false, frames: 17);
        Assert.Contains("[Toast] 签名无效", Log.ToString());
        Assert.Equal("ColorBall_Start", SceneManager.GetActiveScene().name);
        Assert.False(PlayerPrefs.HasKey("CurrentLV"));
        Engine.Step(3);
        Assert.Equal("ColorBall_GameScene", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// A stored CurrentLV of 7 survives a boot, so the loader writes level 1 only when the key is
    /// missing. The second boot after DeleteKey shows that case. The rank user keeps the same name
    /// across both boots, so it is not made anew.
    /// </summary>
    [Fact]
    public void BehindTheSignatureTheLoaderSetsTheRankUserAndTheFirstLevelOnce()
    {
        PlayerPrefs.SetInt("CurrentLV", 7);
        Boot();
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentLV"));
        UserInfo user = GameRank.getSelfInfo("cb");
        Assert.StartsWith("游客", user.userName);
        Assert.Equal("1", user.headImgUrl);
        PlayerPrefs.DeleteKey("CurrentLV");
        Boot();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLV"));
        Assert.Equal(user.userName, GameRank.getSelfInfo("cb").userName);
    }

    /// <summary>
    /// Level 25 lies in the 21–40 band. item0 = 5 lies outside the band and is replaced by a value
    /// from 21 to 40. item1 = 30 lies inside it and is kept. Each chunk sits at the matching child
    /// of Pos, and the fifth chunk is always the Name piece.
    /// </summary>
    [Fact]
    public void LevelLayoutTakesChunksOfTheLevelsBandKeepsThemAndPaintsTheCameraTheme()
    {
        PlayerPrefs.SetInt("CurrentLV", 25);
        PlayerPrefs.SetInt("item0", 5);
        PlayerPrefs.SetInt("item1", 30);
        Boot();
        GameCameraCol cam = GameCameraCol.Instance;
        // (0, 6, -45) is also where AssertInLobby expects the camera after a return to the lobby.
        Assert.Equal(new Vector3(0, 6, -45), cam.transform.position);
        Assert.Same(cam.BG_Materials[cam.index], cam.transform.GetChild(0).GetComponent<MeshRenderer>().material);
        Assert.Same(cam.Plane_Materials[cam.index], cam.planeMeshRenderer.material);
        GameObject[] chunks = Chunks();
        Assert.Equal(5, chunks.Length);
        Assert.InRange(PlayerPrefs.GetInt("item0"), 21, 40);
        Assert.Equal("LV_30(Clone)", chunks[1].name);
        Assert.Equal("Name(Clone)", chunks[4].name);
        for (int i = 0; i < 5; i++) Assert.Equal(CB_GameCol.Instance.Pos.GetChild(i).position, chunks[i].transform.position);
        // Only the first four chunks are checked. Their changeColor obstacles do not carry the
        // theme material yet; the run test shows them take it once the ball comes near.
        foreach (Transform t in chunks.Take(4).SelectMany(c => c.GetComponentsInChildren<Transform>(true)).Where(t => t.CompareTag("Danger")))
        {
            var move = t.GetComponent<ColorBall_CubeMoveCol>();
            bool themed = t.GetComponent<MeshRenderer>().material == cam.Cube_Materials[cam.index];
            Assert.Equal(move == null || move.moveType != MoveType.changeColor, themed);
        }
        string[] names = chunks.Select(c => c.name).ToArray();
        // The chunk choices live in the item keys, so destroying and reloading the level gives the
        // same chunk names. Chunks() drops entries that compare false as destroyed Unity objects,
        // and the step lets the destroyed chunks go.
        CB_GameCol.Instance.DestroyLV();
        CB_GameCol.Instance.LoadLV();
        Engine.Step();
        Assert.Equal(names, Chunks().Select(c => c.name));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Each pair is a level and the lowest chunk of its band. Level 19 still takes chunks 1–20, and
    /// level 20 already takes 21–40. From level 80 upward the band stays 81–100, so level 150 also
    /// gets 81–100.
    /// </summary>
    [Fact]
    public void EachLevelTakesChunksFromItsOwnBandOfTwenty()
    {
        Boot();
        foreach (var (level, min) in new[] { (1, 1), (19, 1), (20, 21), (39, 21), (40, 41), (59, 41), (60, 61), (79, 61), (80, 81), (150, 81) })
        {
            PlayerPrefs.SetInt("CurrentLV", level);
            CB_GameCol.Instance.DestroyLV();
            CB_GameCol.Instance.LoadLV();
            // All four item keys are checked, one per random chunk. The end piece makes the fifth
            // chunk.
            for (int i = 0; i < 4; i++) Assert.InRange(PlayerPrefs.GetInt("item" + i), min, min + 19);
        }
        // After many reloads without a step, one step leaves only the last set of five chunks
        // alive.
        Engine.Step();
        Assert.Equal(5, Chunks().Length);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LobbyShowsTheLevelPlaysItsMusicAndItsStoredPromotionAndOpensRankHelpAndSettings()
    {
        StorePromotion("1", "Farm");
        Boot();
        Assert.Equal("第1关", TextOf("Canvas/MainPanel/TxtCurrentLV"));
        // A volume of 0.5 here matches the music slider's default in the settings test.
        Assert.Equal("BGM_lobby", Bgm().clip.name);
        Assert.True(Bgm().isPlaying);
        Assert.Equal(0.5f, Bgm().volume);
        // Slot 1 holds a promotion and slot 2 none.
        Assert.True(Find("Canvas/MainPanel/PromoBtn1").activeSelf);
        Assert.False(Find("Canvas/MainPanel/PromoBtn2").activeSelf);
        Assert.Contains("[welvabex] open promoted app Farm", Logged(() => Click("Canvas/MainPanel/PromoBtn1")));
        Assert.Equal(new Vector3(0, 0.5f, 0), Find("Canvas/MainPanel/Img").transform.position);
        // Each lobby button opens its panel, and the panel's CloseBtn hides it again. The panel
        // name is passed as the assertion message so a failure names the panel.
        foreach (var (button, panel) in new[] { ("RankBtn", "RankPanel"), ("HelpBtn", "HelpPanel"), ("SetBtn", "SetPanel") })
        {
            Click("Canvas/MainPanel/" + button);
            Assert.True(Find("Canvas/" + panel).activeSelf, panel);
            Click("Canvas/" + panel + "/CloseBtn");
            Assert.False(Find("Canvas/" + panel).activeSelf, panel);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ARunScrollsTheCameraSteersTheBallInItsLaneAndWakesTheObstacles()
    {
        // AllKindsFirst is needed here because Obstacle's First throws if any move type is missing
        // from the course.
        AllKindsFirst();
        Boot();
        Transform moving = Obstacle(MoveType.transform), turning = Obstacle(MoveType.rotate);
        Vector3 start = moving.position;
        // For 120 frames before the start button, the moving obstacle stays where it is.
        Engine.Step(120);
        Assert.Equal(start, moving.position);
        Click("Canvas/MainPanel/StartBtn");
        Assert.True(CB_GameCol.Instance.isPlaying);
        Assert.False(Find("Canvas/MainPanel").activeSelf);
        Assert.True(Find("Canvas/GamePanel").activeSelf);
        Assert.Equal("第1关", TextOf("Canvas/GamePanel/TxtCurrentGuan"));
        Assert.Equal("BGM_game", Bgm().clip.name);
        float camZ = Camera.main.transform.position.z;
        Engine.Step(90);
        // The camera moves forward 0.05 per frame during a run. For example, 90 frames move it 90
        // × 0.05 = 4.5, compared to three decimal places.
        Assert.Equal(camZ + 90 * 0.05f, Camera.main.transform.position.z, 3);
        Assert.NotEqual(start, moving.position);
        Assert.NotEqual(0f, turning.eulerAngles.y);

        Rigidbody body = Ball().GetComponent<Rigidbody>();
        // Sleep clears the ball's velocity, so the check below sees only the swipe's effect.
        body.Sleep();
        // A touch that begins at x 500 and moves to x 600 in the next frame is a rightward swipe.
        // It must give positive x and z velocity and no vertical velocity.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 800) });
        Engine.Step();
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(600, 800) });
        Engine.Step();
        Assert.True(body.velocity.x > 0 && body.velocity.z > 0 && body.velocity.y == 0);
        Input.SetTouches();
        // The ball is put out of bounds at (7, 3, -100). One step clamps it to x 4.5 and y 0.5,
        // and to z three units behind the camera.
        Ball().position = new Vector3(7, 3, -100);
        Engine.Step();
        Assert.Equal(new Vector3(4.5f, 0.5f, Camera.main.transform.position.z - 3), Ball().position);

        Transform falling = Obstacle(MoveType.fall), fading = Obstacle(MoveType.touMing), recolouring = Obstacle(MoveType.changeColor);
        // Before the ball comes near, the falling obstacle has gravity off and the fading one is
        // fully opaque.
        Assert.False(falling.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(1f, fading.GetComponent<MeshRenderer>().material.color.a);
        // Moving the ball to z 30 wakes the obstacles: gravity turns on, alpha drops to 0.5, and
        // the recolouring block takes the theme cube material.
        Ball().position = new Vector3(0, 0.5f, 30);
        Engine.Step();
        Assert.True(falling.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(0.5f, fading.GetComponent<MeshRenderer>().material.color.a);
        Assert.Same(GameCameraCol.Instance.Cube_Materials[GameCameraCol.Instance.index], recolouring.GetComponent<MeshRenderer>().material);
        // 59% matches the ball's share of the way from its start at z -38.5 to the end point at
        // 78.5. That is (30 + 38.5) / (78.5 + 38.5) = 68.5 / 117 ≈ 0.585.
        Assert.Equal("59%", TextOf("Canvas/GamePanel/TxtJinDu"));
        Assert.Empty(Engine.Errors);
    }

    static void StartRun()
    {
        Click("Canvas/MainPanel/StartBtn");
        // Thirty frames after the click, the run is under way before the test goes on.
        Engine.Step(30);
    }

    // Back in the lobby: no run, the camera at its start.
    static void AssertInLobby()
    {
        Assert.False(CB_GameCol.Instance.isPlaying);
        Assert.True(Find("Canvas/MainPanel").activeSelf);
        Assert.False(Find("Canvas/GamePanel").activeSelf);
        Assert.Equal(new Vector3(0, 6, -45), Camera.main.transform.position);
    }

    static void HitObstacle()
    {
        // The death is triggered without physics. OnCollisionEnter is sent straight to the ball
        // with the first Danger collider of the first chunk.
        Collider danger = Chunks()[0].GetComponentsInChildren<Collider>().First(c => c.CompareTag("Danger"));
        Ball().gameObject.SendMessage("OnCollisionEnter", new Collision { collider = danger });
    }

    [Fact]
    public void DeathShakesTheCameraThenAVideoRevivesTheBall()
    {
        AllKindsFirst();
        Boot();
        StartRun();
        Transform block = Obstacle(null);
        // The ball is placed one unit beside and behind the static block so that the block is near
        // when the revive pushes things away.
        Ball().position = block.position + new Vector3(1, 0, -1);
        Engine.Step();
        HitObstacle();
        Vector3 cam = Camera.main.transform.position;
        Assert.False(CB_GameCol.Instance.isPlaying);
        Assert.False(Ball().gameObject.activeSelf);
        // On death, the ball is hidden and replaced by SuiQiu with a live particle effect from
        // siTX.
        Assert.True(ColorBall_PlayerCol.instance.SuiQiu.activeSelf);
        Assert.True(ColorBall_PlayerCol.instance.siTX.GetComponent<ParticleSystem>().IsAlive());
        // After 30 frames the camera is shaken away from where it was at death. By 92 frames it is
        // back at that spot and the revive panel shows.
        Engine.Step(30);
        Assert.NotEqual(cam, Camera.main.transform.position);
        Assert.False(Find("Canvas/RevivePanel").activeSelf);
        Engine.Step(62);
        Assert.Equal(cam, Camera.main.transform.position);
        Assert.True(Find("Canvas/RevivePanel").activeSelf);
        // With timeScale at 0, the revive countdown must run in unscaled time; after 61 more
        // frames it shows 9.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("1", TextOf("Canvas/RevivePanel/TxtCurrentLv"));
        Engine.Step(61);
        Assert.Equal("9", TextOf("Canvas/RevivePanel/JiShiTxt"));
        // A static wall beside the ball takes no push.
        new GameObject("Wall").AddComponent<BoxCollider>().transform.position = Ball().position + new Vector3(-1, 0, 0);
        // The revive pushes the block, a Rigidbody, away from the ball. The wall has only a
        // collider and takes no push.
        Click("Canvas/RevivePanel/ReviveBtn");
        Assert.False(Find("Canvas/RevivePanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(CB_GameCol.Instance.isPlaying);
        Assert.True(block.GetComponent<Rigidbody>().velocity.magnitude > 0);
        Engine.Step(15);
        Assert.True(Ball().gameObject.activeSelf);
        Assert.False(ColorBall_PlayerCol.instance.SuiQiu.activeSelf);
        Assert.True(Bgm().isPlaying);
        // After 600 more frames the revive panel has not come back, so the revived run goes on.
        Engine.Step(600);
        Assert.False(Find("Canvas/RevivePanel").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithoutARevivePlayerAndCameraGoBackToTheStartInTheLobby()
    {
        Boot();
        StartRun();
        string[] chunks = Chunks().Select(c => c.name).ToArray();
        HitObstacle();
        Engine.Step(100);
        // Refusing the revive resets the ball to (0, 0.5, -38.5) and clears its trail's stored
        // points. It keeps the same chunks.
        Click("Canvas/RevivePanel/NoReviveBtn");
        AssertInLobby();
        Assert.Equal(new Vector3(0, 0.5f, -38.5f), Ball().position);
        Assert.True(Ball().gameObject.activeSelf);
        // The ball's second child is hidden on return to the lobby and shown again after 92
        // frames.
        Assert.False(Ball().GetChild(1).gameObject.activeSelf);
        Assert.Empty(Kept<List<Vector3>>(Ball().GetComponentInChildren<TrailRenderer>(true), "points"));
        Assert.Equal(chunks, Chunks().Select(c => c.name));
        Engine.Step(92);
        Assert.True(Ball().GetChild(1).gameObject.activeSelf);
        // The countdown runs out in real time with the same result.
        StartRun();
        HitObstacle();
        // With no button pressed, the 100 frames up to the panel plus 620 frames of countdown end
        // the same way. The player returns to the lobby and timeScale is back at 1.
        Engine.Step(100 + 620);
        AssertInLobby();
        Assert.False(Find("Canvas/RevivePanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    // A death after which GameOver finds no revive video ready: the fail panel instead of the revive panel.
    static void DieWithoutVideo()
    {
        // LyAds.isAdReady reports every placement ready, so the test forces the no-video branch.
        // It swaps the revive panel for the fail panel by hand.
        HitObstacle();
        Engine.Step(100);
        Find("Canvas/RevivePanel").SetActive(false);
        ColorBall_PlayerCol.instance.CB_FailPanel.SetActive(true);
    }

    [Fact]
    public void TheFailPanelRestartsOnTheSameChunksOrGoesBackToTheLobby()
    {
        Boot();
        StartRun();
        string[] chunks = Chunks().Select(c => c.name).ToArray();
        DieWithoutVideo();
        // A restart keeps the level's chunks and puts the ball back at its start. After 100 frames
        // the camera has passed its lobby z of -45.
        Click("Canvas/FailPanel/ReStartBtn");
        Assert.True(CB_GameCol.Instance.isPlaying);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find("Canvas/GamePanel").activeSelf);
        Assert.False(Find("Canvas/FailPanel").activeSelf);
        Assert.True(Ball().gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 0.5f, -38.5f), Ball().position);
        Assert.Equal(chunks, Chunks().Select(c => c.name));
        Engine.Step(100);
        Assert.True(Camera.main.transform.position.z > -45);
        DieWithoutVideo();
        Click("Canvas/FailPanel/MainBtn");
        AssertInLobby();
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheEndPointPassesTheLevelSubmitsItAndLaysOutNewChunks()
    {
        Boot();
        StartRun();
        // z 78.5 is the end point. One step there ends the run, shows the pass panel and stops the
        // music.
        Ball().position = new Vector3(0, 0.5f, 78.5f);
        Engine.Step();
        Assert.False(CB_GameCol.Instance.isPlaying);
        Assert.True(Find("Canvas/PassLVPanel").activeSelf);
        Assert.False(Bgm().isPlaying);
        // NextBtn raises CurrentLV to 2 and submits 2 as the "all" score on the cb board. It then
        // starts the new level at once, with five new chunks.
        Click("Canvas/PassLVPanel/NextBtn");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLV"));
        Assert.Equal("2", GameRank.getSelfRankScore("cb", "all"));
        Assert.True(CB_GameCol.Instance.isPlaying);
        Assert.True(Find("Canvas/GamePanel").activeSelf);
        Assert.Equal("第2关", TextOf("Canvas/GamePanel/TxtCurrentGuan"));
        Assert.Equal(new Vector3(0, 0.5f, -38.5f), Ball().position);
        Assert.Equal(5, Chunks().Length);
        Ball().position = new Vector3(0, 0.5f, 78.5f);
        Engine.Step();
        // MainBtn also passes the level: the lobby shows level 3, and 3 is submitted.
        Click("Canvas/PassLVPanel/MainBtn");
        AssertInLobby();
        Assert.Equal("第3关", TextOf("Canvas/MainPanel/TxtCurrentLV"));
        Assert.Equal("3", GameRank.getSelfRankScore("cb", "all"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseFreezesTheRunAndTheCountdownResumesItInRealTime()
    {
        Boot();
        StartRun();
        // Pausing sets timeScale to 0 and stops the music. For 60 frames the camera does not move.
        Click("Canvas/GamePanel/PauseBtn");
        Assert.True(Find("Canvas/PausePanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Bgm().isPlaying);
        Vector3 cam = Camera.main.transform.position;
        Engine.Step(60);
        Assert.Equal(cam, Camera.main.transform.position);
        Click("Canvas/PausePanel/ContinueBtn");
        Assert.False(Find("Canvas/PausePanel").activeSelf);
        // Continue starts a countdown on JiShiPanel in real time: 3, then 2 after 62 frames. The
        // camera stays still until the panel hides, which happens within another 122 frames.
        Assert.Equal("3", TextOf("Canvas/JiShiPanel/Txt"));
        Engine.Step(62);
        Assert.Equal("2", TextOf("Canvas/JiShiPanel/Txt"));
        Assert.Equal(cam, Camera.main.transform.position);
        Engine.Step(122);
        Assert.False(Find("Canvas/JiShiPanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Bgm().isPlaying);
        Engine.Step(10);
        Assert.True(Camera.main.transform.position.z > cam.z);
        // Back to the lobby from the pause menu.
        Click("Canvas/GamePanel/PauseBtn");
        // Leaving from the pause menu must restore timeScale to 1 as well as return to the lobby.
        Click("Canvas/PausePanel/BackMainBtn");
        Assert.Equal(1f, Time.timeScale);
        AssertInLobby();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RankShowsTheLeaderboardWithMedals()
    {
        Boot();
        // One submitted score of 5 makes the player first on the board. The score shows as 5关 in
        // the panel and 5 in the row.
        GameRank.submitRankScore("cb", "5", code => { });
        Click("Canvas/MainPanel/RankBtn");
        Assert.Equal(GameRank.getSelfInfo("cb").userName, TextOf("Canvas/RankPanel/TxtMyName"));
        Assert.Equal("1", TextOf("Canvas/RankPanel/TxtMyRank"));
        Assert.Equal("5关", TextOf("Canvas/RankPanel/TxtMyScore"));
        // The head sprite's name is the headImgUrl, which the loader sets to 1 for a new user.
        Assert.Equal("1", Find("Canvas/RankPanel/ImgHead").GetComponent<Image>().overrideSprite.name);
        Transform row = Find("Canvas/RankPanel/Grids").transform.GetChild(0);
        // In the first row, the medal child (index 0) is active with rank_no1 and child 1 is
        // hidden. Children 3 and 4 hold the name and the score.
        Assert.True(row.GetChild(0).gameObject.activeSelf);
        Assert.False(row.GetChild(1).gameObject.activeSelf);
        Assert.Equal("rank_no1", row.GetChild(0).GetComponent<Image>().overrideSprite.name);
        Assert.Equal(GameRank.getSelfInfo("cb").userName, row.GetChild(3).GetComponent<Text>().text);
        Assert.Equal("5", row.GetChild(4).GetComponent<Text>().text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SettingsRefuseAnEmptyOrBadNameAndSaveSexHeadAndVolumes()
    {
        Boot();
        Click("Canvas/MainPanel/SetBtn");
        InputField name = Find("Canvas/SetPanel/InputName").GetComponent<InputField>();
        Assert.Equal(GameRank.getSelfInfo("cb").userName, name.text);
        // ImgSex sits on ManBtn for a user whose sex has not been set in this test.
        Assert.Equal(Find("Canvas/SetPanel/ManBtn").transform.position, Find("Canvas/SetPanel/ImgSex").transform.position);
        Assert.Equal(0.5f, Find("Canvas/SetPanel/SldYinYue").GetComponent<Slider>().value);
        // An empty name and a name containing a word from LyGames.BadWords both refuse the close,
        // each with its own toast, and the panel stays open.
        foreach (var (text, toast) in new[] { ("", "昵称不能为空"), ("shithead", "昵称包含非法字符") })
        {
            name.text = text;
            Click("Canvas/SetPanel/CloseBtn");
            Assert.Contains("[Toast] " + toast, Log.ToString());
            Assert.True(Find("Canvas/SetPanel").activeSelf);
        }
        name.text = "Bob";
        // WomanBtn changes the head sprite at once. On close, the user gets sex 2 and headImgUrl
        // 2.
        Click("Canvas/SetPanel/WomanBtn");
        Assert.Equal("2", Find("Canvas/SetPanel/ImgHead").GetComponent<Image>().overrideSprite.name);
        // The sliders set the volume live. The music slider drives the looping source and the
        // effect slider the non-looping one; both values are saved to PlayerPrefs on close.
        Find("Canvas/SetPanel/SldYinYue").GetComponent<Slider>().value = 0.2f;
        Find("Canvas/SetPanel/SldYinXiao").GetComponent<Slider>().value = 0.3f;
        Assert.Equal(0.2f, Bgm().volume);
        Assert.Equal(0.3f, MusicMgr.Instance.GetComponents<AudioSource>().First(s => !s.loop).volume);
        Click("Canvas/SetPanel/CloseBtn");
        Assert.False(Find("Canvas/SetPanel").activeSelf);
        Assert.Contains("[Toast] 设置成功", Log.ToString());
        UserInfo user = GameRank.getSelfInfo("cb");
        Assert.Equal(("Bob", 2, "2"), (user.userName, user.sex, user.headImgUrl));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("YinYueValue"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("YinXiaoValue"));
        Assert.Empty(Engine.Errors);
    }
}
