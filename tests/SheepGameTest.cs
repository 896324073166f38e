// Boots the sheep game as Unity would: GameSceneMachine on a new object in the first scene, and, when
// MainScene loads, the spawn points that the engine scene would hold (engine scenes are not written).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class SheepGameTest : EngineTest
{
    protected SheepGameTest() : base("YJCS_AppStart")
    {
        ResetStatics();
        SceneManager.sceneLoaded += BuildMainScene;
    }

    public override void Dispose()
    {
        SceneManager.sceneLoaded -= BuildMainScene;
        base.Dispose();
    }

    // The statics of one run of the game, left by an earlier test in this process.
    static void ResetStatics()
    {
        const BindingFlags all = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        ((IDictionary)typeof(GameKernel).GetField("_modules", all).GetValue(null)).Clear();
        foreach (string name in new[] { "_listeners", "_pendingChanges", "_delayed" })
            ((IEnumerable)typeof(MessageDispatcher).GetField(name, all).GetValue(null)).GetType().GetMethod("Clear")
                .Invoke(typeof(MessageDispatcher).GetField(name, all).GetValue(null), null);
        typeof(YJCS_Singleton<RuntimeData>).GetField("mInstance", all).SetValue(null, null);
        typeof(YJCS_UIManager).GetField("_instance", all).SetValue(null, null);
    }

    static void BuildMainScene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "MainScene") return;
        new GameObject("BirthPoint").tag = "BirthPoint";
        var ai = new GameObject("AiPoint") { tag = "AiPoint" };
        PointPath path = ai.AddComponent<PointPath>();
        var heads = new GameObject("AiHeadSheepPoints");
        // The AI heads start and wander on a ring of radius 60, far from the player and the free-sheep generators.
        for (int i = 0; i < 9; i++)
        {
            var ring = Quaternion.Euler(0, 40 * i, 0) * new Vector3(0, 0, 60);
            var p = new GameObject("Point" + i);
            p.transform.SetParent(ai.transform);
            p.transform.position = ring;
            path.PointList.Add(p.transform);
            var wander = new GameObject("HeadPoint" + i);
            wander.transform.SetParent(heads.transform);
            wander.transform.position = ring;
        }
        var rig = new GameObject("CameraRig");
        rig.AddComponent<YJCS_CameraCtrl>();
        Camera.main.transform.SetParent(rig.transform);
    }

    protected void Boot(int frames = 10)
    {
        new GameObject("GameSceneMachine").AddComponent<GameSceneMachine>();
        Engine.Step(frames);
    }

    // A click on the active node of that name under an open form, then a frame.
    protected static void Click(string form, string node)
    {
        Transform formNode = Form(form).transform;
        Transform target = UnityHelper.FindTheChildNode(formNode.gameObject, node);
        Engine.Click(target.gameObject);
        Engine.Step();
    }

    protected static BaseUIForm Form(string type)
    {
        return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<BaseUIForm>(true)).FirstOrDefault(f => f.GetType().Name == type);
    }
}
