// The sheep game's brawl round: its start, the contacts between sheep, the HUD, pause, and the end screens.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using Xunit;

public class SheepRoundTests : SheepGameTest
{
    static RuntimeData Round { get { return YJCS_Singleton<RuntimeData>.Instance; } }

    // From the main menu through the start screen into a round, then a frame for the round's state to enter. The
    // engine's random draws (the wandering) are seeded; the AI names are drawn apart from them.
    void StartRound()
    {
        Random.InitState(4);
        Boot();
        Click("YJCS_MainPanel", "btnPlayGame");
        Click("YJCS_GameStartPanel", "btnPlay");
        Engine.Step();
    }

    static string Text(string form, string node)
    {
        return UnityHelper.FindTheChildNode(Form(form).gameObject, node).GetComponent<Text>().text;
    }

    static bool Shown(string form)
    {
        return Form(form) != null && Form(form).gameObject.activeInHierarchy;
    }

    // Moves a sheep onto another: their triggers meet in the next frame, and what the contact starts ends in the one after.
    static void Touch(Component sheep, Component target)
    {
        sheep.transform.position = target.transform.position;
        Engine.Step(2);
    }

    static People1000Entity[] FreeSheep { get { return People1000Context.Instance.GetEntities(); } }

    [Fact]
    public void ARoundShowsTheHudSpawnsFreeSheepAndMovesThePlayerAndNineNamedAiHeads()
    {
        StartRound();
        Assert.True(Shown("PlayingPanel"));
        Assert.Equal("03:00", Text("PlayingPanel", "imgTimeBg/txtTime"));
        Assert.Equal(4 * 40, FreeSheep.Length);
        HeadSheepActorEntity player = Round.PlayerHeadSheepActorEntity;
        Assert.Same(player, Object.FindObjectsOfType<SkinPeople2001Entity>().Single());
        Assert.True(player.InternalEntityMachine.IsCurrentState<AutoMoveAndTurnByJoyState>());
        Assert.Equal(GameKernel.GetDataCenter().PlayerData.userName, player.SheepName);
        var names = GameKernel.GetDataCenter().GetResBinData();
        Assert.Equal(9, Round.OtherHeadSheepActorEntities.Count);
        Vector3[] starts = Round.OtherHeadSheepActorEntities.Select(h => h.transform.position).ToArray();
        var spawns = GameObject.FindGameObjectWithTag("AiPoint").GetComponent<PointPath>().PointList;
        for (int i = 0; i < 9; i++) Assert.True(Vector3.Distance(spawns[i].position, starts[i]) < 0.5f);
        foreach (HeadSheepActorEntity ai in Round.OtherHeadSheepActorEntities)
        {
            Assert.True(ai.InternalEntityMachine.IsCurrentState<AiMoveState>());
            Assert.Contains(ai.SheepName, Enumerable.Range(1000, 999).Select(id => names.GetPlayerAutoNameById(id).Name));
        }

        // The joystick turns the player's head toward the stick while it runs on.
        ETCJoystick stick = ETCInput.GetControlJoystick("PlayerJoyStick");
        for (int i = 0; i < 60; i++)
        {
            stick.onMove.Invoke(new Vector2(1, 0));
            Engine.Step();
        }
        Assert.True(player.transform.position.x > 1f, player.transform.position.ToString());
        Assert.True(player.transform.forward.x > 0.9f);
        for (int i = 0; i < 9; i++) Assert.NotEqual(starts[i], Round.OtherHeadSheepActorEntities[i].transform.position);
        Assert.Equal("02:59", Text("PlayingPanel", "imgTimeBg/txtTime"));

        // The standings are sorted again each second.
        HeadSheepActorEntity leader = Round.OtherHeadSheepActorEntities[4];
        for (int i = 0; i < 3; i++) Touch(FreeSheep[0], leader);
        Engine.Step(60);
        Assert.Equal(leader.SheepName, Round.SortedRankInfoList[0].PlayerName);
        Assert.Equal(leader.SheepName, Text("PlayingPanel", "imgAllPlayerInfo/row0/txtName"));
        Assert.Equal("x3", Text("PlayingPanel", "imgAllPlayerInfo/row0/txtFlockNum"));
        Assert.Equal(player.SheepName, Text("PlayingPanel", "imgMyInfo/txtMyName"));

        // Each player's icon and name tag follow it; the camera follows the player, whose icon stays above the centre.
        GameObject hud = Form("PlayingPanel").gameObject;
        int me = Round.SortedRankInfoList.IndexOf(Round.PlayerInGameRankInfo);
        var icon = (RectTransform)UnityHelper.FindTheChildNode(hud, "PlayerIcons").GetChild(me);
        Assert.Equal(540f, icon.anchoredPosition.x, 0.01f);
        Assert.Equal(1460f, icon.anchoredPosition.y, 0.01f);
        Transform leaderIcon = UnityHelper.FindTheChildNode(hud, "PlayerIcons").GetChild(0);
        Assert.Equal("3", leaderIcon.GetChild(2).GetComponent<Text>().text);
        Transform tag = UnityHelper.FindTheChildNode(hud, "txtPlayerNames").GetChild(0);
        Assert.Equal("<color=#" + leader.ObjectData.IndicatorColor + ">" + leader.SheepName + "</color>", tag.GetComponent<Text>().text);

        // A player behind the camera has its icon mirrored about the screen's centre.
        Transform camera = Camera.main.transform;
        leader.transform.position = camera.position - 10 * camera.forward + camera.right * 2;
        Vector3 seen = Camera.main.WorldToScreenPoint(leader.transform.position + new Vector3(0, 5, 0));
        Transform behind = UnityHelper.FindTheChildNode(hud, "PlayerIcons").GetChild(Round.SortedRankInfoList.FindIndex(r => r.PlayerEntity == leader));
        Engine.Step();
        Assert.Equal(1080 - seen.x, ((RectTransform)behind).anchoredPosition.x, 0.01f);
        Assert.Equal(1920 - seen.y, ((RectTransform)behind).anchoredPosition.y, 0.01f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AFreeSheepThatTouchesAFlockJoinsItAndIsReleasedToItsPoolForTheNextSpawn()
    {
        StartRound();
        float started = Time.time;
        HeadSheepActorEntity player = Round.PlayerHeadSheepActorEntity;
        People1000Entity free = FreeSheep[0];
        Touch(free, player);
        Assert.Equal(1, player.FlockNum);
        People1001Entity member = People1001Context.Instance.GetEntities().Single();
        Assert.Same(player, member.HeadSheepActorEntity);
        Assert.True(member.InternalEntityMachine.IsCurrentState<FollowHeadSheepNavMeshState>());
        Assert.False(free.gameObject.activeSelf);
        Assert.DoesNotContain(free, FreeSheep);

        // A second free sheep touching a member of the flock joins the flock too.
        Touch(FreeSheep[0], member);
        Assert.Equal(2, player.FlockNum);
        Assert.Equal(2, People1001Context.Instance.Count);

        // The generators' next spawn, five seconds after the round's start, takes the released sheep out of the
        // pool again, at a generator, wandering.
        for (int i = 0; i < 400 && !FreeSheep.Contains(free); i++) Engine.Step();
        Assert.Contains(free, FreeSheep);
        Assert.InRange(Time.time - started, 4.8f, 5f);
        Engine.Step();
        Assert.True(free.gameObject.activeSelf);
        Assert.False(free.IsRecycling);
        Assert.True(free.InternalEntityMachine.IsCurrentState<FindTargetPointAndMoveState>());
        // Meanwhile the flock has kept up with its running head.
        Assert.True(Vector3.Distance(member.transform.position, player.transform.position) < 5f);
        var generators = Object.FindObjectsOfType<GeneratorFreeSheep>().Select(g => g.transform.position);
        Assert.Contains(generators, g => Vector3.Distance(g, free.transform.position) < 0.1f);

        // A sheep whose contact rule meets a collider of no sheep, such as a wall, stays as it is.
        free.gameObject.AddComponent<AssimilationAct>().Initialize(free);
        var wall = new GameObject("Wall").AddComponent<BoxCollider>();
        Touch(free, wall);
        Assert.False(free.IsRecycling);
        Assert.Empty(Engine.Errors);
    }

    // An AI head whose name no other head has (the names are drawn at random, and the standings know players by name).
    static HeadSheepActorEntity UniqueAi()
    {
        return Round.OtherHeadSheepActorEntities.First(h => Round.OtherHeadSheepActorEntities.Count(o => o.SheepName == h.SheepName) == 1);
    }

    static FlockSheepActorEntity[] Flock(HeadSheepActorEntity head)
    {
        return Object.FindObjectsOfType<FlockSheepActorEntity>().Where(s => s.HeadSheepActorEntity == head && !s.IsRecycling).ToArray();
    }

    static GameObject[] ActiveEffects()
    {
        return GameObject.Find("EffectPool").transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();
    }

    [Fact]
    public void AFlockSheepGoesOverToALargerFlockAndAHeadLeftAloneIsKilledByItWithTheKillBooked()
    {
        StartRound();
        HeadSheepActorEntity player = Round.PlayerHeadSheepActorEntity;
        HeadSheepActorEntity rival = UniqueAi();
        Touch(FreeSheep[0], player);
        Touch(FreeSheep[0], player);
        Touch(FreeSheep[0], rival);
        Assert.Equal(1, rival.FlockNum);
        // Sheep and heads look at contacts again two seconds after they last met something.
        Engine.Step(150);

        // Of the two sheep that meet, the smaller flock's goes over and the larger flock's stays.
        FlockSheepActorEntity deserter = Flock(rival).Single();
        Touch(deserter, Flock(player)[0]);
        Assert.Equal(0, rival.FlockNum);
        Assert.Equal(3, player.FlockNum);
        Assert.Equal(3, Flock(player).Length);
        Assert.Empty(Flock(rival));
        Assert.False(deserter.gameObject.activeSelf);

        // The head left without a flock dies on touching the larger flock: its killer gains a sheep and the kill.
        GameObject[] effects = ActiveEffects();
        Vector3 met = Flock(player)[0].transform.position;
        Touch(rival, Flock(player)[0]);
        Assert.True(rival.IsDie);
        Assert.True(rival.InternalEntityMachine.IsCurrentState<NoneState>());
        Assert.Equal(new Vector3(1000, 1000, 1000), rival.transform.position);
        Assert.Equal(4, player.FlockNum);
        Assert.Equal(1, Round.LocalPlayerKillCount);
        InGameRankInfo victim = Round.SortedRankInfoList.Single(r => r.PlayerName == rival.SheepName);
        Assert.Equal(1, victim.DeathOrder);
        Assert.Same(Round.PlayerInGameRankInfo, victim.KillerRankInfo);
        Assert.Equal("1", Text("PlayingPanel", "imgKillBg/txtKillNum"));
        Assert.True(((PlayingPanel)Form("PlayingPanel")).killInfo.activeSelf);
        Assert.Equal(player.SheepName, Text("PlayingPanel", "killInfo/txtKillerName"));
        Assert.Equal(rival.SheepName, Text("PlayingPanel", "killInfo/txtVictimName"));

        // The fusion effect of the kill is released a second later, and the banner hides after three.
        GameObject effect = ActiveEffects().Except(effects).Single();
        Assert.True(Vector3.Distance(met, effect.transform.position) < 1f, effect.transform.position.ToString());
        Engine.Step(61);
        Assert.False(effect.activeSelf);
        Engine.Step(120);
        Assert.False(((PlayingPanel)Form("PlayingPanel")).killInfo.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void APlayersFlockSheepThatTouchesTheHeadOfALargerRivalFlockGoesOverToIt()
    {
        StartRound();
        HeadSheepActorEntity player = Round.PlayerHeadSheepActorEntity;
        HeadSheepActorEntity rival = UniqueAi();
        for (int i = 0; i < 5; i++) Touch(FreeSheep[0], player);
        for (int i = 0; i < 6; i++) Touch(FreeSheep[0], rival);
        Engine.Step(150);

        // A sheep of the flock of five meets the head of the flock of six.
        FlockSheepActorEntity sheep = Flock(player)[0];
        Touch(sheep, rival);
        Assert.Equal(4, player.FlockNum);
        Assert.Equal(7, rival.FlockNum);
        Assert.Equal(7, Flock(rival).Length);
        Assert.False(sheep.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    class MouseSheep : AiSheepActorEntity { }

    [Fact]
    public void APlanarSheepThatTheMouseSteersSeeksAlongTheGroundOnly()
    {
        var sheep = new GameObject("Sheep").AddComponent<MouseSheep>();
        sheep.transform.position = new Vector3(0, 0, 10);
        var control = sheep.gameObject.AddComponent<SteeringSheepMoveControl>();
        control.Initialize(sheep);
        // A click above and right of the screen's centre, so the point under it lies higher than the sheep.
        Input.mousePosition = new Vector3(700, 1200, 0);
        Input.SetMouseButton(0, true);
        control.OnUpdate();
        Vector3 force = control.Force();
        Assert.Equal(0f, force.y);
        Assert.Equal(sheep.MaxSpeed, force.magnitude, 0.01f);
    }

    [Fact]
    public void PauseStopsTimeAndTheCountdownContinueResumesAndReplayStartsANewRoundThroughTheLoadingPanel()
    {
        StartRound();
        HeadSheepActorEntity player = Round.PlayerHeadSheepActorEntity;
        Touch(FreeSheep[0], player);
        Engine.Step(60);
        Assert.Equal("02:59", Text("PlayingPanel", "imgTimeBg/txtTime"));
        Click("PlayingPanel", "btnPause");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = player.transform.position;
        Engine.Step(180);
        Assert.Equal("02:59", Text("PlayingPanel", "imgTimeBg/txtTime"));
        Assert.Equal(at, player.transform.position);

        Click("PausePanel", "imgBg/btnContinue");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Engine.Step(60);
        Assert.Equal("02:58", Text("PlayingPanel", "imgTimeBg/txtTime"));
        Assert.NotEqual(at, player.transform.position);

        Click("PlayingPanel", "btnPause");
        Click("PausePanel", "imgBg/btnReplay");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("LoadingPanel"));
        Assert.False(Shown("PlayingPanel"));
        Assert.Equal(0, player.FlockNum);
        Assert.Equal(0, People1001Context.Instance.Count);
        Assert.Equal(0, People1000Context.Instance.Count);
        Engine.Step(200);
        Assert.False(Shown("LoadingPanel"));
        Assert.False(Shown("YJCS_MainPanel"));
        Assert.True(Shown("PlayingPanel"));
        Assert.Equal("03:00", Text("PlayingPanel", "imgTimeBg/txtTime"));
        Assert.Equal(4 * 40, FreeSheep.Length);
        Assert.True(player.InternalEntityMachine.IsCurrentState<AutoMoveAndTurnByJoyState>());
        Assert.Equal(9, Round.OtherHeadSheepActorEntities.Count(h => h.InternalEntityMachine.IsCurrentState<AiMoveState>()));

        // Back to the main menu from the pause screen ends the round, paused as it is.
        Click("PlayingPanel", "btnPause");
        Click("PausePanel", "imgBg/btnBackMainPage");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("YJCS_MainPanel"));
        Assert.False(Shown("PlayingPanel"));
        Assert.False(Shown("PausePanel"));
        Assert.Empty(Object.FindObjectsOfType<People1000Entity>());
        Assert.True(player.InternalEntityMachine.IsCurrentState<NoneState>());
        Assert.Empty(Engine.Errors);
    }

    // A rival with a flock of one runs into the player's head, which has no flock: the round ends.
    static HeadSheepActorEntity KillThePlayer()
    {
        HeadSheepActorEntity rival = UniqueAi();
        Touch(FreeSheep[0], rival);
        Engine.Step(150);
        Touch(rival, Round.PlayerHeadSheepActorEntity);
        Engine.Step();
        return rival;
    }

    [Fact]
    public void TheCountdownsEndShowsTheStandingsAndSubmitsScorePlusBonusAndThePlayersDeathShowsTheKiller()
    {
        GameRank.submitRankScore("yjcc", "100", code => { });
        StartRound();
        HeadSheepActorEntity player = Round.PlayerHeadSheepActorEntity;
        for (int i = 0; i < 20; i++) Touch(FreeSheep[0], player);
        // Half a second a frame, to run the three minutes.
        Time.timeScale = 30;
        for (int i = 0; i < 400 && !Shown("GameOverPanel"); i++) Engine.Step();
        Time.timeScale = 1;
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Shown("PlayingPanel"));
        Assert.Equal("00:00", Text("PlayingPanel", "imgTimeBg/txtTime"));
        InGameRankInfo me = Round.PlayerInGameRankInfo;
        Assert.Equal(Mathf.Max(0, Round.RankScoreBonusRule[me.RankNum - 1]), me.RankBonusScore);
        Assert.Equal((100 + me.RankBonusScore).ToString(), GameRank.getSelfRankScore("yjcc", "all"));
        Assert.Equal(Enumerable.Range(1, 10), Round.SortedRankInfoList.Select(r => r.RankNum));
        Transform rows = UnityHelper.FindTheChildNode(Form("GameOverPanel").gameObject, "imgBg").GetChild(0);
        Assert.Equal(10, rows.childCount);
        Transform mine = rows.GetChild(me.RankNum - 1);
        Assert.Equal("gameOverMe(Clone)", mine.name);
        Assert.Equal(me.RankNum.ToString(), mine.GetChild(0).GetChild(1).GetComponent<Text>().text);
        Assert.Equal("x" + player.FlockNum, mine.GetChild(3).GetComponent<Text>().text);
        // Flocks and spawning have stopped.
        Assert.True(player.InternalEntityMachine.IsCurrentState<NoneState>());
        Assert.All(Round.OtherHeadSheepActorEntities, h => Assert.True(h.InternalEntityMachine.IsCurrentState<NoneState>()));
        var left = FreeSheep.ToHashSet();
        Engine.Step(310);
        Assert.Subset(left, FreeSheep.ToHashSet());

        // Replay, through the loading panel, into a round where a rival with a flock runs into the player's lone head.
        Click("PingLunPanel", "imgBg/btnClose");
        Click("GameOverPanel", "imgBg/btnGrid/btnAgain");
        Assert.True(Shown("LoadingPanel"));
        Engine.Step(181);
        Assert.True(Shown("PlayingPanel"));
        Assert.Equal(0, player.FlockNum);
        HeadSheepActorEntity rival = KillThePlayer();
        Assert.True(player.IsDie);
        Assert.True(Round.IsPlayerDead);
        Assert.True(Shown("KillGameOverPanel"));
        Assert.False(Shown("GameOverPanel"));
        Assert.False(Shown("PlayingPanel"));
        var panel = (KillGameOverPanel)Form("KillGameOverPanel");
        Assert.Equal(rival.SheepName, panel.txtEnemyName.text);
        Assert.Equal("x2", panel.txtPersonNum.text);
        Assert.Equal("10", Text("KillGameOverPanel", "imgBg/me/rank/txtRank"));
        Assert.Equal("0", Text("KillGameOverPanel", "imgBg/me/txtScore"));
        Assert.Equal((100 + me.RankBonusScore).ToString(), GameRank.getSelfRankScore("yjcc", "all"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCommentPromptGrantsItsFiftyPointsOnceAndBackToTheMenuLeavesNoSheepOfTheRound()
    {
        GameRank.submitRankScore("yjcc", "100", code => { });
        StartRound();
        KillThePlayer();
        Assert.True(Shown("PingLunPanel"));
        Click("PingLunPanel", "imgBg/btnPingLun");
        Assert.False(Shown("PingLunPanel"));
        Assert.Equal("150", GameRank.getSelfRankScore("yjcc", "all"));

        Click("KillGameOverPanel", "imgBg/btnBack");
        Assert.True(Shown("YJCS_MainPanel"));
        Assert.False(Shown("KillGameOverPanel"));
        Assert.Empty(Object.FindObjectsOfType<People1000Entity>());
        Assert.Empty(Object.FindObjectsOfType<FlockSheepActorEntity>());
        Assert.Empty(Round.OtherHeadSheepActorEntities);
        HeadSheepActorEntity player = Round.PlayerHeadSheepActorEntity;
        Assert.All(Object.FindObjectsOfType<HeadSheepActorEntity>().Where(h => h != player),
            h => Assert.Equal(new Vector3(1000, 1000, 1000), h.transform.position));
        Assert.Equal(GameObject.FindGameObjectWithTag("BirthPoint").transform.position, player.transform.position);
        Assert.False(player.IsDie);
        Assert.Equal(0, player.FlockNum);
        Engine.Step(310);
        Assert.Empty(Object.FindObjectsOfType<People1000Entity>());

        // The next round's end does not ask again.
        Click("YJCS_MainPanel", "btnPlayGame");
        Click("YJCS_GameStartPanel", "btnPlay");
        Engine.Step();
        KillThePlayer();
        Assert.True(Shown("KillGameOverPanel"));
        Assert.False(Shown("PingLunPanel"));
        Assert.Equal("150", GameRank.getSelfRankScore("yjcc", "all"));
        Assert.Empty(Engine.Errors);
    }
}
