// Boots the tower game as Unity would: YTDD_GameLoader on a new object in the first scene, then, behind its
// signature check, the Init that the check guards. The objects that the game's engine scene would hold (the
// particle cameras and the SpawnPools with their registered prefabs) are built here (engine scenes are not written).
using System.Collections;
using System.Reflection;
using EvriDor.Managers;
using PathologicalGames;
using UnityEngine;
using Xunit;

public abstract class TowerGameTest : EngineTest
{
    protected const string Mode = "ytdd";

    protected TowerGameTest() : base("YTDD_Start")
    {
        ResetStatics();
        BuildScene();
    }

    // A fresh start of the program in the same test (PlayerPrefs keep only what was saved).
    protected static void Restart()
    {
        Engine.Reset("YTDD_Start");
        ResetStatics();
        BuildScene();
    }

    // What a fresh start of the program holds: no launcher to go back to.
    static readonly string LaunchData = TorroRio.Game.GameManager.data;

    // The statics of one run of the game, left by an earlier test in this process.
    static void ResetStatics()
    {
        const BindingFlags all = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        ((IDictionary)typeof(YTDD_MsgDispatcher).GetField("mMsgHandlers", all).GetValue(null)).Clear();
        PoolManager.Pools.Clear();
        YTDD_DataManager.allowAwakenAds = true;
        YTDD_RevivePanel.time = 10;
        TorroRio.Game.GameManager.data = LaunchData;
    }

    static void BuildScene()
    {
        new GameObject("ParticleCamera");
        new GameObject("BgEffectCamera");
        foreach (string name in new[] { "Floors", "Grounds", "GroundObjs" })
            new GameObject(name).AddComponent<SpawnPool>();
        Pool("Particles", "YTDD/Particales/", "Background_Rain", "Background_Fireworks", "PlayerBall_celebrate", "SignIn_AddDiamond_1",
            "uiTransitionMask_toBlack", "uiTransitionMask_toWhite");
        Pool("UIObjects", "YTDD/Prefabs/UIPrefabs/", "RankListItem", "skinItem");
    }

    static void Pool(string name, string folder, params string[] prefabs)
    {
        SpawnPool pool = new GameObject(name).AddComponent<SpawnPool>();
        foreach (string prefab in prefabs) pool.prefabs[prefab] = Resources.Load<GameObject>(folder + prefab).transform;
    }

    // What the boot class's Start logged: the signature toast.
    protected string StartLog;

    // The boot class's Start shows the signature toast; the test then runs what the check guards.
    protected YTDD_GameLoader Boot(int frames = 10)
    {
        var loader = new GameObject("YTDD_GameLoader").AddComponent<YTDD_GameLoader>();
        StartLog = Logged(() => Engine.Step());
        typeof(YTDD_GameLoader).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(loader, null);
        Engine.Step(frames);
        return loader;
    }

    protected static YTDD_GlobalManager Global { get { return YTDD_GlobalManager.Instance; } }

    // The node at that path under the UI root, active or not.
    protected static GameObject UI(string path)
    {
        return Global.resMgr.UIGO.transform.Find(path).gameObject;
    }

    protected static T UI<T>(string path) where T : Component
    {
        return UI(path).GetComponent<T>();
    }

    // A click on the active node at that path under the UI root, then a frame.
    protected static void Click(string path)
    {
        GameObject target = UI(path);
        Assert.True(target.activeInHierarchy, path + " is not shown");
        Engine.Click(target);
        Engine.Step();
    }

    protected static int Diamonds { get { return welvabex.GameRank.getSelfGoods(Mode, 1001); } }
}
