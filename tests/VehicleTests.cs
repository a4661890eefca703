/*
 * Tests vehicle and control scripts: boat floating and capsizing, the fork arm's staged lift and
 * tilt, button messages reaching a receiver, ring trigger flags, and an object kept across a level
 * load. Each test builds its objects, runs frames and checks positions, flags or a message log.
 */
using UnityEngine;
using Xunit;

public class VehicleTests : Host
{
    (GameObject hull, FloatScript floater, Collider water) Boat()
    {
        // The floater starts disabled, and the tests expect BoatBehaviour on the Hull child to
        // switch it on and off as the hull meets the water collider.
        var boat = new GameObject("Boat");
        var floater = boat.AddComponent<FloatScript>();
        floater.enabled = false;
        var hull = AirplaneLevel.Child(boat, "Hull");
        hull.AddComponent<Rigidbody>();
        var water = new GameObject("Water").AddComponent<Collider>();
        hull.AddComponent<BoatBehaviour>().water = water.transform;
        return (hull, floater, water);
    }

    [Fact]
    public void AnUprightBoatFloatsInTheWaterAndDropsWhenItLeaves()
    {
        Application.LoadLevel(4);
        var (hull, floater, water) = Boat();
        hull.SendMessage("OnTriggerEnter", water);
        Assert.True(floater.enabled);
        Assert.False(hull.GetComponent<Rigidbody>().useGravity);
        float y = floater.transform.position.y;
        Run(0.1f);
        // Five frames (0.1 s) in the water change the boat's height, so the enabled floater is
        // moving it.
        Assert.NotEqual(y, floater.transform.position.y);
        hull.SendMessage("OnTriggerExit", water);
        Assert.False(floater.enabled);
        Assert.True(hull.GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void ABoatTiltedOverFortyFiveDegreesFailsTheLevel()
    {
        Level(4);
        var (hull, floater, water) = Boat();
        // A tilt of 50 degrees on x is past the 45-degree limit. The buoy contact first shows that
        // a collider other than the water neither floats the boat nor fails the level.
        hull.transform.localEulerAngles = new Vector3(50, 0, 0);
        hull.SendMessage("OnTriggerEnter", new GameObject("Buoy").AddComponent<Collider>());
        Assert.True(hull.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(1, Time.timeScale);
        hull.SendMessage("OnTriggerEnter", water);
        Assert.False(floater.enabled);
        AssertFailed("capsized");
        Assert.Null(GameObject.Find("TouchWheel"));
    }

    [Fact]
    public void ForkLiftRaisesArmThenChildAndLowersChildThenArm()
    {
        Application.LoadLevel(3);
        var lift = new GameObject("ForkArm").AddComponent<ForkArmBehaviour>();
        var child = AirplaneLevel.Child(lift.gameObject, "ChildArm").transform;
        lift.childArm = child;
        // The targets are 1 for the arm and 0.5 for the child. The slider reports the combined
        // travel of 1.5 as a fraction.
        lift.thirdState = 1;
        lift.childThirdState = 0.5f;
        lift.heightRate = new GameObject("HeightRate").AddComponent<UISlider>();
        Engine.Frame(0.02f);

        lift.UpwardButtonPress();
        Run(2.5f);
        // After 2.5 s only the arm has moved, to 0.5, and the slider reads 0.5 of 1.5, a third.
        // The test expects the child to wait until the arm is at its top.
        Assert.Equal(0.5f, lift.transform.localPosition.y, 2);
        Assert.Equal(0, child.localPosition.y);
        Assert.Equal(1 / 3f, lift.heightRate.value, 2);
        Run(6);
        Assert.Equal(1, lift.transform.localPosition.y, 2);
        Assert.Equal(0.5f, child.localPosition.y, 2);
        Assert.Equal(1, lift.heightRate.value, 2);
        lift.UpwardButtonRelease();

        lift.BackwardButtonPress();
        Run(1.25f);
        // Lowering reverses the order: in 1.25 s the child drops from 0.5 to 0.25 while the arm
        // stays at 1.
        Assert.Equal(0.25f, child.localPosition.y, 2);
        Assert.Equal(1, lift.transform.localPosition.y, 2);
        Run(7);
        Assert.Equal(0, lift.transform.localPosition.y, 2);
        Assert.Equal(0, lift.heightRate.value, 2);
        lift.BaclwardButtonRelease();
    }

    /// <summary>
    /// Maps an angle from 0 to 360 into the range -180 to 180, so 354 becomes (534 % 360) - 180 =
    /// -6.
    /// </summary>
    static float Signed(float degrees) => (degrees + 180) % 360 - 180;

    [Fact]
    public void ForkTiltsToMinusSixAndBackEachPressLockedForTwoSeconds()
    {
        Application.LoadLevel(3);
        var tilt = new GameObject("Fork").AddComponent<ForkArmRotation>();
        tilt.gameObject.AddComponent<TweenRotation>().enabled = false;
        Engine.Frame(0.02f);
        tilt.normalButtonPress();
        Run(1.1f);
        Assert.Equal(0, Signed(tilt.transform.localEulerAngles.x), 2);

        tilt.slideButtonPress();
        Run(1.1f);
        Assert.Equal(-6, Signed(tilt.transform.localEulerAngles.x), 2);
        // This normal press comes only 1.1 s after the slide press and is ignored. The next one,
        // 2.2 s after, returns the fork to 0.
        tilt.normalButtonPress();
        Run(1.1f);
        Assert.Equal(-6, Signed(tilt.transform.localEulerAngles.x), 2);
        tilt.normalButtonPress();
        Run(1.1f);
        Assert.Equal(0, Signed(tilt.transform.localEulerAngles.x), 2);
    }

    /// <summary>
    /// The method names are the message names EventHandler must send. Each call appends to got, so
    /// its final text records both the order and the arguments.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public string got = "";
        void ForwardButtonPress(float value) => got += "forward " + value + ", ";
        void BrakeButtonPressReleased() => got += "brake released, ";
        void GearChange(bool state) => got += "gear " + state + ", ";
        void CameraChange() => got += "camera";
    }

    [Fact]
    public void ButtonsReachTheReceiverByMessageNameAndTheGearToggles()
    {
        Application.LoadLevel(5);
        var receiver = new GameObject("Receiver").AddComponent<Receiver>();
        var buttons = new GameObject("Buttons").AddComponent<EventHandler>();
        buttons.EventReceiveObj = receiver.gameObject;
        buttons.gearButton = new GameObject("GearButton").AddComponent<UIButton>();
        buttons.ForwardButtonPress();
        buttons.BrakeButtonReleased();
        buttons.GearButtonPress();
        // Each gear press flips the state: the first sends True and shows M_2, the second sends
        // False and shows M_1.
        Assert.Equal("M_2", buttons.gearButton.normalSprite);
        buttons.GearButtonPress();
        Assert.Equal("M_1", buttons.gearButton.normalSprite);
        buttons.CameraButtonPress();
        Assert.Equal("forward 1, brake released, gear True, gear False, camera", receiver.got);
    }

    [Fact]
    public void RingTriggersFlagFrontAndBackForAnyCollider()
    {
        Application.LoadLevel(5);
        var ring = new GameObject("Ring").AddComponent<RingSign>();
        var front = AirplaneLevel.Child(ring.gameObject, "Front").AddComponent<FrontTrigger>();
        var back = AirplaneLevel.Child(ring.gameObject, "Back").AddComponent<BackTrigger>();
        front.ringSign = back.ringSign = ring;
        var bird = new GameObject("Bird").AddComponent<Collider>();
        // A plain collider sets both flags, so the triggers do not filter what enters.
        front.gameObject.SendMessage("OnTriggerEnter", bird);
        back.gameObject.SendMessage("OnTriggerEnter", bird);
        Assert.True(ring.frontTriggerFlag && ring.backTriggerFlag);
        front.gameObject.SendMessage("OnTriggerExit", bird);
        Assert.False(ring.frontTriggerFlag);
        back.gameObject.SendMessage("OnTriggerExit", bird);
        Assert.False(ring.backTriggerFlag);
    }

    [Fact]
    public void DontDestroyKeepsItsObjectAcrossALevelLoad()
    {
        Application.LoadLevel(1);
        new GameObject("Music").AddComponent<DontDestroy>();
        new GameObject("Scenery");
        Engine.Frame(0.02f);
        Application.LoadLevel(2);
        Assert.NotNull(GameObject.Find("Music"));
        // Scenery shows that the load clears ordinary objects, so Music survives only through
        // DontDestroy.
        Assert.Null(GameObject.Find("Scenery"));
    }
}
