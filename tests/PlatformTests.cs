/*
 * Tests Platform's static calls and the callbacks it receives in a scene: the launch wait,
 * notifications, stored coins and money, the daily bonus, the time-limited offer, reward videos,
 * purchases and the video button. Every test first resets the world through Fresh.Start, so prefs
 * and game data begin empty. Init then calls Platform.init, while InScene loads the menu scene and
 * hands back its Platform object. The launch test instead runs the player as a child dotnet
 * process with its own prefs file and scripts it through standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// Platform through the Android activity and ad SDK stand-ins, as the game calls them.
// Platform.init() runs once a process, so each test calls it (a no-op after the first) and measures changes, not absolutes.
public class PlatformTests
{
    /// <summary>
    /// Prefs are wiped before init, so stored values such as the bonus date and the offer start
    /// begin from an empty save.
    /// </summary>
    static void Init()
    {
        Fresh.Start();
        Platform.init();
    }

    /// <summary>
    /// Five frames let the scene's objects start; indexing the first Platform found throws if the
    /// scene holds none.
    /// </summary>
    static Platform InScene()
    {
        Fresh.Start();
        Application.LoadLevel("1.PlaneShow");
        Fresh.Frames(5);
        return Object.FindObjectsOfType<Platform>()[0];
    }

    [Fact]
    public void InitConnectsTheActivityWithALaunchWait()
    {
        Init();
        Assert.NotNull(Platform.currentActivity);

        // The player as started: the launch waits out the 5 s of fake loading, then hides it.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
            { RedirectStandardInput = true, RedirectStandardOutput = true };
        // A per-process file keeps the child's save apart from the tests' own prefs file.
        start.Environment["PLAYERPREFS"] = Path.Combine(Path.GetTempPath(), "launch-" + Environment.ProcessId + ".prefs");
        using Process player = Process.Start(start);
        // "mark" is not a command, so its error line stamps the 4.9 s point in the output; the
        // later pattern requires the hidden-loading line to come after it, within the last 0.2 s.
        player.StandardInput.Write("wait 4.9\nmark\nwait 0.2\n");
        // Closing input ends the script, letting the player finish and ReadToEnd return.
        player.StandardInput.Close();
        string output = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        Assert.Contains("lanuchWaitTime:5\n", output);
        Assert.Matches("unknown command: mark\n(.*\n)*activity: fake loading hidden", output);
    }

    [Fact]
    public void NotificationsAreSetAndCancelled()
    {
        Init();
        string log = Fresh.Logged(() =>
        {
            Platform.setNotification(3, false, 60, "Plane", Platform.notification[3]);
            Platform.setNotification(4, false, 90, "Plane", Platform.notification[4]);
            Platform.cancleNotification(4);
        });
        Assert.Contains(Platform.notification[3], log);
        Assert.Contains("4 cancelled", log);
        // Cancelling all must reach id 3, which was still set after only 4 was cancelled.
        Assert.Contains("3 cancelled", Fresh.Logged(Platform.cancleAllNotification));
    }

    [Fact]
    public void CoinsAndMoneyAreStored()
    {
        Init();
        Assert.True(Platform.saveCoins(123));
        Assert.True(Platform.saveMoney(4567));
        Assert.Equal(123, Platform.readCoins());
        Assert.Equal(4567, Platform.readMoney());
    }

    [Fact]
    public void DailyBonusIsTakenOnceADay()
    {
        Init();
        // With no stored bonus date, today's bonus is open and counts as day 1; taking it closes
        // it but keeps the day at 1.
        Assert.True(Platform.canShowDailyBonus());
        Assert.False(Platform.hasGetTodayBonus());
        Assert.Equal(1, Platform.getDailyBonusDay());
        Platform.setDailyBonusDay();
        Assert.False(Platform.canShowDailyBonus());
        Assert.True(Platform.hasGetTodayBonus());
        Assert.Equal(1, Platform.getDailyBonusDay());
    }

    [Fact]
    public void OfferCountsDownUntilCompleted()
    {
        Init();
        Platform.startTimeLimitedOffer();
        // At 30 frames a second this runs 60 frames.
        Fresh.Seconds(2);
        // 86400 s is 24 hours; 2 s gone leaves 86398, with room for clock rounding.
        Assert.InRange(Platform.getRemainLimitedTime(), 86396, 86398);
        Platform.completeCurrentTimeLimitedOffer();
        Assert.Equal(-1, Platform.getRemainLimitedTime());

        // Started again after an old one: the next launch reads a whole new 24 hours.
        PlayerPrefs.SetString("activity.offerStart", DateTime.Now.AddDays(-2).ToString("o"));
        Platform.startTimeLimitedOffer();
        Assert.InRange(Platform.currentActivity.Call<int>("internalGetRemainLimitedTime"), 86398, 86400);
    }

    [Fact]
    public void RewardVideoPaysByTheOpenPage()
    {
        InScene();
        UIPlanShowController ui = PlaneShowGameManager.instance.uicontroller;
        int gold = GameData.gold;
        // The plane show page is open, so the video pays 2 gold and opens the reward popup.
        Platform.playRewardVideo();
        Assert.Equal(gold + 2, GameData.gold);
        Assert.True(ui.isShowRewardPopWindow);
        Assert.NotNull(UIRewrdPopWindow.instance);

        PlaneShowGameManager.instance.BuyEnergy();
        Fresh.Frames(2);
        Fresh.SetEnergy(5, 6000, 0);
        Platform.playRewardVideo();
        Assert.Equal(6, GameData.readEnergy());
        // 6000 s less 20 minutes (1200 s) is 4800; the lower bound allows one second ticking.
        Assert.InRange(GameData.readEnergyNeedTime(), 4799, 4800);

        ui.BuyMoney();
        Fresh.Frames(2);
        int money = GameData.money;
        Platform.playRewardVideo();
        Assert.Equal(money + 200, GameData.money);
        // Gold unchanged shows the money page's video paid money only.
        Assert.Equal(gold + 2, GameData.gold);
    }

    [Fact]
    public void PurchasesPayGoldOrMoneyAndMostEndAds()
    {
        Platform p = InScene();
        int gold = GameData.gold, money = GameData.money;
        Platform.showFeatureView(FeatureViewPosType.MIDDLE);
        // product_1 adds 40 gold with ads kept, product_8 adds 26000 money and ends ads, and
        // product_2 lifts the total to 144 gold, so 104 more.
        p.onPurcaseSuccess("product_1");
        Assert.Equal(gold + 40, GameData.gold);
        Assert.False(Platform.getAdFree());
        Assert.True(Adunion4Unity.Instance.isBannerShowing);
        p.onPurcaseSuccess("product_8");
        Assert.Equal(money + 26000, GameData.money);
        Assert.True(Platform.getAdFree());
        Assert.False(Adunion4Unity.Instance.isBannerShowing);
        p.onPurcaseSuccess("product_2");
        Assert.Equal(gold + 144, GameData.gold);
        // Reloading from prefs proves both totals were saved, not only held in memory.
        GameData.Load();
        Assert.Equal(gold + 144, GameData.gold);
        Assert.Equal(money + 26000, GameData.money);
    }

    [Fact]
    public void VideoButtonIsAlwaysPressable()
    {
        Platform p = InScene();
        // Clearing the flag first makes the assertion show that setVideoButton("0") sets it.
        GameData.canPressVedioReward = false;
        p.setVideoButton("0");
        Assert.True(GameData.canPressVedioReward);
    }
}
