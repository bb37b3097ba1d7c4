/*
 * Tests the oil gauge, the oil purchase panel, oil use and refill, and the gift rewards in free
 * mode. The user's gameOil is set directly and read back through the gauge text, the fill amount
 * and OilAdder's refill timer. Output swaps Console.Out for a StringWriter while an action runs
 * and restores the old writer in a finally block, so lines written to the console during the
 * action can be asserted even if the action throws. The gift tests seed UnityEngine.Random to
 * check that every weighted band can be reached.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OilGiftTests
{
    static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void OilGaugeShowsPercentAndRefillTimeWarnsWhenLowAndBuyOilPausesUntilClosed()
    {
        Play.EnterFreeMode();
        Play.User.gameOil = 40;
        Play.Do("wait 0.5");
        // 40 oil shows as 40%, a 0.4 fill and a 05:00 refill timer, with no warning at this level.
        Assert.Equal("40%", Play.Text("OilPercent"));
        Assert.Equal("05:00", Play.Text("OilTime"));
        Assert.Equal(0.4f, Play.Get<UnityEngine.UI.Image>("OilGauge").fillAmount, 2);
        Assert.Null(Play.Find("OilWarning"));

        Play.User.gameOil = 5;
        // At 5 oil the warning shows, and the log holds its sound and a vibration.
        string log = Output(() => Play.Do("wait 0.5"));
        Assert.NotNull(Play.Find("OilWarning"));
        Assert.Contains("[MasterAudio] play OilWarning", log);
        Assert.Contains("[Handheld] vibrate", log);

        // The purchase panel stops time. A watched ad adds 30, an unpaid buy adds nothing, and a
        // paid buy fills the tank to 100; closing restores time scale 1 and shows the bought flag.
        Play.Do("OilPanel OnBuyOil", "wait 0.2");
        Assert.NotNull(Play.Find("OilAddCanvas(Clone)"));
        Assert.Equal(0, Time.timeScale);
        float oil = Play.User.gameOil;
        Play.Do("OilAddCanvas(Clone) OnWatchAd", "OilAddCanvas(Clone) OnRealMoneyBuy");
        Assert.Equal(oil + 30, Play.User.gameOil, 3);
        ZallalinSDK.Instance().billingPaysForTest = true;
        Play.Do("OilAddCanvas(Clone) OnRealMoneyBuy");
        Assert.Equal(100, Play.User.gameOil);
        Play.Do("OilAddCanvas(Clone) Close", "wait 0.5");
        Assert.Null(Play.Find("OilAddCanvas(Clone)"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Get<UnityEngine.UI.Image>("OilBoughtFlag").enabled);
    }

    [Fact]
    public void EndlessOilShowsTheInfinityImageInsteadOfThePercent()
    {
        Play.EnterFreeMode();
        PlayerPrefs.SetInt("ForEverOil", 1);
        // ForEverOil is set before OnReset reloads the level, and the reloaded gauge is expected
        // to show the infinity image instead of the percent.
        Play.Do("CarParkGameRule OnReset", "wait 1");
        Assert.True(Play.Get<UnityEngine.UI.Image>("OilForever").enabled);
        Assert.False(Play.Get<UnityEngine.UI.Text>("OilPercent").enabled);
    }

    [Fact]
    public void TheWarningComesBelowTheLimitOnlyWhileDriving()
    {
        Play.EnterFreeMode();
        OiShowlPanel panel = Play.Get<OiShowlPanel>("OilPanel");
        // The limit is inclusive: 6 gives no warning and 5 does. After leaving to the menu, oil
        // may refill and the warning is off even at 5.
        Play.User.gameOil = 6;
        Assert.False(panel.CheckWarningFlag());
        Play.User.gameOil = 5;
        Assert.True(panel.CheckWarningFlag());
        Play.Do("CarParkGameRule OnMenu", "wait 1");
        Assert.True(OilAdder.GetSington().CanUpdateOil());
        Assert.False(panel.CheckWarningFlag());
    }

    [Fact]
    public void ALevelUsesOilWhileTimeRunsAndTheTankRefillsAfterIt()
    {
        Play.EnterFreeMode();
        Play.User.gameOil = 50;
        // Driving uses oil, 50 down to 49 in five seconds. While paused, oil holds at 49 to one
        // decimal place, and after resuming it stops at 0 rather than going below.
        Play.Do("wait 5");
        Assert.Equal(49, Play.User.gameOil, 3);
        Play.Do("CarParkGameRule ShowPause", "wait 1");
        Assert.Equal(49, Play.User.gameOil, 1);
        Play.User.gameOil = 0.1f;
        Play.Do("CarParkGameRule HidePause", "wait 1");
        Assert.Equal(0, Play.User.gameOil);

        Play.User.gameOil = 50;
        // Outside a level the tank refills: when remainAddoilTime runs out, 10 oil is added (50 to
        // 60) and the timer restarts near 300 s. WatchADsdPlayerLife(60) from 60 stops at 100.
        Play.Do("CarParkGameRule OnLevelSelect", "wait 1");
        OilAdder adder = OilAdder.GetSington();
        adder.remainAddoilTime = 1;
        Play.Do("wait 1.5");
        Assert.Equal(60, Play.User.gameOil, 3);
        Assert.True(adder.remainAddoilTime > 299);
        Assert.Equal("60%", Play.Text("OilPercent"));
        adder.WatchADsdPlayerLife(60);
        Assert.Equal(100, Play.User.gameOil);
    }

    [Fact]
    public void GiftGivesTheFirstTimeRewardOnceThenAWeightedReward()
    {
        Play.EnterFreeMode();
        // The first gift pays +5000 (1000 to 6000 after 1.5 s) and does so only once. Later gifts
        // give 2000, 4000 or 6000 money, or oil above 69, but never 5000 again.
        Play.Do("Gift InvokeRandomAction");
        Assert.Equal("+5000", Play.Text("MoneyReward"));
        Play.Do("wait 1.5");
        Assert.Equal(6000, Play.User.money);

        Play.Do("CarParkGameRule OnReset", "wait 1");
        Play.User.gameOil = 10;
        Play.Do("Gift InvokeRandomAction", "wait 1.5");
        int gained = Play.User.money - 6000;
        Assert.True(gained == 2000 || gained == 4000 || gained == 6000 || Play.User.gameOil > 69);
        Assert.NotEqual(5000, gained);
    }

    [Fact]
    public void EachDrawFallsInItsOwnWeightBand()
    {
        Play.EnterFreeMode();
        FlyRewards gift = Play.Get<FlyRewards>("Gift");
        // The band starts are 0, 0.25, 0.65, 0.8 and 0.95. Each seed is set twice so that
        // GetRandomActionIndex sees the same first value as draw; the test relies on that method
        // taking one Random.Range(0, 1) and returning the band that holds it. Across 200 seeds,
        // all five bands must be hit.
        Assert.Equal(new[] { 0f, 0.25f, 0.65f, 0.8f, 0.95f }, gift.actionRateList.ConvertAll(band => (float)Math.Round(band.x, 3)));
        bool[] hit = new bool[5];
        for (int seed = 0; seed < 200; seed++)
        {
            UnityEngine.Random.InitState(seed);
            float draw = UnityEngine.Random.Range(0f, 1f);
            UnityEngine.Random.InitState(seed);
            int index = gift.GetRandomActionIndex();
            Assert.True(gift.actionRateList[index].x <= draw && draw < gift.actionRateList[index].y);
            hit[index] = true;
        }
        Assert.All(hit, Assert.True);
    }

    [Fact]
    public void RewardAdButtonShowsItsStateAndWatchingGivesTheReward()
    {
        Play.EnterFreeMode();
        // ZallalinSDK.IsRewardAdReady always returns true, and the test expects the button to show
        // its available state. Watching pays 5000, the same amount as the first gift.
        Assert.NotNull(Play.Find("AdAvailable"));
        Assert.Null(Play.Find("AdUnavailable"));
        Play.Do("GiftAdButton OnClickWatchVideo", "wait 1.5");
        Assert.Equal(6000, Play.User.money);
    }
}
