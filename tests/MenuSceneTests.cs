/*
 * Drives the menu scene 1.PlaneShow the way a player does. Open builds a new save, lets a callback
 * change it, reloads GameData from PlayerPrefs and loads the scene. Run feeds text commands
 * (click, tap, drag, key, wait) through Commands.Run, with five frames after each, and ToPlaneShow
 * then presses homeStart to leave the home page. Assertions read the screens' static instance
 * fields, GameState, GameData and PlayerPrefs, so each screen is checked both on screen and in the
 * save.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameState.State;

public class MenuSceneTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this constructor resets, before each test,
    /// statics that an earlier test may have changed.
    /// </summary>
    public MenuSceneTests()
    {
        PlaneShowCamera.isPassengerPlane = true;
        // The home page's popups are the panels' tests: here they have popped already.
        UIPlanShowController.hasPopDailyReward = true;
        UIPlanShowController.hasPopSale = true;
    }

    /// <summary>
    /// Both read the manager's instance at each use, so they follow whichever scene load is
    /// current.
    /// </summary>
    static UIPlanShowController Ctrl => PlaneShowGameManager.instance.uicontroller;
    static PlaneShowCamera Cam => PlaneShowGameManager.instance.planeShowCamera;

    // A new save (past the tutorial unless asked), changed by `save`, then the scene as the game loads it.
    static void Open(System.Action save = null, bool tutorialDone = true)
    {
        Fresh.Start();
        // The tutorial flag is set before the callback, so a callback can still change it, and
        // both happen before GameData.Load so the statics reflect them.
        GameData.setTurtorialDone(tutorialDone);
        save?.Invoke();
        // Load reads the changed PlayerPrefs back into GameData's statics before the scene starts.
        GameData.Load();
        Application.LoadLevel("1.PlaneShow");
        Fresh.Frames(3);
    }

    static void Run(params string[] lines)
    {
        foreach (string l in lines)
        {
            Commands.Run(l);
            // Five frames after each line give a click's effect and any screen swap time to finish
            // before the next command.
            Fresh.Frames(5);
        }
    }

    static void ToPlaneShow(System.Action save = null, bool tutorialDone = true)
    {
        Open(save, tutorialDone);
        Run("click homeStart");
    }

    [Fact]
    public void SceneStartShowsPlanesStartsTheSaleOnceAndPicksTheScreen()
    {
        Open();
        // Four plane bodies are in the scene, two of them at height y = 0.
        Assert.Equal(4, Object.FindObjectsOfType<Renderer>().Count(r => r.name == "body"));
        Assert.Equal(2, Object.FindObjectsOfType<Renderer>().Count(r => r.name == "body" && r.transform.position.y == 0));
        Assert.Equal(new[] { 1, 1 }, new[] { Ctrl.planeManager.showingPassengerPlane, Ctrl.planeManager.showingBattlePlane });
        Assert.True(GameData.readIsStartSale() && GameData.isOnSale && PlayerPrefs.GetInt("isOnSale") == 1);
        // The sale runs for 151200 seconds; the range allows up to ten seconds already taken by
        // the test.
        Assert.InRange(SaleTiming.instance.GetTimeLeft(), 151190, 151200);
        // Starting the sale also sets notification 4, which is stored under this key.
        Assert.True(PlayerPrefs.HasKey("activity.notification4"));
        Assert.True(PlaneShowGameManager.canShowDailyBonus);
        Assert.Equal(S.HomePage, GameState.state);
        Assert.NotNull(UIHomePage.instance);

        // Back from the task preview: the plane show; the sale is not started again, and once over it is off.
        PlayerPrefs.DeleteKey("activity.notification4");
        // Moving the start 151200 seconds into the past makes the sale's whole length elapsed.
        PlayerPrefs.SetString("saleStartTime", (EnergyTiming.Now() - 151200).ToString());
        GameState.preState = S.SelectTask;
        Application.LoadLevel("1.PlaneShow");
        Fresh.Frames(3);
        Assert.Equal(S.PlaneShow, GameState.state);
        Assert.NotNull(UIPlaneShow.instance);
        // An elapsed sale is switched off in the statics and in PlayerPrefs, and its notification
        // is cancelled.
        Assert.False(GameData.isOnSale || PlayerPrefs.GetInt("isOnSale") == 1 || PlayerPrefs.HasKey("activity.notification4"));
    }

    [Fact]
    public void PlaneShowStatsArrowsLowEnergyHintAndRewardVideo()
    {
        ToPlaneShow();
        UIPlaneShow show = UIPlaneShow.instance;
        // Speed is shown as km/h: the max speed times 3.6, cut to an integer, so 50 gives 180km/h.
        Assert.Equal((int)(PlaneData.GetPassengerMaxSpeed(1, 1) * 3.6f) + "km/h", show.speedValue.text);
        Assert.Equal(PlaneData.GetPassengerMaxOil(1, 1).ToString(), show.oilValue.text);
        Assert.Equal(PlaneData.GetPassengerMaxDurability(1, 1).ToString(), show.durabilityValue.text);

        Run("click rightBt");
        Assert.Equal((int)(PlaneData.GetBattleMaxSpeed(1, 1) * 3.6f) + "km/h", show.speedValue.text);
        Assert.Equal(PlaneData.GetBattleMaxDurability(1, 1).ToString(), show.durabilityValue.text);
        // The battle side has no oil value and no further right arrow.
        Assert.False(show.oilValue.gameObject.activeInHierarchy || show.rightBt.gameObject.activeInHierarchy);
        Run("wait 1");
        Assert.False(PlaneShowCamera.isPassengerPlane);
        Run("click leftBt2", "wait 1");
        Assert.True(PlaneShowCamera.isPassengerPlane);
        Assert.True(show.oilValue.gameObject.activeInHierarchy);

        // The reward video pays 2 gold to a new save holding 0; the header shows it and the reward
        // popup follows.
        Run("click btRewardVideo");
        Assert.Equal(2, GameData.readGold());
        Assert.Equal("2", UIPlanShowPublic.instance.goldValue.text);
        Assert.NotNull(UIRewrdPopWindow.instance);
        Assert.True(Ctrl.isShowRewardPopWindow);

        // Under 5 energy the notification hint shows, once a save.
        ToPlaneShow(() => Fresh.SetEnergy(4, 7200, 0));
        Assert.NotNull(UIHintStartNotification.instance);
        Assert.True(Ctrl.isHintStartNotification && GameData.hasHintNotification);
        // With hasHintNotification already saved as true, the same low energy shows no hint.
        Open(() => { Fresh.SetEnergy(4, 7200, 0); GameData.setHasHintNotification(true); });
        Run("click homeStart");
        Assert.Null(UIHintStartNotification.instance);
    }

    [Fact]
    public void TaskWithoutEnergyOpensTheEnergyScreenOnce()
    {
        // With zero energy the task button opens the energy screen instead of checking the planes
        // or loading the task preview.
        ToPlaneShow(() => Fresh.SetEnergy(0, 12000, 0));
        Run("click task");
        Assert.NotNull(UIEnergy.instance);
        Assert.True(Ctrl.isBuyEnergy);
        Assert.False(Ctrl.stateDetect);
        Assert.Equal("1.PlaneShow", Application.loadedLevelName);
    }

    [Fact]
    public void StateDetect_EndsFinishedMaintenanceHintsAtBrokenPlanesElseLoadsTheTask()
    {
        // Maintenance over: ended and repaired before the durability check, so the task preview loads.
        ToPlaneShow(() => { GameData.setIsBattlePlaneMaintaining(1, true); GameData.setBattlePlaneDurability(1, 0); });
        // The task click clears battle plane 1's ended maintenance in both save and statics and
        // refills its durability from 0 to the level-1 maximum.
        Run("click task");
        Assert.False(GameData.readIsBattlePlaneMaintaining(1) || GameData.isBattlePlaneMaintain[0]);
        Assert.Equal(PlaneData.GetBattleMaxDurability(1, 1), GameData.readBattlePlaneDurability(1));
        Assert.Equal("2.TaskPreview", Application.loadedLevelName);
        Assert.Equal(new[] { S.SelectTask, S.SelectTask }, new[] { GameState.state, GameState.preState });

        // Maintenance still running, or no durability: the durability hint, and the check stops.
        foreach (bool maintaining in new[] { true, false })
        {
            // The maintenance end is set 600 seconds ahead, so it is still running at the click;
            // in the other pass the passenger plane has no durability.
            ToPlaneShow(() =>
            {
                if (maintaining)
                {
                    GameData.setIsPassengerPlaneMaintaining(1, true);
                    PlayerPrefs.SetString("passengerMaintainEnd1", (EnergyTiming.Now() + 600).ToString());
                }
                else
                    GameData.setPassengerPlaneDurability(1, 0);
            });
            Run("click task");
            Assert.NotNull(UIHintOnTask.instance);
            Assert.True(Ctrl.isHint);
            // With the hint up, the state detect is off and gestures are disabled, so the scene
            // stays put.
            Assert.False(Ctrl.stateDetect || Ctrl.gesture.enabled);
            // A running maintenance is left in place, not ended.
            Assert.Equal(maintaining, GameData.readIsPassengerPlaneMaintaining(1));
            Assert.Equal("1.PlaneShow", Application.loadedLevelName);
        }
    }

    [Fact]
    public void TapsDragsEscapeAndBack()
    {
        ToPlaneShow();
        // Taps near the top and bottom of the screen leave the close-up off; a tap at mid-height
        // opens it and hides the plane show screen.
        Run("tap 400 60", "tap 400 420");
        Assert.False(Cam.isShowCurrent);
        Run("tap 400 240");
        Assert.True(Cam.isShowCurrent);
        Assert.False(UIPlaneShow.instance.gameObject.activeInHierarchy);

        // A drag turns the close-up by hand (far more than it turns by itself meanwhile).
        Vector3 plane = Ctrl.planeManager.passengerPlanePos, before = Cam.transform.position - plane;
        // A 120-pixel drag swings the camera 100 to 150 degrees around the plane, and
        // auto-rotation stays on.
        Run("drag 300 240 420 240");
        Assert.InRange(Vector3.Angle(before, Cam.transform.position - plane), 100, 150);
        Assert.True(Cam.isAutoRotate);

        Run("key Escape");
        Assert.False(Cam.isShowCurrent);
        Assert.True(UIPlaneShow.instance.gameObject.activeInHierarchy);

        // A swipe toward the battle plane goes there.
        Run("drag 500 240 300 240", "wait 1");
        // After the leftward 200-pixel drag and a second's wait, the battle side shows without its
        // oil value.
        Assert.False(PlaneShowCamera.isPassengerPlane);
        Assert.False(UIPlaneShow.instance.oilValue.gameObject.activeInHierarchy);

        // Escape goes home, but not while a popup is open; back goes home on the passenger side.
        Ctrl.isHint = true;
        Run("key Escape");
        Assert.Equal(S.PlaneShow, GameState.state);
        Ctrl.isHint = false;
        Run("key Escape");
        Assert.Equal(S.HomePage, GameState.state);
        // Back from the battle side also returns to the home page and resets the side to
        // passenger.
        Run("click homeStart", "click back");
        Assert.Equal(S.HomePage, GameState.state);
        Assert.True(PlaneShowCamera.isPassengerPlane);
        Assert.NotNull(UIHomePage.instance);
    }

    [Fact]
    public void HeaderShowsTheSaveAndOpensItsScreens()
    {
        ToPlaneShow(() =>
        {
            GameData.setMoney(300);
            GameData.setGold(7);
            GameData.setExperence(150);
            Fresh.SetEnergy(6, 4800, 0);
        });
        UIPlanShowPublic bar = UIPlanShowPublic.instance;
        // Experience 150 at level 1 crosses the 100 threshold, so the scene levels up to 2 with
        // 150 − 100 = 50 left.
        Assert.Equal(new[] { "300", "7", "2" }, new[] { bar.moneyValue.text, bar.goldValue.text, bar.playerLevel.text });
        Assert.Equal(new[] { 2, 50 }, new[] { GameData.readPlayerLevel(), GameData.readExperence() });
        // The level bar is 100 units wide when full: 100 × 50 / 250 = 20, which show prints as
        // width 20.0.
        Assert.Equal(100f * 50 / PlayerLevel.GetLevelUpExp(2), bar.levelProcess.pixelInset.width, 3);
        Assert.Contains("levelProcess [] width 20.0\n", Fresh.Logged(() => Commands.Run("show")));
        // Six energy shows six grid slots.
        Assert.Equal(6, bar.energy_grid.Count(g => g.activeInHierarchy));
        // 4800 seconds needed reads 01:20:00, allowing up to ten seconds already counted down.
        Assert.Matches("^01:(20:00|19:5[0-9])$", bar.energyTiming.text);

        Run("click energy");
        Assert.NotNull(UIEnergy.instance);
        Run("click settingBack", "click money");
        Assert.True(UIMoney.instance.gameObject.active && !UICoin.instance.gameObject.active);
        // The shop keeps PlaneShow as its previous state, also after switching from money to gold,
        // so shopBack returns there.
        Assert.Equal(new[] { S.Shop, S.PlaneShow }, new[] { GameState.state, GameState.preState });
        Run("click gold");
        Assert.True(UICoin.instance.gameObject.active);
        Assert.Equal(S.PlaneShow, GameState.preState);
        Run("click shopBack");
        Assert.Equal(S.PlaneShow, GameState.state);
        Run("click setting");
        Assert.NotNull(UISetting.instance);
        Run("click settingBack", "click personalInfo");
        Assert.NotNull(UIPersonalInfo.instance);
    }

    [Fact]
    public void EnergyComesBackOneEvery1200SecondsUpToTen()
    {
        // Energy 5 with 2500 seconds passed: two steps of 1200 refill 5 → 7, the time needed drops
        // to 6000 − 2400 = 3600, and the spare 100 seconds carry into the next step.
        ToPlaneShow(() => Fresh.SetEnergy(5, 6000, 2500));
        Assert.Equal(7, GameData.readEnergy());
        Assert.Equal(3600, GameData.readEnergyNeedTime());
        Assert.InRange(EnergyTiming.instance.GetPassedTime(), 100, 101);
        Assert.Equal(7, UIPlanShowPublic.instance.energy_grid.Count(g => g.activeInHierarchy));

        // Less than a refill step passed, but the time left is up: full, every slot shown.
        Fresh.SetEnergy(9, 1000, 1100);
        // Here 1100 seconds are under one 1200-second step but exceed the 1000 still needed, so
        // energy fills to 10.
        Fresh.Frames(6);
        Assert.Equal(10, GameData.readEnergy());
        Assert.Equal(10, UIPlanShowPublic.instance.energy_grid.Count(g => g.activeInHierarchy));

        // A very long absence still stops at 10, zeroes the time needed and hides the countdown.
        Fresh.SetEnergy(8, 2400, 99999);
        Fresh.Frames(6);
        Assert.Equal(new[] { 10, 0 }, new[] { GameData.readEnergy(), GameData.readEnergyNeedTime() });
        Assert.False(UIPlanShowPublic.instance.energyTiming.gameObject.active);
    }

    [Fact]
    public void PersonalInfoShowsTheRecordAndCloses()
    {
        ToPlaneShow(() =>
        {
            GameData.setPlayerLevel(4);
            GameData.setFlyNumber(12);
            GameData.setFlyTime(3725.5f);
            GameData.setSucessNumber(5);
        });
        Run("click personalInfo");
        UIPersonalInfo info = UIPersonalInfo.instance;
        // 3725.5 seconds shows as 1h 2min 5sec (3600 + 120 + 5, fraction dropped); owned planes
        // read 1 of 6 passenger and 1 of 12 battle.
        Assert.Equal(new[] { "4", "12 times", "1h 2min 5sec", "5", "1/6", "1/12", "Pilot\nOfficer" },
            new[] { info.level.text, info.flightNumber.text, info.flightTime.text, info.successNum.text,
                info.ownPassengerPlaneNum.text, info.ownBattlePlaneNum.text, info.title.text });
        // Level 4 maps to icon 3, a copper badge with the 1.1 texture and three stars, as the next
        // test's table also shows.
        Assert.Equal("badge_silver_1.1", info.icon.texture.name);
        Assert.Equal(3, info.star.Count(s => s.gameObject.active));
        // Personal info replaces the plane show screen, and Escape or close brings it back.
        Assert.Null(UIPlaneShow.instance);

        Run("key Escape");
        Assert.Null(UIPersonalInfo.instance);
        Assert.NotNull(UIPlaneShow.instance);
        Run("click personalInfo", "click close");
        Assert.Null(UIPersonalInfo.instance);
        Assert.False(Ctrl.isPersonalInfo);
    }

    [Fact]
    public void BadgeTierAndStarsFollowTheLevelsIcon()
    {
        ToPlaneShow();
        Run("click personalInfo");
        UIPersonalInfo p = UIPersonalInfo.instance;
        // level -> icon: 4 -> 3, 7 -> 5, 11 -> 7, 17 -> 11, 22 -> 14, 29 -> 18
        var cases = new[] {
            (4, 3, p.badeg_coper, p.star_silver, "badge_silver_1.1", 3), (7, 5, p.badeg_coper, p.star_silver, "badge_silver_2.1", 2),
            (11, 7, p.badge_silver, p.star_gold, "badge_silver_1.1", 1), (17, 11, p.badge_silver, p.star_gold, "badge_silver_2.1", 2),
            (22, 14, p.badge_gold, p.star_red, "badge_silver_1.1", 2), (29, 18, p.badge_gold, p.star_red, "badge_silver_2.1", 3) };
        // The cases fit tiers of six icons: positions 1–3 take texture 1.1 and 4–6 texture 2.1,
        // with stars counting 1–3 within each half; icon 11, for example, is position 5, so
        // texture 2.1 with two stars.
        foreach (var (level, icon, badge, star, texture, stars) in cases)
        {
            // Setting the level directly and calling Show recomputes the icon and writes it to
            // playerIcon.
            GameData.player_level = level;
            p.Show();
            Assert.Equal(icon, PlayerPrefs.GetInt("playerIcon"));
            Assert.Equal((badge, texture, stars), (p.icon.color, p.icon.texture.name, p.star.Count(s => s.gameObject.active)));
            Assert.All(p.star, s => Assert.Equal(star, s.color));
        }
    }

    [Fact]
    public void EachScreenTearsDownTheOthers()
    {
        Open();
        PlaneShowGameManager gm = PlaneShowGameManager.instance;
        // Each SetState removes the other screens; one frame passes before each check so the
        // removed screens are gone.
        gm.SetState(S.PlaneShow);
        Fresh.Frames(1);
        Assert.True(UIHomePage.instance == null && UIPlaneShow.instance != null && UIPlanShowPublic.instance != null);
        gm.SetState(S.MyPlane);
        Fresh.Frames(1);
        Assert.True(UIPlaneShow.instance == null && UIMyPlane.instance != null && UIPlanShowPublic.instance != null);
        // BuyEnergy's screen drops the shared header too.
        gm.BuyEnergy();
        Fresh.Frames(1);
        Assert.True(UIMyPlane.instance == null && UIPlanShowPublic.instance == null && UIEnergy.instance != null);
        gm.SetState(S.Shop);
        Fresh.Frames(1);
        // The shop also removes UISettingPublic along with the energy screen.
        Assert.True(UIEnergy.instance == null && UISettingPublic.instance == null && UIShop.instance != null);
        gm.SetState(S.HomePage);
        Fresh.Frames(1);
        // The home page leaves homeStart as the only Button in the scene.
        Assert.Equal(new[] { "homeStart" }, Object.FindObjectsOfType<Button>().Select(b => b.name));
    }

    [Fact]
    public void TutorialTakesTheRightArrowThenTheTask()
    {
        // Logged collects the log written while the steps run, for the analytics lines checked at
        // the end.
        string log = Fresh.Logged(() =>
        {
            ToPlaneShow(tutorialDone: false);
            Assert.True(MonoInstance<TurtorialManager>.instance.isInTurtorial);
            // In the tutorial, task, hanger, personal info, Escape and back all leave the player
            // on the plane show in scene 1.
            Run("click task", "click hanger", "click personalInfo", "key Escape", "click back");
            Assert.Equal(S.PlaneShow, GameState.state);
            Assert.Equal("1.PlaneShow", Application.loadedLevelName);
            // After the right arrow reaches the battle side, back and hanger still keep the plane
            // show; only the task click then loads the task preview.
            Run("click rightBt2", "wait 1", "click back", "click hanger");
            Assert.False(PlaneShowCamera.isPassengerPlane);
            Assert.Equal(S.PlaneShow, GameState.state);
            Run("click task");
        });
        Assert.Equal("2.TaskPreview", Application.loadedLevelName);
        // Finishing the tutorial saves its flag and logs both analytics steps.
        Assert.True(GameData.isTurtorialDone && PlayerPrefs.GetInt("isTurtorialDone") == 1);
        Assert.Contains("flurry: onTutorial 1", log);
        Assert.Contains("flurry: onTutorial 2", log);
    }
}
