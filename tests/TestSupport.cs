// What every test shares: a fresh engine and a fresh GAME_DATA_DIR, so that PlayerPrefs start empty.
using System;
using System.IO;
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

    public virtual void Dispose()
    {
        Engine.Reset("Test");
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
