// The FMOD audio manager, the frame events and the examples, each as its caller or scene would run it.
using System;
using System.Collections.Generic;
using System.Linq;
using EvriDor;
using EvriDor.Pool;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Xunit;

public class ExamplesTests : EngineTest
{
    /// <summary>
    /// Gets the event path through the instance's description, so started events can be compared by
    /// path instead of by handle.
    /// </summary>
    static string PathOf(EventInstance instance)
    {
        EventDescription description;
        string path;
        instance.getDescription(out description);
        description.getPath(out path);
        return path;
    }

    /// <summary>
    /// Reads the list of instances that RuntimeManager keeps, in the order they were created; the
    /// path list and the Last call below depend on that order.
    /// </summary>
    static List<EventInstance> Instances() { return Kept<List<EventInstance>>(typeof(RuntimeManager), "Instances"); }

    [Fact]
    public void AudioMgrPlaysOneShotsAndTracksStartedEventsUntilItReleasesThem()
    {
        var audio = new AudioMgr();
        audio.Initialize();

        // A one-shot must leave exactly one instance that is playing and already released, with
        // the position passed in copied into its 3D attributes.
        audio.PlayAudioOneShot("event:/SFX/Hit", new Vector3(1, 2, 3));
        EventInstance shot = Instances().Single();
        Assert.True(Kept<bool>(shot, "Playing") && Kept<bool>(shot, "Released"));
        Assert.Equal(new Vector3(1, 2, 3), Kept<FMOD.ATTRIBUTES_3D>(shot, "Attributes").position);

        // Each path is started twice. The expected list holds Bgm and Roll once but Wind twice, so
        // the calls that pass true start their event once however often they run, while the plain
        // Wind calls start an instance each.
        audio.StartAudioEvent("event:/Music/Bgm", Vector3.zero, true);
        audio.StartAudioEvent("event:/Music/Bgm", Vector3.zero, true);
        audio.StartAudioEvent("event:/SFX/Wind");
        audio.StartAudioEvent("event:/SFX/Wind");
        var ball = new GameObject("Ball");
        audio.StartAudioEventAttached("event:/SFX/Roll", ball, true);
        audio.StartAudioEventAttached("event:/SFX/Roll", ball, true);
        Assert.Equal(new[] { "event:/SFX/Hit", "event:/Music/Bgm", "event:/SFX/Wind", "event:/SFX/Wind", "event:/SFX/Roll" },
            Instances().Select(PathOf));
        // The attached Roll event is the last instance created, and it holds the ball's own
        // Transform.
        Assert.Same(ball.transform, Kept<Transform>(Instances().Last(), "AttachedTo"));

        audio.PauseAllEvents(true);
        Assert.True(Kept<bool>(typeof(RuntimeManager), "AllPaused"));
        // Pausing BUS_MUSIC reaches bus:/Music only; the SFX bus is checked to stay unpaused.
        audio.PauseAudioBus(AudioMgr.BUS_MUSIC, true);
        Assert.True(Kept<bool>(RuntimeManager.GetBus("bus:/Music"), "Paused"));
        Assert.False(Kept<bool>(RuntimeManager.GetBus("bus:/SFX"), "Paused"));
        // The volumes reach the VCAs unchanged: 0.25 on vca:/SFX and 0.5 on vca:/Music.
        audio.SetGlobalSfxVolume(0.25f);
        audio.SetGlobalMusicVolume(0.5f);
        Assert.Equal(0.25f, Kept<float>(RuntimeManager.GetVCA("vca:/SFX"), "Volume"));
        Assert.Equal(0.5f, Kept<float>(RuntimeManager.GetVCA("vca:/Music"), "Volume"));

        // Only the one-shot, which the manager never tracked, is left playing.
        audio.ReleaseAllEvents();
        // Same, not just a count of one, so the survivor must be the one-shot's own handle.
        Assert.Same(shot, Instances().Single());
    }

    [Fact]
    public void MonoUpdateEventForwardsEachFrameToItsEvents()
    {
        // Counters captured by the listeners; three engine steps must raise update, late update
        // and fixed update three times each.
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
        // The example is created and then stepped once inside LoggedLines, so whatever it logs in
        // its first frame is captured.
        string[] log = LoggedLines(() =>
        {
            new GameObject("SingletonExample").AddComponent<EvriDor.Example.SingletonExample>();
            Engine.Step();
        });
        Assert.Contains("singleton", log);
        // The nested singleton makes a root object named DebugMgr, and exactly one.
        Assert.Single(Engine.Roots(), r => r.name == "DebugMgr");
    }

    /// <summary>
    /// Splits the captured log at newlines and trims each line, so Contains and StartsWith match
    /// whole lines; Trim also strips a carriage return left before each newline.
    /// </summary>
    static string[] LoggedLines(Action run)
    {
        return Logged(run).Split('\n').Select(l => l.Trim()).ToArray();
    }

    [Fact]
    public void ReceiverExampleLogsWhatTheSenderExampleSendsEachPhysicsStep()
    {
        // The receiver gets a frame of its own before the sender exists, and only the frames after
        // the sender appears are logged.
        new GameObject("Receiver").AddComponent<EvriDor.Example.ReceiverExample>();
        Engine.Step();
        string[] log = LoggedLines(() =>
        {
            new GameObject("Sender").AddComponent<EvriDor.Example.SenderExample>();
            Engine.Step(2);
        });
        // Two steps give two pairs, a string message and then an int, in that order each step;
        // other log lines are dropped by the prefix filter.
        Assert.Equal(new[] { "Msg is :This is a test", "Msg is :1", "Msg is :This is a test", "Msg is :1" },
            log.Where(l => l.StartsWith("Msg is")));
    }

    [Fact]
    public void PoolExampleTakesTenBallsAndTheClearingBallGoesBackToBeTakenAgain()
    {
        // The camera is placed first because every ball taken from the pool is expected at its
        // position, (0, 5, -10).
        Camera.main.transform.position = new Vector3(0, 5, -10);
        new GameObject("PoolExample").AddComponent<PoolExample>();
        Engine.Step();
        GameObject[] balls = Engine.Roots().Where(r => r.name == "PlayerBall_01").ToArray();
        Assert.Equal(10, balls.Length);
        Assert.All(balls, b => Assert.Equal(new Vector3(0, 5, -10), b.transform.position));

        // The ball is still active after 170 frames and inactive by 190, so PoolClearBall returns
        // it between those frames; GetObj then hands back that same object and activates it.
        balls[0].AddComponent<PoolClearBall>();
        Engine.Step(170);
        Assert.True(balls[0].activeSelf);
        Engine.Step(20);
        Assert.False(balls[0].activeSelf);
        Assert.Same(balls[0], WSingleton<YTDD_WObjectPool>.Instance.GetObj("PlayerBall_01"));
        Assert.True(balls[0].activeSelf);
    }
}
