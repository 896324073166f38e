// The shared helpers, each through the call that the game makes.
using System.Collections.Generic;
using EvriDor;
using EvriDor.Pool;
using EvriDor.Tools;
using UnityEngine;
using Xunit;

public class HelperTests : EngineTest
{
    [Fact]
    public void HexTurnsIntoAColourAndBack()
    {
        // Six hex digits carry no alpha: red is 0x9A/255, about 0.604, green 0x3C/255, about
        // 0.235, and alpha is 1, which RGBToHex writes back as FF. The comparison uses three
        // decimals because byte/255 floats are not exact.
        Color c = ColorFormat.HexToRGB("9A3C26");
        Assert.Equal(0x9A / 255f, c.r, 3);
        Assert.Equal(0x3C / 255f, c.g, 3);
        Assert.Equal(1f, c.a, 3);
        Assert.Equal("9A3C26FF", ColorFormat.RGBToHex(c));
    }

    [Fact]
    public void PolygonsAreCutIntoTrianglesWhateverTheirWinding()
    {
        // A unit square gives two triangles, six indices, that use all four vertices. Reversed
        // into the other winding it still gives six, and two coincident points give none.
        var square = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
        int[] triangles = Triangulator.Triangulate(square);
        Assert.Equal(6, triangles.Length);
        Assert.Equal(new[] { 0, 1, 2, 3 }, new SortedSet<int>(triangles));
        System.Array.Reverse(square);
        Assert.Equal(6, Triangulator.Triangulate(square).Length);
        Assert.Empty(Triangulator.Triangulate(new[] { Vector2.one, Vector2.one }));
    }

    [Fact]
    public void TimesAreFormattedAndConverted()
    {
        // 65000 ms is 1 min 5 s, so "01:05"; 750000 ms is 12 min 30 s, so "12:30". 3725000 ms is
        // 3725 s, or 1 h 2 min 5 s, written unpadded with a trailing colon as "1:2:5:".
        Assert.Equal("01:05", TimeUtil.FormatMillisecondToMinuteSecondStr(65000));
        Assert.Equal("00:00", TimeUtil.FormatMillisecondToMinuteSecondStr(0));
        Assert.Equal("12:30", TimeUtil.FormatMillisecondToMinuteSecondStr(750000));
        Assert.Equal("1:2:5:", TimeUtil.FormatMillisecondToSecondStr(3725000));
        var old = new System.DateTime(2026, 1, 1, 10, 0, 0);
        // TimeDiff takes the later time first and returns milliseconds: 65 s apart gives 65000.
        Assert.Equal(65000, TimeUtil.TimeDiff(old.AddSeconds(65), old));
        long stamp = TimeUtil.GetTimeStamp();
        // A stamp converted back must land within two seconds of DateTime.Now, so GetTimeStamp and
        // GetUnixDateTime agree with local time on unit and zone.
        Assert.InRange((TimeUtil.GetUnixDateTime(stamp) - System.DateTime.Now).TotalSeconds, -2, 2);
        // Combine joins its parts with forward slashes.
        Assert.Equal("Assets/Data/a.json", IOUtil.Combine("Assets", "Data", "a.json"));
    }

    [Fact]
    public void SuffixAndPrefixChecksWorkEitherWay()
    {
        Assert.True(StringTools.CustomEndsWith("player.prefab", ".prefab"));
        // "bc" against "abc" is true, so the check also passes when the second string ends with
        // the first, not only the other way round.
        Assert.True(StringTools.CustomEndsWith("bc", "abc"));
        Assert.False(StringTools.CustomEndsWith("player.prefab", ".png"));
        Assert.True(StringTools.CustomStartsWith("Assets/Res", "Assets"));
        Assert.False(StringTools.CustomStartsWith("Assets", "Res"));
    }

    [Fact]
    public void ListsLoseTheirDuplicatesAndTakeAdditionsAtTheEnd()
    {
        var list = new List<string> { "a", "b", "a", "c", "b" };
        // Snake_Distinct works in place: five items with a and b repeated become three. Their
        // order is not asserted, so they are compared as sorted sets.
        list.Snake_Distinct();
        Assert.Equal(3, list.Count);
        Assert.Equal(new SortedSet<string> { "a", "b", "c" }, new SortedSet<string>(list));
        // Snake_AddList appends even an item already in the list: indexes 3 and 4 hold d and then
        // a.
        list.Snake_AddList(new List<string> { "d", "a" });
        Assert.Equal(new[] { "d", "a" }, list.GetRange(3, 2));
    }

    [Fact]
    public void ASeedGivesTheSameDrawsAgain()
    {
        // Reseeding with 42 repeats the same three draws; GetRandom(1, 4) stays within 1 to 3, so
        // its upper bound is exclusive.
        RandomUtil.SetSeed(42);
        var first = new[] { RandomUtil.GetRandom(1, 4), RandomUtil.GetRandom(100), RandomUtil.GetRandom() };
        RandomUtil.SetSeed(42);
        Assert.Equal(first, new[] { RandomUtil.GetRandom(1, 4), RandomUtil.GetRandom(100), RandomUtil.GetRandom() });
        Assert.InRange(first[0], 1, 3);
    }

    [Fact]
    public void ChildrenAreFoundTwoLevelsDownButNotDeeper()
    {
        // The chain is Canvas, Panel, Button, Deep. FindTheChildNode finds Button two levels below
        // the root both by name and by the path "Panel/Button", but Deep, three levels down, comes
        // back null.
        var root = new GameObject("Canvas");
        var panel = new GameObject("Panel");
        var button = new GameObject("Button");
        var deep = new GameObject("Deep");
        panel.transform.SetParent(root.transform);
        button.transform.SetParent(panel.transform);
        deep.transform.SetParent(button.transform);
        Assert.Same(button.transform, UnityHelper.FindTheChildNode(root, "Button"));
        Assert.Same(button.transform, UnityHelper.FindTheChildNode(root, "Panel/Button"));
        Assert.Null(UnityHelper.FindTheChildNode(root, "Deep"));
    }

    /// <summary>
    /// Holds one field each of string, int, long, float and bool, the kinds PlayerPrefsExtend is
    /// tested to save.
    /// </summary>
    public class Profile
    {
        public string name;
        public int level;
        public long coins;
        public float volume;
        public bool sound;
    }

    [Fact]
    public void AnObjectIsSavedToPrefsAndRebuiltUnlessAKeyIsMissing()
    {
        PlayerPrefsExtend.Save("profile", new Profile { name = "Ann", level = 3, coins = 7, volume = 0.5f });
        Profile back = PlayerPrefsExtend.GetValue<Profile>("profile");
        Assert.Equal("Ann", back.name);
        Assert.Equal(3, back.level);
        Assert.Equal(7L, back.coins);
        Assert.Equal(0.5f, back.volume);
        // The volume field is kept under the key profile.volume. Deleting that one key makes the
        // whole load return null, as does a prefix that was never saved.
        PlayerPrefs.DeleteKey("profile.volume");
        Assert.Null(PlayerPrefsExtend.GetValue<Profile>("profile"));
        Assert.Null(PlayerPrefsExtend.GetValue<Profile>("nobody"));
    }

    [Fact]
    public void AMissingNameACountPastIntAndAFlagAreSavedAndRebuilt()
    {
        // A null name comes back as "". The coin count 5000000000 is past int.MaxValue
        // (2147483647) and survives, so the long is not narrowed; sound true survives too.
        PlayerPrefsExtend.Save("profile", new Profile { level = 3, coins = 5000000000L, sound = true });
        Profile back = PlayerPrefsExtend.GetValue<Profile>("profile");
        Assert.Equal("", back.name);
        Assert.Equal(3, back.level);
        Assert.Equal(5000000000L, back.coins);
        Assert.True(back.sound);
    }

    [Fact]
    public void AClearingBallGoesBackToThePoolEachTimeItIsTaken()
    {
        YTDD_WObjectPool pool = WSingleton<YTDD_WObjectPool>.Instance;
        var ball = new GameObject("PlayerBall_01");
        ball.AddComponent<PoolClearBall>();
        // A lone ball is inactive after 190 frames. Once GetObj hands the same object out again,
        // PoolClearBall clears it after a further 190 frames.
        Engine.Step(190);
        Assert.False(ball.activeSelf);
        Assert.Same(ball, pool.GetObj("PlayerBall_01"));
        Engine.Step(190);
        Assert.False(ball.activeSelf);
    }

    [Fact]
    public void ActionsQueuedFromAWorkerStillRunAfterOneThrows()
    {
        var ran = new List<string>();
        // init runs before any action is queued. Both actions are queued from a worker thread and
        // wait until the main thread's steps run them.
        LyThread.init();
        System.Threading.Tasks.Task.Run(() =>
        {
            LyThread.runOnAppMainThread(() => throw new System.InvalidOperationException("bad action"));
            LyThread.runOnAppMainThread(() => ran.Add("next"));
        }).Wait();
        // The throwing action's message is logged, and the action queued after it still runs.
        Assert.Contains("bad action", Logged(() => Engine.Step(15)));
        // An action queued after the throw also runs, so the queue keeps working.
        System.Threading.Tasks.Task.Run(() => LyThread.runOnAppMainThread(() => ran.Add("later"))).Wait();
        Engine.Step(15);
        LyThread.setRunOnMainThreadFunc(null);
        Assert.Equal(new[] { "next", "later" }, ran);
    }

    [Fact]
    public void CsvRowsAreKeyedByTheirFirstCellWithNameAndTypeRows()
    {
        string[] names = null, types = null;
        // The first row is not returned; names come from the second row and types from the third.
        // Data rows are keyed by their first cell and survive the empty line before them; column 1
        // is hp and column 2 is speed.
        var rows = CSVReader.Instance.LoadFile("ID,Hp,Speed\nid,hp,speed\nstring,int,float\n\n1,30,2.5\n2,x,y\n", ref names, ref types);
        Assert.Equal(new[] { "id", "hp", "speed" }, names);
        Assert.Equal(new[] { "string", "int", "float" }, types);
        Assert.Equal(30, CSVReader.Instance.GetInt(rows, "1", 1));
        Assert.Equal(2.5f, CSVReader.Instance.GetFloat(rows, "1", 2));
        // The cell "x" does not parse as an int, so GetInt gives -1 while GetString returns the
        // raw "x".
        Assert.Equal(-1, CSVReader.Instance.GetInt(rows, "2", 1));
        Assert.Equal("x", CSVReader.Instance.GetString(rows, "2", 1));
        // Instance returns the same object on each read.
        Assert.Same(CSVReader.Instance, CSVReader.Instance);
    }
}
