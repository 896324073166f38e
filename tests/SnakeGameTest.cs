// What the snake tests share: the statics a run leaves (the launch flag, the game state machine, the
// snake singletons and the kernel's modules, which the snake builders read) are reset.
using System.Collections;
using System.Reflection;
using TorroRio.StateMachine;
using UnityEngine;

public abstract class SnakeGameTest : EngineTest
{
    protected SnakeGameTest()
    {
        const BindingFlags all = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        GameStart.isFirstLode = true;
        typeof(GameStatusMachine).GetField("_instance", all).SetValue(null, null);
        foreach (System.Type t in new[] { typeof(Singleton<ActorManager>), typeof(Singleton<ActorFactory>), typeof(Singleton<JsonCtr>) })
            t.GetField("_instance", all).SetValue(null, null);
        ((IDictionary)typeof(GameKernel).GetField("_modules", all).GetValue(null)).Clear();
    }

    protected static object CurrentState()
    {
        return Kept<object>(GameStatusMachine.Instance, "_currentState");
    }

    // ResLoadTest as its scene holds it: the inspector's values are in place before Awake.
    protected static ResLoadTest PlaceResLoadTest(int skinId, bool aiTest)
    {
        var go = new GameObject("ResLoadTest");
        go.SetActive(false);
        ResLoadTest test = go.AddComponent<ResLoadTest>();
        test.skinId = skinId;
        test.IsAiTest = aiTest;
        go.SetActive(true);
        Engine.Step();
        return test;
    }
}
