// The sheep game from its boot class to the main menu and the menu screens.
using System.Collections.Generic;
using System.Linq;
using StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using welvabex;
using Xunit;

public class SheepMenuTests : SheepGameTest
{
    [Fact]
    public void BootLoadsTheSavedPlayerAndEntersMainSceneWithTheMainMenu()
    {
        // Both records are saved under their type names before Boot, and boot loads them into the
        // data center. No player data is saved, so the user name is generated and starts with 玩家.
        PlayerPrefsExtend.Save(nameof(YJCS_MusicData), new YJCS_MusicData { BG_Volume = 0.25f, Sfx_Volume = 0.5f });
        PlayerPrefsExtend.Save(nameof(YJCS_SkinData), new YJCS_SkinData { CurSkinId = 2005 });
        Boot();
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.Equal(0.25f, GameKernel.GetDataCenter().MusicData.BG_Volume);
        Assert.Equal(2005, GameKernel.GetDataCenter().SkinData.CurSkinId);
        Assert.StartsWith("玩家", GameKernel.GetDataCenter().PlayerData.userName);
        // The first AudioSource on MusicMgr plays the clip named bgm.
        AudioSource bg = MusicMgr.Instance.GetComponents<AudioSource>().First();
        Assert.True(bg.isPlaying);
        Assert.Equal("bgm", bg.clip.name);
        Assert.NotNull(GameObject.FindGameObjectWithTag("MainPanel"));
        Assert.Empty(Engine.Errors);
    }

    static void Submit(string score, string name = "Ann", int sex = 2)
    {
        // Puts a user and a score on the yjcc leaderboard with their callbacks ignored; sex 1 gets
        // the head image manHead, any other value womanHead.
        GameRank.submitUserInfo("yjcc", new UserInfo { userName = name, sex = sex, headImgUrl = sex == 1 ? "manHead" : "womanHead" }, code => { });
        GameRank.submitRankScore("yjcc", score, code => { });
    }

    [Fact]
    public void MainMenuShowsTheBestScoreAndItsButtonsOpenTheScreens()
    {
        Submit("120");
        StorePromotion("1", "Farm");
        Boot();
        var main = Form("YJCS_MainPanel");
        // The menu shows the submitted best score of 120.
        Assert.Equal("120", UnityHelper.FindTheChildNode(main.gameObject, "Image/txtMaxScore").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("icon_YJJD", UnityHelper.FindTheChildNode(main.gameObject, "imgTitle").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Each pair names a menu button and the form it opens. The form must be active after the
        // click and, 40 frames later, inactive after its btnClose.
        foreach (var pair in new[] { ("btnSet", "YJCS_SetPanel"), ("btnRank", "YJCS_RankPanel"), ("btnHelp", "YJCS_HelpPanel"), ("btnSkin", "YJCS_SkinPanel") })
        {
            Click("YJCS_MainPanel", pair.Item1);
            Assert.True(Form(pair.Item2).gameObject.activeInHierarchy, pair.Item2);
            Engine.Step(40);
            Click(pair.Item2, "btnClose");
            Assert.False(Form(pair.Item2).gameObject.activeInHierarchy, pair.Item2);
        }
        // Slot 1 holds a promotion and slot 2 none.
        Assert.True(UnityHelper.FindTheChildNode(main.gameObject, "promoButton_1").gameObject.activeSelf);
        Assert.False(UnityHelper.FindTheChildNode(main.gameObject, "promoButton_2").gameObject.activeSelf);
        // Clicking the filled slot logs the welvabex line naming the promoted app Farm.
        Assert.Contains("[welvabex] open promoted app Farm", Logged(() => Click("YJCS_MainPanel", "promoButton_1")));
        // btnPlayGame opens the start screen; the round itself does not begin yet.
        Click("YJCS_MainPanel", "btnPlayGame");
        Assert.True(Form("YJCS_GameStartPanel").gameObject.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SettingsShowTheLeaderboardUserChangeVolumesAtOnceAndSaveOnClose()
    {
        Submit("10", "Ann", 2);
        Boot();
        Click("YJCS_MainPanel", "btnSet");
        var set = Form("YJCS_SetPanel").gameObject;
        var input = UnityHelper.FindTheChildNode(set, "imgBg/TextName/nameInputField").GetComponent<UnityEngine.UI.InputField>();
        // The name field and the head image are filled from the leaderboard user submitted before
        // boot; sex 2 shows womanHead.
        Assert.Equal("Ann", input.text);
        Assert.Equal("womanHead", UnityHelper.FindTheChildNode(set, "imgBg/Image/imgHead").GetComponent<UnityEngine.UI.Image>().overrideSprite.name);
        // Slider changes reach the audio sources at once: the first source takes the music value
        // 0.4, the second the effects value 0.3.
        UnityHelper.FindTheChildNode(set, "imgBg/TextYinYue/sldYinYue").GetComponent<UnityEngine.UI.Slider>().value = 0.4f;
        UnityHelper.FindTheChildNode(set, "imgBg/TextYinXiao/sldYinXiao").GetComponent<UnityEngine.UI.Slider>().value = 0.3f;
        var sources = MusicMgr.Instance.GetComponents<AudioSource>();
        Assert.Equal(0.4f, sources[0].volume);
        Assert.Equal(0.3f, sources[1].volume);
        // The new name and sex reach the leaderboard only through btnClose, which also saves both
        // volumes to prefs.
        input.text = "Bob";
        Click("YJCS_SetPanel", "imgBg/TextSex/btnMan");
        Click("YJCS_SetPanel", "imgBg/btnClose");
        UserInfo user = GameRank.getSelfInfo("yjcc");
        Assert.Equal("Bob", user.userName);
        Assert.Equal(1, user.sex);
        Assert.Equal(0.4f, PlayerPrefsExtend.GetValue<YJCS_MusicData>(nameof(YJCS_MusicData)).BG_Volume);
        Assert.Equal(0.3f, PlayerPrefsExtend.GetValue<YJCS_MusicData>(nameof(YJCS_MusicData)).Sfx_Volume);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RankShowsThePodiumFromTheLeaderboardInScoreOrderAndThePlayersOwnRow()
    {
        // Two other players' rows, as the server holds them, before the game starts.
        PlayerPrefs.SetString("welvabex.rank.yjcc", """
            { "rows": [ { "userId": "u3", "userName": "Cid", "sex": 1, "headImgUrl": "manHead", "score": "50" },
                        { "userId": "u1", "userName": "Bob", "sex": 1, "headImgUrl": "manHead", "score": "90" } ] }
            """);
        // Ann's 77 lies between Bob's 90 and Cid's 50, so her own row shows rank 2.
        Submit("77", "Ann");
        Boot();
        Click("YJCS_MainPanel", "btnRank");
        Engine.Step(40);
        var rank = (YJCS_RankPanel)Form("YJCS_RankPanel");
        Assert.Equal("Ann", rank.txtMyName.text);
        Assert.Equal("77", rank.txtMyScore.text);
        Assert.Equal("2", rank.txtMyRank.text);
        // Podium slot 2 holds the first place, slot 1 the second, slot 0 the third.
        Transform podium = rank.transform.GetChild(0);
        // Under each podium slot, child 4 holds the name text and child 5 the score text.
        foreach (var (slot, name, score) in new[] { (2, "Bob", "90"), (1, "Ann", "77"), (0, "Cid", "50") })
        {
            Assert.Equal(name, podium.GetChild(slot).GetChild(4).GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(score, podium.GetChild(slot).GetChild(5).GetComponent<UnityEngine.UI.Text>().text);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SkinsAreUnlockedByScoreOrAdAndTheSelectedOneIsSaved()
    {
        Submit("120");
        Boot();
        Click("YJCS_MainPanel", "btnSkin");
        var panel = (YJCS_SkinPanel)Form("YJCS_SkinPanel");
        // The count text drops by one when btnFree unlocks skin 2002, from 2次 to 1次.
        Assert.Equal("2次", panel.txtCount.text);
        YJCS_SkinItemCol Item(int id) => panel.GetComponentsInChildren<YJCS_SkinItemCol>().First(i => i.SkinID == id);
        Engine.Click(Item(2002).gameObject);
        Click("YJCS_SkinPanel", "imgBg/btnGrids/btnFree");
        Assert.Equal(1, GameRank.getSelfGoods("yjcc", 2002, 0));
        Assert.Equal("1次", panel.txtCount.text);
        Engine.Click(Item(2003).gameObject);
        // btnNow unlocks skin 2003 and also makes it the saved current skin.
        Click("YJCS_SkinPanel", "imgBg/btnGrids/btnNow");
        Assert.Equal(1, GameRank.getSelfGoods("yjcc", 2003, 0));
        Assert.Equal(2003, PlayerPrefsExtend.GetValue<YJCS_SkinData>(nameof(YJCS_SkinData)).CurSkinId);
        // Clicking 2002, unlocked earlier, selects it again after a frame, in prefs and in the
        // data center.
        Engine.Click(Item(2002).gameObject);
        Engine.Step();
        Assert.Equal(2002, PlayerPrefsExtend.GetValue<YJCS_SkinData>(nameof(YJCS_SkinData)).CurSkinId);
        Assert.Equal(2002, GameKernel.GetDataCenter().SkinData.CurSkinId);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GameStartAfterARewardedVideoSetsTheTenSheepBonus()
    {
        Boot();
        Click("YJCS_MainPanel", "btnHelp");
        Click("YJCS_HelpPanel", "btnClose");
        Assert.False(Form("YJCS_HelpPanel").gameObject.activeInHierarchy);
        Click("YJCS_MainPanel", "btnPlayGame");
        // After the rewarded video, five frames close the start screen and open PlayingPanel;
        // IsLookAd is false again and the player's flock starts at 10.
        Click("YJCS_GameStartPanel", "btnVideo");
        Engine.Step(5);
        Assert.False(Form("YJCS_GameStartPanel").gameObject.activeInHierarchy);
        Assert.True(Form("PlayingPanel").gameObject.activeInHierarchy);
        Assert.False(YJCS_Singleton<RuntimeData>.Instance.IsLookAd);
        Assert.Equal(10, YJCS_Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity.FlockNum);
    }

    // States that write down each step their machine runs, with the scene active at the time.
    static readonly List<string> Steps = new List<string>();

    /// <summary>
    /// Every step records the class name, the step and the active scene, so the test can tell in
    /// which scene each step ran.
    /// </summary>
    abstract class LoggedScene : SceneState
    {
        /// <summary>
        /// The setter ignores its value, so each state's scene is named after its own class, Lobby
        /// or Arena.
        /// </summary>
        public override string SceneName { get { return GetType().Name; } protected set { } }
        void Log(string step) { Steps.Add(GetType().Name + "." + step + "@" + SceneManager.GetActiveScene().name); }
        public override void Enter() { Log("Enter"); }
        public override void FixedUpdate() { Log("FixedUpdate"); }
        public override void LateUpdate() { Log("LateUpdate"); }
    }
    class Lobby : LoggedScene { }
    class Arena : LoggedScene { }

    class LobbyMachine : SceneMachineBehaviour
    {
        public override void AddStates()
        {
            // Registers both states and starts in Lobby.
            AddState<Lobby>();
            AddState<Arena>();
            SetInitialState<Lobby>();
        }
    }

    class LoggedEntityState : EntityState
    {
        /// <summary>
        /// Records the step name only, with no scene.
        /// </summary>
        public override void Enter() { Steps.Add("Enter"); }
        public override void OnFixedUpdate() { Steps.Add("FixedUpdate"); }
        public override void OnLateUpdate() { Steps.Add("LateUpdate"); }
    }

    [Fact]
    public void TheMachinesRunAStatesStepsOnlyAfterItsEnterAndInItsScene()
    {
        // Steps is static and shared, so it is cleared before each machine is checked.
        Steps.Clear();
        var machine = new GameObject("Machine").AddComponent<LobbyMachine>();
        // Kept across loads so the machine outlives the Lobby scene that ChangeState leaves.
        Object.DontDestroyOnLoad(machine.gameObject);
        Engine.Step();
        machine.ChangeState<Arena>();
        Engine.Step(3);
        // The first Arena step recorded is its Enter, made while the Arena scene is active: none
        // of its physics or late steps ran before it or in Lobby's scene.
        Assert.Equal("Arena.Enter@Arena", Steps.First(s => s.StartsWith("Arena.")));

        // An entity's machine enters its first state in its first Update, before any physics or late step of it.
        Steps.Clear();
        var entityMachine = new EntityMachine(null);
        entityMachine.AddState<LoggedEntityState>();
        entityMachine.SetInitialState<LoggedEntityState>();
        // Initialize alone does not enter the state: the FixedUpdate and LateUpdate calls before
        // Update record nothing. Update enters, and it records nothing else because the state has
        // no update hook, so only the FixedUpdate after it is logged.
        entityMachine.Initialize();
        entityMachine.FixedUpdate();
        entityMachine.LateUpdate();
        entityMachine.Update();
        entityMachine.FixedUpdate();
        Assert.Equal(new[] { "Enter", "FixedUpdate" }, Steps);
        Assert.Empty(Engine.Errors);
    }
}
