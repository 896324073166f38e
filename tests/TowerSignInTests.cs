// The tower game's daily sign-in (streak, the day's diamonds, double after an ad) and the lucky wheel.
using System;
using System.Linq;
using EvriDor.Managers;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using Xunit;

public class TowerSignInTests : TowerGameTest
{
    // The sign-in stand-in keeps the streak and the last date under these keys.
    static void LastSigned(int daysAgo, int streak)
    {
        PlayerPrefs.SetInt("welvabex.sign." + Mode + ".num", streak);
        PlayerPrefs.SetString("welvabex.sign." + Mode + ".date", DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd"));
    }

    [Fact]
    public void FirstSignInDoublesTheFirstDaysDiamondsAfterTheAdAndThenOpensTheWheel()
    {
        Boot();
        Assert.True(UI("MainUI/SignInUI").activeInHierarchy);
        Assert.True(UI("MainUI/signInBtn/signInHint").activeSelf);
        Assert.Equal("x10", UI<Text>("MainUI/SignInUI/Day1/content/diamondNum").text);
        Assert.Equal("x100", UI<Text>("MainUI/SignInUI/Day7/content/diamondNum").text);
        Assert.True(UI("MainUI/SignInUI/signInDoubleBtn").activeSelf);
        Assert.False(UI("MainUI/SignInUI/signInButton").activeSelf);

        // Doubling is the default path. Day one's x10 becomes 20, which is why this total is 10
        // above the 60 that a plain day-one sign-in gives in the next test.
        Click("MainUI/SignInUI/signInDoubleBtn");
        Assert.Equal(70, Diamonds);
        Assert.Equal(1, GameSign.getSignNum(Mode));
        Assert.False(GameSign.isNeedSign(Mode));
        Assert.False(UI("MainUI/SignInUI/closeButton").activeSelf);
        // Waits long enough for the panel to close on its own and the wheel to open. The close
        // button is hidden, so the test cannot close it early.
        Engine.Step(190);
        Assert.False(UI("MainUI/SignInUI").activeSelf);
        Assert.Equal("70", UI<Text>("MainUI/diamondNum").text);
        Assert.False(UI("MainUI/signInBtn/signInHint").activeSelf);
        Assert.True(UI("MainUI/RoundUI").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStreakGrantsItsDaysDiamondsAndAGapOrTheEighthDayStartsOver()
    {
        LastSigned(1, 2);
        Boot();
        Assert.True(UI("MainUI/SignInUI/Day2/tick").activeSelf);
        Assert.False(UI("MainUI/SignInUI/Day3/tick").activeSelf);
        Assert.True(UI("MainUI/SignInUI/Day3/content").activeSelf);
        // The plain button once the double toggle is off.
        UI<Toggle>("MainUI/SignInUI/doubleDiaBtn").isOn = false;
        Assert.True(UI("MainUI/SignInUI/signInButton").activeSelf);
        Click("MainUI/SignInUI/signInButton");
        Assert.Equal(80, Diamonds);
        Assert.Equal(3, GameSign.getSignNum(Mode));

        // A gap of days, or the eighth day after a full week, starts over with the first day's diamonds.
        foreach (int[] last in new[] { new[] { 3, 4 }, new[] { 1, 7 } })
        {
            // Clears the state left by the previous pass, so the prefs written next are the only
            // ones Boot sees.
            Restart();
            LastSigned(last[0], last[1]);
            Boot();
            Assert.False(UI("MainUI/SignInUI/Day1/tick").activeSelf);
            UI<Toggle>("MainUI/SignInUI/doubleDiaBtn").isOn = false;
            Click("MainUI/SignInUI/signInButton");
            Assert.Equal(1, GameSign.getSignNum(Mode));
            Assert.Equal(60, Diamonds);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SignedTodayThePanelStaysShutAndItsButtonOnlyShowsTheDay()
    {
        LastSigned(0, 1);
        Boot();
        Assert.False(UI("MainUI/SignInUI").activeSelf);
        Click("MainUI/signInBtn");
        Assert.True(UI("MainUI/SignInUI").activeSelf);
        Assert.False(UI<Button>("MainUI/SignInUI/signInDoubleBtn").interactable);
        Click("MainUI/SignInUI/closeButton");
        Assert.False(UI("MainUI/SignInUI").activeSelf);
        // Unlike a fresh sign-in, closing the panel here does not chain into the wheel.
        Assert.False(UI("MainUI/RoundUI").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // Spins the wheel with the lottery button and waits for it to stop; returns the prize text.
    static string Spin()
    {
        Click("MainUI/RoundUI/lotteryBtn");
        // The button stays disabled while the wheel turns, so a second click cannot start another
        // spin.
        Assert.False(UI<Button>("MainUI/RoundUI/lotteryBtn").interactable);
        Engine.Step(185);
        Assert.True(UI("MainUI/RoundUI/hintText").activeSelf);
        return UI<Text>("MainUI/RoundUI/hintText").text;
    }

    [Fact]
    public void TheWheelSpinsFreeOnceADayThenAfterAnAdAndGivesEachPrize()
    {
        LastSigned(0, 1);
        Boot();
        Click("MainUI/roundBtn");
        Assert.True(UI("MainUI/RoundUI").activeSelf);
        Assert.Equal("choose_skin_Tennis", UI<Image>("MainUI/RoundUI/dial/skin1").sprite.name);
        Assert.Equal("choose_skin_Basketball", UI<Image>("MainUI/RoundUI/dial/skin2").sprite.name);
        Spin();
        // The free spin sets the daily counter to zero and records today's day of month, so the
        // wheel's next spin needs an ad.
        Assert.Equal(0, PlayerPrefs.GetInt("LotteryFrequency"));
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("Day"));

        var prizes = new System.Collections.Generic.HashSet<string>();
        var lit = new System.Collections.Generic.HashSet<int>();
        // Seeds the random generator differently on each pass until all six lights have come up,
        // giving up after 60 seeds.
        for (int seed = 0; seed < 60 && lit.Count < 6; seed++)
        {
            UnityEngine.Random.InitState(seed);
            int before = Diamonds;
            // The two prize skins on offer are the first two skins, skipping index 0, whose unlock
            // flag is still 0. A skin prize must be one of them.
            string[] trials = YTDD_SkinData.skinName.Skip(1).Where(s => PlayerPrefs.GetInt("SkinUnlockShow_" + s) == 0).Take(2).ToArray();
            string hint = Spin();
            prizes.Add(hint);
            // Single also checks that exactly one light is on when the wheel stops.
            lit.Add(Enumerable.Range(1, 6).Single(i => UI("MainUI/RoundUI/lights/light" + i).activeSelf));
            if (hint.EndsWith("钻石"))
            {
                // Drops the four leading and two trailing characters. For "恭喜获得100钻石", of length
                // 9, Substring(4, 3) gives "100".
                int amount = int.Parse(hint.Substring(4, hint.Length - 6));
                Assert.Equal(before + amount, Diamonds);
                Assert.Equal(Diamonds.ToString(), UI<Text>("MainUI/diamondNum").text);
            }
            else
            {
                string skin = hint.Substring("恭喜获得限时皮肤".Length);
                Assert.Contains(skin, trials);
                Assert.Equal(1, PlayerPrefs.GetInt("SkinUnlockShow_" + skin));
                // The trial skin's expiry must be just about an hour away or more.
                Assert.True(DateTime.Parse(PlayerPrefs.GetString("LimitSkin_" + skin)) > DateTime.Now.AddMinutes(59));
                Assert.Equal(before, Diamonds);
                // The wheel offers the next trial skins a moment later.
                Engine.Step(100);
                Assert.NotEqual("choose_skin_" + skin, UI<Image>("MainUI/RoundUI/dial/skin1").sprite.name);
            }
            Engine.Step(100);
        }
        // Ordinal order puts "100" before "10": at the seventh character, '0' sorts below the
        // first character of the trailing text.
        Assert.Equal(new[] { "恭喜获得100钻石", "恭喜获得10钻石", "恭喜获得20钻石", "恭喜获得50钻石" },
            prizes.Where(p => p.EndsWith("钻石")).OrderBy(p => p, StringComparer.Ordinal).ToArray());
        Assert.Equal(6, lit.Count);
        Click("MainUI/RoundUI/closeBtn");
        Assert.False(UI("MainUI/RoundUI").activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
