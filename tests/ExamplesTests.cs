// The FMOD audio manager, the frame events and the examples, each as its caller or scene would run it.
using System;
using System.IO;
using System.Linq;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Xunit;

public class ExamplesTests : EngineTest
{
    static string PathOf(EventInstance instance)
    {
        EventDescription description;
        string path;
        instance.getDescription(out description);
        description.getPath(out path);
        return path;
    }

    [Fact]
    public void AudioMgrPlaysOneShotsAndTracksStartedEventsUntilItReleasesThem()
    {
        var audio = new AudioMgr();
        audio.Initialize();

        audio.PlayAudioOneShot("event:/SFX/Hit", new Vector3(1, 2, 3));
        EventInstance shot = RuntimeManager.Instances.Single();
        Assert.True(shot.Playing && shot.Released);
        Assert.Equal(new Vector3(1, 2, 3), shot.Attributes.position);

        audio.StartAudioEvent("event:/Music/Bgm", Vector3.zero, true);
        audio.StartAudioEvent("event:/Music/Bgm", Vector3.zero, true);
        audio.StartAudioEvent("event:/SFX/Wind");
        audio.StartAudioEvent("event:/SFX/Wind");
        var ball = new GameObject("Ball");
        audio.StartAudioEventAttached("event:/SFX/Roll", ball, true);
        audio.StartAudioEventAttached("event:/SFX/Roll", ball, true);
        Assert.Equal(new[] { "event:/SFX/Hit", "event:/Music/Bgm", "event:/SFX/Wind", "event:/SFX/Wind", "event:/SFX/Roll" },
            RuntimeManager.Instances.Select(PathOf));
        Assert.Same(ball.transform, RuntimeManager.Instances.Last().AttachedTo);

        audio.PauseAllEvents(true);
        Assert.True(RuntimeManager.AllPaused);
        audio.PauseAudioBus(AudioMgr.BUS_MUSIC, true);
        Assert.True(RuntimeManager.GetBus("bus:/Music").Paused);
        Assert.False(RuntimeManager.GetBus("bus:/SFX").Paused);
        audio.SetGlobalSfxVolume(0.25f);
        audio.SetGlobalMusicVolume(0.5f);
        Assert.Equal(0.25f, RuntimeManager.GetVCA("vca:/SFX").Volume);
        Assert.Equal(0.5f, RuntimeManager.GetVCA("vca:/Music").Volume);

        // Only the one-shot, which the manager never tracked, is left playing.
        audio.ReleaseAllEvents();
        Assert.Same(shot, RuntimeManager.Instances.Single());
    }

    [Fact]
    public void MonoUpdateEventForwardsEachFrameToItsEvents()
    {
        int updates = 0, lateUpdates = 0, fixedUpdates = 0;
        MonoUpdateEvent.Instance.UpdateEvent.AddListener(() => updates++);
        MonoUpdateEvent.Instance.LateUpdateEvent.AddListener(() => lateUpdates++);
        MonoUpdateEvent.Instance.FixedUpdateEvent.AddListener(() => fixedUpdates++);
        Engine.Step(3);
        Assert.Equal(3, updates);
        Assert.Equal(3, lateUpdates);
        Assert.Equal(3, fixedUpdates);
    }

    [Fact]
    public void SingletonExampleLogsThroughItsNestedSingleton()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            new GameObject("SingletonExample").AddComponent<EvriDor.Example.SingletonExample>();
            Engine.Step();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("singleton", output.ToString().Split('\n').Select(l => l.Trim()));
        Assert.Single(Engine.Roots(), r => r.name == "DebugMgr");
    }
}
