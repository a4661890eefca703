/*
 * Drives the airplane level frame by frame through the stub engine and checks the game's scripts
 * against fixed numbers. It covers the throttle-to-gear table, ground and air speeds, the field
 * triggers, reverse braking, the crash rules, the landing, the altitude reading and the propeller
 * turn. Some tests take the level from Airplane(); others call LoadLevel(5) and make only the
 * objects they need. Trigger and collision messages that a physics engine would raise are sent by
 * hand with SendMessage. Game state is read from static fields such as PlaneController.speed and
 * GlobalScript.currentLevel.
 */
using BusSimulator;
using UnityEngine;
using Xunit;

public class AirplaneTests : Host
{
    [Fact]
    public void ThrottleFifthsGiveGearsAndAboveATenthTakesOff()
    {
        Application.LoadLevel(5);
        var throttle = new GameObject("Throttle").AddComponent<UISlider>();
        throttle.gameObject.AddComponent<GearGUIControl>();
        // Each fifth of the throttle gives one gear: 0.9 gives 4 and 0.3 gives 1, while 0.15 gives
        // gear 0 but still flies. Only 0.05 and 0 stay on the ground. Going back to 0.5 after 0.05
        // checks that the take-off flag is set again, not just held.
        var steps = new (float value, int gear, bool takeOff)[] { (0.9f, 4, true), (0.7f, 3, true), (0.5f, 2, true), (0.3f, 1, true), (0.15f, 0, true), (0.05f, 0, false), (0.5f, 2, true), (0f, 0, false) };
        foreach (var step in steps)
        {
            throttle.value = step.value;
            Engine.Frame(0.02f);
            // Comparing one tuple checks gear and take-off on the same frame after the new value.
            Assert.Equal((step.gear, step.takeOff), (PlaneController.gearLevel, PlaneController.isTakeOff));
        }
    }

    [Fact]
    public void GroundRunThenFlightFollowTheSpeedTablesAndTheAxes()
    {
        var level = Airplane();
        var plane = level.plane.transform;
        level.throttle.value = 0.5f;
        Input.SetAxis("Vertical", -1);
        Run(6);
        Assert.Equal(8, PlaneController.speed);
        // Full up-axis on the ground leaves the height at the start value of 1 to three decimals,
        // so pulling up alone does not lift off.
        Assert.Equal(1, plane.position.y, 3);
        Assert.True(plane.position.z > 20);

        level.throttle.value = 1;
        Input.SetAxis("Vertical", 0);
        Run(3);
        // At full throttle on the field the speed is 12, and only after OnTriggerExit does it
        // reach 36.
        Assert.Equal(12, PlaneController.speed);
        level.field.SendMessage("OnTriggerExit", level.planeCollider);
        Run(13);
        Assert.Equal(36, PlaneController.speed);

        var before = plane.position;
        Input.SetAxis("Vertical", -1);
        Input.SetAxis("Horizontal", 1);
        Run(1);
        Assert.True(plane.position.y > before.y + 10);
        Assert.True(plane.position.x > before.x + 1);
        // The velocity stays within 0.1 degree of the nose while climbing and turning.
        Assert.True(Vector3.Angle(plane.forward, level.plane.GetComponent<Rigidbody>().velocity) < 0.1f);
    }

    [Fact]
    public void OnlyTheAirPlaneTagMovesOnAndOffTheField()
    {
        var level = Airplane();
        var car = new GameObject("Car").AddComponent<Collider>();
        level.field.SendMessage("OnTriggerExit", level.planeCollider);
        // The car's collider is on an untagged object, so this enter and the later exit must leave
        // isAirField unchanged.
        level.field.SendMessage("OnTriggerEnter", car);
        Assert.False(PlaneController.isAirField);
        level.field.SendMessage("OnTriggerEnter", level.planeCollider);
        level.field.SendMessage("OnTriggerExit", car);
        Assert.True(PlaneController.isAirField);
    }

    [Fact]
    public void BrakeButtonReversesAtThirtyPercentNeverBelowMinusThree()
    {
        var level = Airplane();
        var plane = level.plane.transform;
        level.throttle.value = 0.5f;
        Run(5);
        level.handler.BrakeButtonPress();
        Run(5);
        // At throttle 0.5 the speed is 8, as in the ground-run test, so reverse at 30 percent
        // gives 8 × -0.3 = -2.4.
        Assert.Equal(-2.4f, PlaneController.speed, 3);
        var before = plane.position;
        Run(1);
        Assert.True(plane.position.z < before.z);
        // The plane moves backwards along z while its nose still points forward.
        Assert.True(plane.forward.z > 0.99f);

        level.throttle.value = 1;
        Run(2);
        // Full throttle would give 12 × -0.3 = -3.6, so -3 is the floor.
        Assert.Equal(-3, PlaneController.speed);
        level.handler.BrakeButtonReleased();
        Assert.False(GlobalScript.brakeState);
    }

    [Fact]
    public void WallsCrashAnywhereOtherObjectsOnlyInTheAir()
    {
        // The cases are: untagged on the field, no crash; altiWall in the air, no crash; untagged
        // in the air, crash; wall on the field, crash.
        var cases = new (string tag, bool onField, bool crash)[] { ("Untagged", true, false), ("altiWall", false, false), ("Untagged", false, true), ("wall", true, true) };
        foreach (var test in cases)
        {
            var level = Airplane();
            level.field.SendMessage(test.onField ? "OnTriggerEnter" : "OnTriggerExit", level.planeCollider);
            level.plane.SendMessage("OnCollisionEnter", new Collision(new GameObject("Obstacle") { tag = test.tag }));
            Assert.Equal(test.crash, PlaneController.dead);
            Assert.Equal(test.crash, GameObject.Find("Fire(Clone)") != null);
        }
        var failed = GameObject.Find("UI Root/Camera/LevelFailed").GetComponent<SpringPanel>();
        // The failed panel comes from the last case. It must still be disabled after Run(0.08f)
        // and show after a further Run(0.02f).
        Run(0.08f);
        Assert.False(failed.enabled);
        Run(0.02f);
        AssertFailed("crashed");
    }

    [Fact]
    public void LandingInTheBlinkingTargetWithTheThrottleOffSucceedsOnce()
    {
        var level = Airplane();
        var indicator = level.target.GetComponent<AirFieldTarget>().indicator.GetComponent<Renderer>().material;
        float alpha = indicator.color.a;
        Run(0.1f);
        // The indicator's alpha has to change within Run(0.1f), which proves the blinking.
        Assert.NotEqual(alpha, indicator.color.a);

        GlobalScript.currentLevel = 1;
        level.throttle.value = 1;
        Run(0.02f);
        level.target.SendMessage("OnTriggerEnter", level.planeCollider);
        Run(1);
        // Entering the target at full throttle keeps the game InGame. The 0.05 that follows is
        // below the take-off threshold from the first test.
        Assert.Equal(GlobalScript.GameState.InGame, GlobalScript.gameState);
        level.throttle.value = 0.05f;
        Run(2);
        Assert.Equal(2, GlobalScript.currentLevel);
        Assert.Equal(0, indicator.color.a);
        // Assert.Equal goes through Vector3.Equals, so the panel only has to be within 1e-5 of
        // zero.
        Assert.Equal(Vector3.zero, GameObject.Find("LevelSuccess").transform.localPosition);
    }

    [Fact]
    public void AltitudeIsTheGroundDistancePlusTenElseWorldHeight()
    {
        Application.LoadLevel(5);
        var plane = new GameObject("Airplane").AddComponent<AltitudeCalculateScript>();
        plane.transform.position = new Vector3(0, 50, 0);
        Engine.Frame(0.02f);
        // With no collider anywhere, the reading is the world height of 50.
        Assert.Equal(50, plane.Altitude);
        var ground = new GameObject("Ground").AddComponent<Collider>();
        ground.transform.position = new Vector3(0, 14.5f, 0);
        ground.transform.localScale = new Vector3(100, 1, 100);
        Engine.Frame(0.02f);
        // The box's top face is at 14.5 + 0.5 = 15, which is 35 below the plane at 50.
        Assert.Equal(35, plane.Altitude);
    }

    [Fact]
    public void PropellerTurnsEighteenDegreesAFrame()
    {
        Application.LoadLevel(5);
        var propeller = new GameObject("Propeller").AddComponent<Propella>().transform;
        Engine.Frame(0.02f);
        // Each frame turns z by -18 degrees. eulerAngles wraps into 0..360, so the angle reads 342
        // after one frame and 324 after two.
        Assert.Equal(342, propeller.localEulerAngles.z, 2);
        Engine.Frame(0.02f);
        Assert.Equal(324, propeller.localEulerAngles.z, 2);
    }
}
