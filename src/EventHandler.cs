/*
 * Relays UI button presses to EventReceiveObj by SendMessage, passing 1 for forward, -1 for brake
 * and 0 on release. The gear button toggles a local state and sprite and sends the new state.
 */
using UnityEngine;

public class EventHandler : MonoBehaviour {

    public GameObject EventReceiveObj;
    public UIButton gearButton;
    bool gearState;

	// Use this for initialization
	void Start () {
	}
    public void ForwardButtonPress()
    {
        // DontRequireReceiver means no error is raised if no component on the target has a
        // matching method.
        EventReceiveObj.SendMessage("ForwardButtonPress", 1.0f, SendMessageOptions.DontRequireReceiver);
    }
    public void ForwardButtonReleased()
    {
        EventReceiveObj.SendMessage("ForwardButtonPressReleased", 0, SendMessageOptions.DontRequireReceiver);
    }
    public void BrakeButtonPress()
    {
        EventReceiveObj.SendMessage("BrakeButtonPress", -1.0f, SendMessageOptions.DontRequireReceiver);
    }
    public void BrakeButtonReleased()
    {
        EventReceiveObj.SendMessage("BrakeButtonPressReleased", 0, SendMessageOptions.DontRequireReceiver);
    }


    public void GearButtonPress()
    {
        if (!gearState)
        {
            gearState = true;
            gearButton.normalSprite = "M_2";
            EventReceiveObj.SendMessage("GearChange", true, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            gearState = false;
            gearButton.normalSprite = "M_1";
            EventReceiveObj.SendMessage("GearChange", false, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void CameraButtonPress()
    {
        // Uses the default options, so the target is expected to have a CameraChange receiver.
        EventReceiveObj.SendMessage("CameraChange");
    }
}
