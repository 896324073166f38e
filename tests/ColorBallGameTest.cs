// Boots ColorBall as Unity would: CB_GameLoder on a new object in the first scene, and, when ColorBall_GameScene
// loads, the objects that engine scene would hold (camera, spawn points, ball, panels), built from
// tests/ColorBall/ColorBall_GameScene.prefab, with the theme materials and the start button's OnClick that the
// scene binds in the inspector.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public abstract class ColorBallGameTest : EngineTest
{
    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter console = Console.Out;
    static GameObject scenePrefab;

    protected ColorBallGameTest() : base("ColorBall_Start")
    {
        Console.SetOut(Log);
        SceneManager.sceneLoaded += BuildGameScene;
    }

    public override void Dispose()
    {
        SceneManager.sceneLoaded -= BuildGameScene;
        Console.SetOut(console);
        base.Dispose();
    }

    static string Here([CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }

    static void BuildGameScene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "ColorBall_GameScene") return;
        if (scenePrefab == null)
        {
            MethodInfo load = typeof(Resources).Assembly.GetType("UnityEngine.PrefabLoader").GetMethod("Load", BindingFlags.Static | BindingFlags.NonPublic);
            scenePrefab = (GameObject)load.Invoke(null, new object[] { Path.Combine(Here(), "ColorBall", "ColorBall_GameScene.prefab") });
        }
        Object.DestroyImmediate(Camera.main.gameObject);
        GameObject root = Object.Instantiate(scenePrefab);
        GameCameraCol cam = root.GetComponentInChildren<GameCameraCol>();
        cam.BG_Materials = Materials("BG");
        cam.Plane_Materials = Materials("Plane");
        cam.Cube_Materials = Materials("Cube");
        Find("Canvas/MainPanel/StartBtn").GetComponent<Button>().onClick.AddListener(CB_MainPanel.instance.PlayBtnClick);
    }

    static Material[] Materials(string name)
    {
        return new[] { new Material { name = name + "0" }, new Material { name = name + "1" } };
    }

    // The loader on a new object in the first scene; with init, what stands behind the signature check runs too.
    protected static CB_GameLoder Boot(bool init = true, int frames = 20)
    {
        CB_GameLoder loader = new GameObject("CB_GameLoder").AddComponent<CB_GameLoder>();
        if (init) typeof(CB_GameLoder).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(loader, null);
        Engine.Step(frames);
        return loader;
    }

    // The node at that path under the game scene's root.
    protected static GameObject Find(string path)
    {
        GameObject root = Engine.Roots().First(r => r.name.StartsWith("ColorBall_GameScene"));
        Transform node = root.transform.Find(path);
        return node != null ? node.gameObject : null;
    }

    protected static void Click(string path)
    {
        Engine.Click(Find(path));
        Engine.Step();
    }

    protected static string TextOf(string path) { return Find(path).GetComponent<Text>().text; }

    protected static GameObject[] Chunks() { return CB_GameCol.Instance.Cubes.Where(c => c).ToArray(); }
}
