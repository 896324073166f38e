// What the snake tests share: the statics a run leaves (the launch flag, the game state machine and the
// snake singletons) are reset, and the kernel of the game collection is created as the hub's game did
// earlier in the run, since the snake builders read its tables and resources.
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
        GameKernel.Create();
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
