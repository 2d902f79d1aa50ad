/*
 * Plays the mission scene through text commands. Load starts a new save, sets TaskData's static
 * task choice and loads 3.Game, and TakeOff adds a four-second run, the flyUp tap and seven more
 * seconds. Click runs one extra frame after a button, and Until steps the player loop frame by
 * frame until a condition holds or the frame limit runs out, then asserts it. Tests move the
 * plane, clocks and statics directly to reach a case quickly.
 */
using System;
using UnityEngine;
using Xunit;

// The mission scene (3.Game) as the task preview scene starts it, played through the HUD and the pause menu.
public class MissionSceneTests
{
    public MissionSceneTests()
    {
        // A finished mission leaves gameOver true and the pause menu leaves timeScale 0; both are
        // static, so each test resets them.
        GameManager.gameOver = false;
        Time.timeScale = 1;
    }

    static BattlePlane Plane => BattlePlane.instance;

    static void Load(int task, bool passenger = false)
    {
        Fresh.Start();
        TaskData.isPassengerTask = passenger;
        TaskData.currentBattleTask = task;
        TaskData.currentPassengerTask = 0;
        Application.LoadLevel("3.Game");
        Fresh.Frames(3);
    }

    // Fly-up tapped on the runway at flying speed: the plane climbs away and is handed to the player.
    static void TakeOff(int task)
    {
        Load(task);
        Commands.Run("wait 4");
        Commands.Run("click flyUp");
        Commands.Run("wait 7");
    }

    static void Click(string name)
    {
        Commands.Run("click " + name);
        // The extra frame lets the button's handler run before the caller's next command or
        // assertion.
        PlayerLoop.Frame();
    }

    static void Until(Func<bool> done, int maxFrames)
    {
        // Stops early once done holds; after maxFrames without it, the final assertion fails the
        // test.
        for (int i = 0; i < maxFrames && !done(); i++)
            PlayerLoop.Frame();
        Assert.True(done());
    }

    [Fact]
    public void TakeOffClimbsWhenFlyUpTappedInTimeElseFallsIntoTheSea()
    {
        TakeOff(0);
        Assert.True(Plane.isControlled);
        Assert.False(Plane.isAutoMove);
        Assert.InRange(Plane.transform.position.y, 30, 60);
        // Control is handed over with the heading straight along the z axis.
        Assert.Equal(0, Plane.transform.eulerAngles.y, 1);

        Load(0);
        // Without the flyUp tap the plane leaves the runway, sinks to sea level or below and is
        // destroyed within 12 seconds.
        Commands.Run("wait 12");
        Assert.False(Plane.gameObject.active);
        Assert.True(Plane.isExitRunway && !Plane.isFlySuccess);
        Assert.True(Plane.transform.position.y <= 0);
        Assert.Equal(GameManager.FailReason.PlaneDestroy, GameManager.instance.failReason);
    }

    [Fact]
    public void FlightSteersBySticksOrTiltChangesSpeedAndViewAndCrashesAtSea()
    {
        TakeOff(0);
        Commands.Run("press stickLeft");
        Commands.Run("wait 1");
        // Holding the left stick rolls the plane 10 to 75 degrees and swings its heading just
        // below 360, a turn to the left.
        Assert.True(Plane.isTurn && Plane.direct_control.x == -1);
        Assert.InRange(Plane.transform.eulerAngles.z, 10, 75);
        Assert.InRange(Plane.transform.eulerAngles.y, 300, 359.5f);
        Commands.Run("release");
        Commands.Run("wait 3");
        Assert.False(Plane.isTurn);
        // Once released, the roll returns to level within three seconds.
        Assert.Equal(0, Plane.transform.eulerAngles.z, 1);

        // Tilt steering works only in tilt mode; the climb stops at the height limit.
        Commands.Run("tilt 0 0.5");
        Commands.Run("wait 1");
        // With gravity control off, a tilt of 0.5 leaves the vertical input at 0.
        Assert.Equal(0, Plane.direct_control.y);
        GameData.isGravityContrl = true;
        float y = Plane.transform.position.y;
        Commands.Run("wait 1");
        // Turned on mid-flight, the same tilt climbs more than 5 units in a second.
        Assert.True(Plane.transform.position.y > y + 5);
        Commands.Run("tilt 0 0");
        Plane.transform.position = new Vector3(0, 2500, 1000);
        Plane.transform.eulerAngles = Vector3.zero;
        // Put level at 2500, the plane comes back below 2001 within 50 frames.
        Until(() => Plane.transform.position.y < 2001, 50);
        Vector3 p = Plane.transform.position;
        // The shadow sits straight below the plane at y = 0, but its renderer is off at this
        // height.
        Assert.Equal(new Vector3(p.x, 0, p.z), Plane.shadow.transform.position);
        Assert.False(Plane.shadow.renderer.enabled);

        Click("speedUp");
        Commands.Run("wait 2");
        // Two seconds after speedUp reach maxFlySpeed, and three after speedDown reach
        // minFlyspeed.
        Assert.Equal(Plane.maxFlySpeed, Plane.fly_speed);
        Click("speedDown");
        Commands.Run("wait 3");
        Assert.Equal(Plane.minFlyspeed, Plane.fly_speed);

        Click("view");
        // One press of view moves from view 1 to 2 and relabels the button.
        Assert.Equal(2, GameManager.instance.battleCamera.switchVision);
        Assert.Equal("View 2", GameObject.Find("view").guiText.text);

        Plane.transform.position = new Vector3(0, 30, 1000);
        Commands.Run("tilt 0 -0.5");
        // Nose-down from 30 units up, the plane hits the sea within three seconds; the wreck
        // leaves Explode and Smoke objects and the camera returns to view 1.
        Commands.Run("wait 3");
        Assert.False(Plane.gameObject.active);
        Assert.NotNull(GameObject.Find("Explode"));
        Assert.NotNull(GameObject.Find("Smoke"));
        Assert.Equal(1, GameManager.instance.battleCamera.switchVision);
        Assert.Equal(GameManager.FailReason.PlaneDestroy, GameManager.instance.failReason);
    }

    [Fact]
    public void FlyingLandSucceedsOnStoppingAtTheTargetAndFailsWhenTimeRunsOut()
    {
        TakeOff(0);
        // Without further input the run reaches success within 30 × 80 frames.
        Until(() => Plane.isSuccess, 30 * 80);
        Commands.Run("wait 1");
        Assert.True(Plane.isOnRunway && Plane.fly_speed == 0);
        // Success stops both the countdown and the elapsed-time clock.
        Assert.False(UITimeLeft.isCounting || UITimeCount.isCounting);
        // The plane stops between z 3400 and 3800, at y = 20.
        Assert.InRange(Plane.transform.position.z, 3400, 3800);
        Assert.Equal(20, Plane.transform.position.y);
        Assert.True(MonoInstance<AudioController>.instance.audioSources[(int)AudioType.SuccessLand].isPlaying);

        Load(0);
        // Half a second left runs out within the one-second wait, failing with NoTime.
        UITimeLeft.timeLeft = 0.5f;
        Commands.Run("wait 1");
        Assert.False(Plane.gameObject.active);
        Assert.Equal(GameManager.FailReason.NoTime, GameManager.instance.failReason);
    }

    [Fact]
    public void LandingCountsOnlyTheRequiredAirports()
    {
        TakeOff(0);
        // Only airport 3 is required, so stopping on the runway at z 3450 counts for nothing.
        BattleSceneLoader.airportsId = new[] { 3 };
        Plane.transform.position = new Vector3(0, 21, 3450);
        Commands.Run("wait 6");
        Assert.True(Plane.isOnRunway && Plane.fly_speed < 0.01f);
        Assert.False(Plane.isSuccess);
        Assert.Equal(0, Plane.hasGotAirportNum);

        // This spot counts as the required airport, and the mission ends within half a second.
        Plane.transform.position = new Vector3(2000, 21, 1550);
        Commands.Run("wait 0.5");
        Assert.True(Plane.isSuccess && GameManager.gameOver);
        Assert.Equal(1, Plane.hasGotAirportNum);
    }

    [Fact]
    public void RingCourseFollowsThePathScoresRingsAndJudgesTime()
    {
        TakeOff(1);
        // The path's spline runs from the second to the second-last node of the file, the first ring at the take-off's height.
        Assert.True(Vector3.Distance(new Vector3(0, 44, 750), Plane.keyPoint[0]) < 0.01f);
        Assert.True(Vector3.Distance(new Vector3(0, 44, 2950), Plane.keyPoint[11]) < 0.01f);
        string log = Fresh.Logged(() => Until(() => GameManager.instance.isOriginComplete, 30 * 80));
        // The ring count matches the 12 key points checked above.
        Assert.Equal(12, RingController.ringCount);
        // Flown without input, every ring rates at least 0.7 and the hit rate is at least 0.9.
        Assert.All(RingController.rate, r => Assert.InRange(r, 0.7f, 1));
        Assert.InRange(RingController.hit_rate, 0.9f, 1);
        Assert.True(Plane.isSuccess && Plane.isMasterLevel);
        Assert.Contains("Mission success, master level, hit rate " + RingController.hit_rate.ToString("0.00") + ", " + UITimeCount.hasPassedTime + " s", log);
        // On success the camera switches to view 3.
        Assert.Equal(3, GameManager.instance.battleCamera.switchVision);

        // Off the path within maxDis the heading is the player's; farther off the plane is turned back toward it.
        TakeOff(1);
        Until(() => Plane.keyPoint != null && Plane.transform.position.z > 1400, 30 * 20);
        Plane.transform.position += Vector3.right * 30;
        Commands.Run("wait 2");
        // 30 units off the path, the plane keeps its sideways position over two seconds.
        Assert.Equal(30, Plane.transform.position.x, 0);
        Plane.transform.position += Vector3.right * 50;
        Commands.Run("wait 2");
        // 80 units off, it is steered back to between 50 and 75.
        Assert.InRange(Plane.transform.position.x, 50, 75);

        // The same course, judged on a clock already past maxTime, and one still inside masterTime.
        foreach (int passed in new[] { 150, 5 })
        {
            TakeOff(1);
            Until(() => Plane.keyPoint != null && Plane.transform.position.z > 2800, 30 * 80);
            // Stopping the clock keeps the planted elapsed time fixed until the mission is judged.
            UITimeCount.isCounting = false;
            UITimeCount.hasPassedTime = passed;
            log = Fresh.Logged(() => Until(() => GameManager.instance.isOriginComplete, 30 * 20));
            Assert.Equal(passed < 100, Plane.isSuccess);
            Assert.Equal(passed < 60, Plane.isMasterLevel);
            if (passed > 100)
                Assert.Contains("Mission failed: TimeNotEnough, hit rate ", log);
            else
                Assert.Contains("Mission success, master level, hit rate ", log);
        }
    }

    [Fact]
    public void RingIsRatedByTheDistanceFromItsCentreWhereItIsCrossed()
    {
        TakeOff(1);
        Until(() => RingController.rate != null && Plane.transform.position.z > 1500, 30 * 40);
        Vector3[] k = Plane.keyPoint;
        Vector3 side = Vector3.Cross(k[6] - k[5], Vector3.up).normalized;
        // The plane is put two units before ring 6 along the path and 15 units to its side, so it
        // crosses 15 units from the centre.
        Plane.transform.position = k[6] - (k[6] - k[5]).normalized * 2 + side * 15;
        Until(() => Plane.transform.position.z > k[6].z + 5, 30);
        // Crossing 15 units off centre rates the ring about 0.5.
        Assert.InRange(RingController.rate[6], 0.45f, 0.55f);
    }

    [Fact]
    public void CompleteRecordsTheResultAfterItsDelayAndTheWinnerFliesOn()
    {
        Load(0);
        Commands.Run("wait 10");
        // After the crash without flyUp, the mission is recorded between 10 and 13 seconds after
        // load: one flight of 6 to 9 seconds and no success.
        Assert.False(GameManager.instance.isOriginComplete);
        Commands.Run("wait 3");
        Assert.True(GameManager.instance.isOriginComplete);
        Assert.Equal(1, GameData.readFlyNumber());
        Assert.InRange(GameData.readFlyTime(), 6, 9);
        Assert.Equal(0, GameData.readSucessNumber());

        // TakeOff calls Load, which calls Fresh.Start, so the counts below start again from a new
        // save.
        TakeOff(1);
        Until(() => Plane.hasEnd, 30 * 80);
        Vector3 end = Plane.transform.position;
        Commands.Run("wait 1");
        // After the end the plane keeps flying more than 40 units in a second, with its pitch
        // levelled.
        Assert.True(Plane.transform.position.z > end.z + 40);
        Assert.Equal(0, Mathf.DeltaAngle(0, Plane.transform.eulerAngles.x), 0);
        Commands.Run("wait 2");
        Assert.Equal(1, GameData.readSucessNumber());
        Assert.Equal(1, GameData.readFlyNumber());
        // The win records one flight, one success and 80 experience.
        Assert.Equal(80, GameData.readExperence());
    }

    [Fact]
    public void FightingSuccessHandsThePlaneToTheAutopilotAfterItsDelay()
    {
        TakeOff(0);
        PlayingMethod.method = PlayingMethod.Method.BattleFighting;
        Plane.isSuccess = true;
        // Success is forced in a fighting mission with a nose-up, banked attitude: pitch 340, roll
        // 30.
        Plane.transform.eulerAngles = new Vector3(340, 0, 30);
        float z = Plane.transform.position.z;
        Commands.Run("wait 2.1");
        Assert.True(Plane.hasDelay);
        // After 2.1 seconds the delay has run; three more seconds level pitch and roll and carry
        // the plane over 100 units on, with the mission not yet marked complete.
        Commands.Run("wait 3");
        Assert.Equal(0, Mathf.DeltaAngle(0, Plane.transform.eulerAngles.x), 0);
        Assert.Equal(0, Plane.transform.eulerAngles.z);
        Assert.True(Plane.transform.position.z > z + 100);
        Assert.False(GameManager.instance.isOriginComplete);
    }

    [Fact]
    public void PauseMenuResumesRetriesLeavesAndSavesTheSteeringSwitch()
    {
        Load(0);
        Commands.Run("key Escape");
        Assert.NotNull(UIPause.instance);
        // Escape pauses by setting timeScale to 0; a second Escape resumes within 0.1 second.
        Assert.Equal(0, Time.timeScale);
        Commands.Run("key Escape");
        Commands.Run("wait 0.1");
        Assert.Null(UIPause.instance);
        Assert.Equal(1, Time.timeScale);

        Click("pause");
        Click("gravitySwitchBt");
        // The gravity switch turns tilt steering on and shows its active texture; the joystick
        // switch then saves isGravity as 0.
        Assert.True(GameData.isGravityContrl);
        Assert.Equal("paused_accelerometer1", GameObject.Find("gravitySwitchBt").guiTexture.texture.name);
        Click("joySwitchBt");
        Assert.Equal("paused_joystick1", GameObject.Find("joySwitchBt").guiTexture.texture.name);
        Assert.Equal(0, PlayerPrefs.GetInt("isGravity", 1));
        Click("resumeBt");
        Assert.Equal(1, Time.timeScale);

        Commands.Run("wait 12");
        Assert.False(Plane.gameObject.active);
        Commands.Run("key Escape");
        Click("retry");
        // Retry after the crash restores the plane on autopilot at z 0, clears the fail reason and
        // resets the time left to 180.
        Assert.True(Plane.gameObject.active && Plane.isAutoMove);
        Assert.Equal(GameManager.FailReason.None, GameManager.instance.failReason);
        Assert.Equal(180, UITimeLeft.timeLeft, 0);
        Assert.Equal(0, Plane.transform.position.z, 0);
        // A retry mid-second starts the clock from a whole zero.
        Commands.Run("wait 2.5");
        Commands.Run("key Escape");
        Click("retry");
        Commands.Run("wait 0.8");
        // Retried at 2.5 seconds, the clock still reads 0 after 0.8 more, so the half second
        // before the retry is not carried over.
        Assert.Equal(0, UITimeCount.hasPassedTime);

        Commands.Run("key Escape");
        Click("menuBt");
        // The menu button hides the banner, leaves money at 200 and returns to 1.PlaneShow.
        Assert.False(Adunion4Unity.Instance.isBannerShowing);
        Assert.Equal(200, GameData.money);
        Assert.Equal("1.PlaneShow", Application.loadedLevelName);
    }

    [Fact]
    public void FuelGaugeFollowsThePassengerPlanesOil()
    {
        Load(0, true);
        Transform needle = GameObject.Find("oilPointer").transform;
        // A full tank puts the needle at 205 degrees; the angle is 540 − 335 × oil / full, so half
        // a tank gives 372.5, that is 12.5 degrees.
        Assert.Equal(205, needle.localEulerAngles.z, 0);
        float full = PassengerPlane.instance.oil;
        Commands.Run("wait 10");
        // Oil drops by one per second: 10 seconds leave full − 10.
        Assert.Equal(full - 10, PassengerPlane.instance.oil, 0);
        Assert.Equal(0, Mathf.DeltaAngle(540 - 335 * PassengerPlane.instance.oil / full, needle.localEulerAngles.z), 0);
        // show prints the needle's width and angle to one decimal.
        Assert.Contains("oilPointer [] width 8.0 angle " + needle.localEulerAngles.z.ToString("0.0") + "\n", Fresh.Logged(() => Commands.Run("show")));
        Commands.Run("key Escape");
        Click("retry");
        // Retry refills the tank and returns the needle to 205.
        Assert.Equal(full, PassengerPlane.instance.oil, 0);
        Assert.Equal(205, needle.localEulerAngles.z, 0);
    }

    [Fact]
    public void AnimationsPlayInRealTimeWhilePaused()
    {
        Load(0);
        // With timeScale 0, PlayAnimationWhenPause still advances its animations in real time.
        Time.timeScale = 0;
        AnimationState once = new AnimationState("once", 0.5f, WrapMode.Once);
        AnimationState loop = new AnimationState("loop", 0.5f, WrapMode.Loop);
        AnimationState stopped = new AnimationState("stopped", 5, WrapMode.Once);
        int ended = 0;
        PlayAnimationWhenPause.instance.playAnimation(once, a => ended++);
        PlayAnimationWhenPause.instance.playAnimation(loop);
        PlayAnimationWhenPause.instance.playAnimation(stopped, a => ended += 10);
        Fresh.Frames(6);
        // Six frames give 0.2 seconds, about 1/30 second a frame.
        Assert.InRange(once.time, 0.19f, 0.21f);
        Assert.True(once.enabled && once.weight == 1);
        Fresh.Frames(15);
        // The once animation ends at its 0.5-second length, calling its callback once and
        // disabling itself; the looping one reads 0.7, past its length.
        Assert.Equal(1, ended);
        Assert.False(once.enabled);
        Assert.InRange(loop.time, 0.69f, 0.71f);
        // Stopping an animation early disables it and still calls its end callback, adding 10.
        PlayAnimationWhenPause.instance.stopAnimation(stopped);
        Assert.Equal(11, ended);
        Assert.False(stopped.enabled);
    }
}
