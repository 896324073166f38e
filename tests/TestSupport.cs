// What every test shares: a fresh engine and a fresh GAME_DATA_DIR, so that PlayerPrefs start empty.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    protected readonly string DataDir;

    protected EngineTest(string scene = "Test")
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Engine.Reset(scene);
    }

    // What run wrote to the console (Debug.Log lines).
    protected static string Logged(Action run)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // A promotion of another app that the SDK's server hands for that slot, stored before the start; its icon file is returned.
    protected string StorePromotion(string slot, string title)
    {
        string icon = Path.Combine(DataDir, "promo_" + slot + ".png");
        File.WriteAllBytes(icon, new byte[1]);
        PlayerPrefs.SetString("welvabex.promote." + slot, "{\"title\":\"" + title + "\",\"iconPath\":\"" + icon + "\"}");
        return icon;
    }

    // What a class or stand-in keeps to itself: a field or property by name, of the object, or static when it is a Type.
    protected static T Kept<T>(object target, string name)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        Type type = target as Type ?? target.GetType();
        object owner = target is Type ? null : target;
        FieldInfo field = type.GetField(name, all);
        return (T)(field != null ? field.GetValue(owner) : type.GetProperty(name, all).GetValue(owner));
    }

    public virtual void Dispose()
    {
        Engine.Reset("Test");
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
