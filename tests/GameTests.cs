/*
 * Plays the car ramp level and the truck-to-helicopter level through Play. Each test starts the
 * menu, seeds Unity's Random, and scripts player actions as strings passed to Do. StartLevel,
 * ParkTruck and DriveIntoHeli bundle the action sequences that several tests repeat, so a test can
 * reach the helicopter stage in a few lines. Tests that check two setups call Engine.Reset and
 * start again between them, because the engine's state is static. Pairs of waits bracket each
 * timed event, with one assertion just before it and one just after.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class GameTests : Play
{
    /// <summary>
    /// Parks the truck and lets half a second pass. The truck tests expect the third inner car to
    /// be the drivable one afterwards, so any action that follows starts from Car Inside Truck 3.
    /// </summary>
    static readonly string[] ParkTruck = { "enter Truck Level Truck / Truck Park Here", "wait 0.5" };

    /// <summary>
    /// Random is seeded after Start and before the menu message, so the level's random choices
    /// repeat for a given seed. The half-second wait lets the level come up before anything is
    /// asserted. Tests that omit the seed get 0, which the night test shows to be clear weather.
    /// </summary>
    static void StartLevel(string mode, int seed = 0)
    {
        Start();
        Random.InitState(seed);
        Do("send Menu / " + mode, "wait 0.5");
    }

    /// <summary>
    /// Returns the three triggers an inner car meets on its way into the helicopter, in order: the
    /// switch to the car camera, the trigger inside the helicopter, then the parking spot. Callers
    /// use Take and Skip to stop partway along this path.
    /// </summary>
    static string[] DriveIntoHeli(int car)
    {
        string name = "Car Inside Truck " + car;
        return new[] { "enter " + name + " / Switch To Car Cam", "enter " + name + " / Cam Inside Heli Trigger", "enter " + name + " / Heli Car Parking" };
    }

    static void AssertTurnedToward(Transform turning, Vector3 target)
    {
        // Only the yaw of the wanted rotation is compared, so a target above or below the object
        // doesn't matter. Example: current yaw 359 and wanted yaw 1 give a LerpAngle result of
        // 361, leaving 2 degrees, which is outside the ±1 tolerance.
        Vector3 wanted = Quaternion.LookRotation(target - turning.position).eulerAngles;
        // LerpAngle all the way adds the shortest turn, so this is what is left to turn.
        Assert.InRange(Mathf.LerpAngle(turning.eulerAngles.y, wanted.y, 1) - turning.eulerAngles.y, -1f, 1f);
    }

    [Fact]
    public void RainWithoutNightDimsTheSun()
    {
        // Seed 7 is expected to give rain without night: both rain objects are on, the skybox is
        // the rain sky, the sun is dimmed to 0.3, and the night water stays off.
        StartLevel("StartGameCars", 7);
        Assert.True(Find("Rain 1").activeSelf);
        Assert.True(Find("Rain 2").activeSelf);
        Assert.Equal("Rain Sky", RenderSettings.skybox.name);
        Assert.Equal(0.3f, Get<Light>("Sun").intensity);
        Assert.False(Find("Night Water").activeSelf);
    }

    [Fact]
    public void NightTurnsTheSunOffAndClearWeatherChangesNothing()
    {
        // The stored Rain value is set before the level reads it. Together with seed 5, the
        // assertions expect night without rain.
        PlayerPrefs.SetInt("Rain", 1);
        StartLevel("StartGameCars", 5);
        Assert.False(Find("Rain 1").activeSelf);
        Assert.Equal("Night Sky", RenderSettings.skybox.name);
        Assert.Equal(0f, Get<Light>("Sun").intensity);
        // Euler angles come back in the range 0 to 360, so a tilt of -12 degrees reads as 348. The
        // last argument compares to two decimals.
        Assert.Equal(348f, Find("Sun").transform.eulerAngles.x, 2);
        Assert.True(Find("Night Water").activeSelf);
        Assert.False(Find("Day Water").activeSelf);

        // Seed 0 gives clear weather: the skybox stays null, the sun stays at full intensity, and
        // no rain is active.
        Engine.Reset();
        StartLevel("StartGameCars", 0);
        Assert.Null(RenderSettings.skybox);
        Assert.Equal(1f, Get<Light>("Sun").intensity);
        Assert.False(Find("Rain 1").activeSelf);
    }

    [Fact]
    public void TheTimerCountsDownBeepsFromTenAndFailsTheLevelAtZero()
    {
        // The countdown starts at two minutes. The pattern accepts 11 to 13 seconds left after 111
        // seconds of waiting, which leaves slack for when counting begins. Four more seconds bring
        // it below ten, where the beep is expected; twelve more reach zero, which fails the level
        // and stops the beep.
        StartLevel("StartGameCars");
        Assert.Equal("02:00", Get<Text>("Cycle Timer").text);
        Do("wait 111");
        Assert.Matches("00:1[1-3]", Get<Text>("Cycle Timer").text);
        Assert.False(Get<AudioSource>("Beep").isPlaying);
        Do("wait 4");
        Assert.True(Get<AudioSource>("Beep").isPlaying);
        Do("wait 12");
        Assert.Equal("00:00", Get<Text>("Cycle Timer").text);
        Assert.True(Find("Fail Panel").activeSelf);
        Assert.False(Get<AudioSource>("Beep").isPlaying);
    }

    [Fact]
    public void TheTimerCompletesWithACarParkedAndDoesNotCountWithoutCountdown()
    {
        StartLevel("StartGameCars");
        // With car 1 at Switch 1, waiting out the full countdown (125 seconds is more than the two
        // minutes) ends in Complete rather than Fail.
        Do("enter Car 1 / Switch 1", "wait 125");
        Assert.True(Find("Complete Panel").activeSelf);
        Assert.False(Find("Fail Panel").activeSelf);

        Engine.Reset();
        Start();
        // timerType is cleared after Start but before the level is chosen, so the level begins
        // with it already off. The timer text stays empty and the timer value stays at 0.
        GameManager.instance.timerType = false;
        Do("send Menu / StartGameCars", "wait 3");
        Assert.Equal("", Get<Text>("Cycle Timer").text);
        Assert.Equal(0f, Get<TimerScript>("Timer").timer);
    }

    [Fact]
    public void ParkingThreeCarsUpTheRampCompletesTheCarsLevel()
    {
        StartLevel("StartGameCars");
        // The ramp trigger fires the ramp animation and sound and makes car 1 kinematic. The car
        // is released after 2 seconds, and the hint then changes.
        Do("enter Car 1 / Open Ramp Trigger 1");
        Assert.Contains("Open Ramp", Get<Animator>("Ramp").triggers);
        Assert.True(Get<AudioSource>("Ramp Sound").isPlaying);
        Assert.True(Get<Rigidbody>("Car 1").isKinematic);
        Do("wait 2");
        Assert.False(Get<Rigidbody>("Car 1").isKinematic);
        Assert.Equal("Park Cars Inside Now", Get<Image>("Hint").sprite.name);

        // Car 1 reaching Switch 1 closes the ramp, activates Car 2 behind a Black Out fade, and
        // gives Car 2 to the RCC camera.
        Do("enter Car 1 / Switch 1");
        Assert.Contains("Close Ramp", Get<Animator>("Ramp").triggers);
        Assert.True(Find("Car 2").activeSelf);
        Assert.Contains("Black Out", Get<Animator>("Black Out").triggers);
        Assert.Equal("Car 2", Get<RCC_Camera>("Main Camera").playerCar.name);

        Do("send Camera Manager / CamButtonClicked", "send Camera Manager / ChangeCamera", "enter Car 2 / Focus");
        Assert.True(Find("Main Camera").activeSelf);
        Assert.False(Find("Camera Button").activeSelf);

        Do("enter Car 2 / Open Ramp Trigger 2", "wait 2", "enter Car 2 / Switch 1");
        // After the third car, Complete is absent at 2.9 seconds and present at 3.1 seconds, which
        // pins its delay at about three seconds.
        Do("enter Car 3 / Open Ramp Trigger 3", "wait 2", "enter Car 3 / Switch 1", "wait 2.9");
        Assert.False(Find("Complete Panel").activeSelf);
        Do("wait 0.2");
        Assert.True(Find("Complete Panel").activeSelf);
        // The same completion also triggers the animator that hides the control buttons.
        Assert.Contains("Hide Buttons", Get<Animator>("Controll Buttons").triggers);
    }

    [Fact]
    public void LostCarsHandOverAndTheLastOneEndsTheCarsLevel()
    {
        StartLevel("StartGameCars");
        // After car 1 hits Killer, car 2 is active within 2 seconds. Car 1 stays active until a
        // third second has passed.
        Do("enter Car 1 / Killer", "wait 2");
        Assert.True(Find("Car 2").activeSelf);
        Do("wait 1");
        Assert.False(Find("Car 1").activeSelf);
        // Losing all three cars with none parked fails the level.
        Do("enter Car 2 / Killer", "wait 3", "enter Car 3 / Killer");
        Assert.True(Find("Fail Panel").activeSelf);

        Engine.Reset();
        StartLevel("StartGameCars");
        // In the second case car 1 is parked and car 2 is lost: testCarsIndex returns to 0 and car
        // 3 comes in. Losing car 3 then ends in Complete, not Fail, between 1.9 and 2.1 seconds
        // later.
        Do("enter Car 1 / Switch 1", "enter Car 2 / Killer", "wait 3");
        Assert.Equal(0, CarScript.instance.testCarsIndex);
        Assert.True(Find("Car 3").activeSelf);
        Do("enter Car 3 / Killer", "wait 1.9");
        Assert.False(Find("Complete Panel").activeSelf);
        Do("wait 0.2");
        Assert.True(Find("Complete Panel").activeSelf);
        Assert.False(Find("Fail Panel").activeSelf);
    }

    [Fact]
    public void UnloadingTheTruckIntoTheHelicopterClosesItsRamp()
    {
        // Parking the truck hides the drivable truck, shows its model, hands Car Inside Truck 3 to
        // the parking camera, and opens the truck ramp.
        StartLevel("StartGameTruck");
        Do(ParkTruck);
        Assert.False(Find("Truck Level Truck").activeSelf);
        Assert.True(Find("Truck Model").activeSelf);
        Assert.False(Find("Car Model 3").activeSelf);
        Assert.True(Find("Car Inside Truck 3").activeSelf);
        Assert.Equal("Car Inside Truck 3", Get<CameraLookAtHeli>("Parking Cam").player.name);
        Assert.Contains("Open Ramp", Get<Animator>("Truck Ramp").triggers);
        Assert.Equal("Park Cars In Heli", Get<Image>("Hint").sprite.name);

        // Within 2 seconds of car 3 entering, car 3 is gone and car 2 is active. A model of car 2
        // appears in the helicopter, and the parking trigger sits at local z 4.477.
        Do(DriveIntoHeli(3));
        Assert.True(Find("Heli Inside Cam").activeSelf);
        Do("wait 2");
        Assert.False(Find("Car Inside Truck 3").activeSelf);
        Assert.True(Find("Car Inside Truck 2").activeSelf);
        Assert.True(Find("Heli Car Model 2").activeSelf);
        Assert.Equal(4.477f, Find("Heli Car Parking").transform.localPosition.z, 3);

        Do(DriveIntoHeli(2));
        // Each later car sends the inside camera to the next point. The second car sends it to
        // point 2; the third sends it to point 3 and clears the point 2 flag. Within the waits the
        // camera comes to rest within half a unit of the point.
        Assert.True(CarScript.instance.moveHeliCamToPoint2);
        Do("wait 2");
        Assert.InRange((Find("Heli Inside Cam").transform.position - CarScript.instance.heliCamPoint2.position).magnitude, 0f, 0.5f);
        Do(DriveIntoHeli(1));
        Assert.True(CarScript.instance.moveHeliCamToPoint3);
        Assert.False(CarScript.instance.moveHeliCamToPoint2);
        Do("wait 3");
        Assert.InRange((Find("Heli Inside Cam").transform.position - CarScript.instance.heliCamPoint3.position).magnitude, 0f, 0.5f);
        // After the last car the helicopter ramp closes, the top strip shows exactly once, the
        // focus camera takes over, and the timer stops.
        Assert.Contains("Close Heli Ramp", Get<Animator>("Heli Ramp").triggers);
        Assert.Equal(new[] { "Show Top Strip" }, Get<DOTweenAnimation>("Top Strip").played);
        Assert.True(Find("Heli Focus Cam").activeSelf);
        Assert.False(Find("Car Inside Truck 1").activeSelf);
        Assert.False(Get<TimerScript>("Timer").isTimeStarted);
    }

    [Fact]
    public void LosingTheTruckOrThreeCarsFailsTheTruckLevel()
    {
        StartLevel("StartGameTruck");
        // Losing the truck itself fails the level at once, with no wait.
        Do("enter Truck Level Truck / Killer");
        Assert.True(Find("Fail Panel").activeSelf);

        Engine.Reset();
        StartLevel("StartGameTruck");
        Do(ParkTruck);
        // A lost inner car fades to black, and the next car takes over after the waits. No
        // helicopter model is shown for it, yet the parking trigger and the inside camera still
        // move on as they do for a parked car.
        Do("enter Car Inside Truck 3 / Killer", "wait 1");
        Assert.Contains("Black Out", Get<Animator>("Black Out").triggers);
        Do("wait 2");
        Assert.True(Find("Car Inside Truck 2").activeSelf);
        Assert.False(Find("Heli Car Model 2").activeSelf);
        Assert.Equal(4.477f, Find("Heli Car Parking").transform.localPosition.z, 3);
        Assert.True(CarScript.instance.moveHeliCamToPoint2);
        Do("enter Car Inside Truck 2 / Killer", "wait 3", "enter Car Inside Truck 1 / Killer");
        Assert.True(Find("Fail Panel").activeSelf);
    }

    [Fact]
    public void TheHelicopterSpinsUpTakesOffOnceAndCompletesTheLevel()
    {
        StartLevel("StartGameTruck");
        // The start sound plays and the propellers turn at 500 degrees a second 5.5 seconds after
        // StartHeliEngine. After 20 more seconds they reach 1000 and Take Off is triggered.
        Do("send Helicopter / StartHeliEngine", "wait 5.5");
        Assert.True(Get<AudioSource>("Heli Start Sound").isPlaying);
        Assert.Equal(500f, Get<AutoMoveAndRotate>("Propeller 1").rotateDegreesPerSecond.value.y);
        Do("wait 20");
        Assert.Equal(1000f, Get<AutoMoveAndRotate>("Propeller 1").rotateDegreesPerSecond.value.y);
        Assert.Contains("Take Off", Get<Animator>("Helicopter").triggers);
        // The printed output is split into lines and exactly three must read Take Off, so extra
        // Take Off lines after the longer waits would fail this test.
        Assert.Equal(3, output.ToString().Split('\n').Count(line => line == "Take Off"));

        // MoveHeli is expected to switch motion from the Animator to the bezier mover and to
        // complete the level within 3 seconds.
        Do("send Helicopter / MoveHeli", "wait 3");
        Assert.False(Get<Animator>("Helicopter").enabled);
        Assert.True(Get<SWS.bezierMove>("Helicopter").enabled);
        Assert.True(Find("Complete Panel").activeSelf);
    }

    [Fact]
    public void TheCameraButtonStepsThroughTheTruckCamerasAndBack()
    {
        StartLevel("StartGameTruck");
        // On the truck level the cycle has five steps: the first press swaps RCC_Camera for
        // MainCamera, the next three parent the camera to each mount in turn, and the fifth
        // unparents it and returns to RCC following the truck.
        Do("send Camera Manager / ChangeCamera");
        Assert.True(Get<MainCamera>("Main Camera").enabled);
        Assert.False(Get<RCC_Camera>("Main Camera").enabled);
        foreach (string mount in new[] { "Roof Cam", "Wheel Cam", "Bumper Cam" })
        {
            Do("send Camera Manager / ChangeCamera");
            Assert.Equal(mount, Find("Main Camera").transform.parent.name);
        }
        Do("send Camera Manager / ChangeCamera");
        Assert.Null(Find("Main Camera").transform.parent);
        Assert.True(Get<RCC_Camera>("Main Camera").enabled);
        Assert.Equal("Truck Level Truck", Get<RCC_Camera>("Main Camera").playerCar.name);
        Do("send Camera Manager / ChangeCamera");
        Assert.True(Get<MainCamera>("Main Camera").enabled);
    }

    [Fact]
    public void TheCameraButtonTogglesTheSteeringViewOnTheCarsLevel()
    {
        StartLevel("StartGameCars");
        // ChangeCamera alone leaves the steering view off. Each CamButtonClicked and ChangeCamera
        // pair toggles it, hiding the rider mesh and showing the hand, then restoring both.
        Do("send Camera Manager / ChangeCamera");
        Assert.False(Find("Steering Camera").activeSelf);

        Do("send Camera Manager / CamButtonClicked", "send Camera Manager / ChangeCamera");
        Assert.True(Find("Steering Camera").activeSelf);
        Assert.False(Find("Main Camera").activeSelf);
        Assert.False(Get<SkinnedMeshRenderer>("bicycle rider 1").enabled);
        Assert.True(Find("Hand").activeSelf);
        Assert.True(Get<SkinnedMeshRenderer>("Hand Mesh").enabled);

        Do("send Camera Manager / CamButtonClicked", "send Camera Manager / ChangeCamera");
        Assert.False(Find("Steering Camera").activeSelf);
        Assert.True(Find("Main Camera").activeSelf);
        Assert.True(Get<SkinnedMeshRenderer>("bicycle rider 1").enabled);
        Assert.False(Find("Hand").activeSelf);
    }

    [Fact]
    public void TheChaseCameraFollowsOrbitsSwingsRoundWhenReversingAndTilts()
    {
        StartLevel("StartGameTruck");
        Transform camera = Find("Main Camera").transform;
        Do("send Camera Manager / ChangeCamera", "wait 1");
        // After a second the chase camera sits behind the truck (z below -20) and above the
        // ground. A horizontal drag of 10 orbits its yaw to 330.
        Assert.True(camera.position.z < -20f && camera.position.y > 0f);
        Do("drag 10 0");
        Assert.Equal(330f, camera.eulerAngles.y, 1);

        // Reversing swings the camera round to yaw 180 within 6 seconds and brings it in past z
        // -20. A sideways move then tilts it to a roll of 10 degrees.
        Do("move Truck Level Truck / 0 0 -5", "wait 6");
        Assert.Equal(180f, camera.eulerAngles.y, 0);
        Assert.True(camera.position.z > -20f);
        Do("move Truck Level Truck / -20 0 0", "wait 3");
        Assert.Equal(10f, camera.eulerAngles.z, 1);
    }

    [Fact]
    public void LookAtHelpersTurnTowardTheirTargets()
    {
        StartLevel("StartGameTruck");
        Assert.False(Find("Parking Cam").activeSelf);
        Do("wait 3");
        // The Marker is expected to have turned toward the truck within 3 seconds.
        AssertTurnedToward(Find("Marker").transform, Find("Truck Level Truck").transform.position);

        Do(ParkTruck);
        // Only the first trigger of the car 3 path is entered. The Nav Arrow must then point at
        // the heli door and stay level, with a pitch of exactly 0.
        Do(DriveIntoHeli(3).Take(1).Concat(new[] { "wait 3" }).ToArray());
        Transform arrow = Find("Nav Arrow").transform;
        AssertTurnedToward(arrow, Find("Heli Door").transform.position);
        Assert.Equal(0f, arrow.eulerAngles.x);

        // Skip(1).Take(1) enters only the trigger inside the helicopter. Afterwards the inside
        // camera is active and faces car 3.
        Do(DriveIntoHeli(3).Skip(1).Take(1).Concat(new[] { "wait 3" }).ToArray());
        Assert.True(Find("Heli Inside Cam").activeSelf);
        AssertTurnedToward(Find("Heli Inside Cam").transform, Find("Car Inside Truck 3").transform.position);
    }

    [Fact]
    public void TheReverseButtonShowsOnlyWhileTheCarStandsStill()
    {
        StartLevel("StartGameCars");
        // The button hides while Car 1 moves and returns once its motion is set back to zero.
        Assert.True(Find("Reverse Button").activeSelf);
        Do("move Car 1 / 0 0 1");
        Assert.False(Find("Reverse Button").activeSelf);
        Do("move Car 1 / 0 0 0");
        Assert.True(Find("Reverse Button").activeSelf);
    }

    [Fact]
    public void TheDropPointShowsTheMembersOfItsId()
    {
        StartLevel("StartGameCars");
        // Id 3 activates no object whose name contains Member. Id 1 shows the heli members and
        // their camera, and id 2 shows the ground members and theirs.
        Do("send Drop Point / EnableMembers / 3");
        Assert.DoesNotContain(Engine.Objects, g => g.name.Contains("Member") && g.activeSelf);
        Do("send Drop Point / EnableMembers / 1");
        Assert.True(Find("Heli Member 2").activeSelf && Find("Heli Members Camera").activeSelf);
        Assert.False(Find("Ground Member 1").activeSelf);
        Do("send Drop Point / EnableMembers / 2");
        Assert.True(Find("Ground Member 2").activeSelf && Find("Ground Members Camera").activeSelf);
    }

    [Fact]
    public void TheLevelEndPanelsShowAndTheirButtonsLeaveAfterHalfASecond()
    {
        StartLevel("StartGameCars");
        Do("send Game Play Manager / LevelFail");
        Assert.True(Find("Fail Panel").activeSelf);
        Assert.True(Get<AudioSource>("Death Sound").isPlaying);
        Assert.False(Get<TimerScript>("Timer").isTimeStarted);

        // The panel is kept so the same object can be checked after Restart. A destroyed
        // UnityEngine.Object converts to false, so the panel still exists at 0.4 seconds and is
        // gone by 0.6.
        GameObject failPanel = Find("Fail Panel");
        Do("send Game Play Manager / Restart", "wait 0.4");
        Assert.True(failPanel);
        Do("wait 0.2");
        Assert.False(failPanel);
        Assert.False(Find("Fail Panel").activeSelf);

        Do("send Game Play Manager / LevelComplete");
        Assert.True(Find("Complete Panel").activeSelf);
        // Home is expected to bring the menu back within 0.6 seconds.
        Do("send Game Play Manager / Home", "wait 0.6");
        Assert.True(Find("Menu").activeSelf);
    }
}
