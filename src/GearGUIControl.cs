/*
 * Maps the gear slider's value to PlaneController's shared gearLevel and takeoff flag every frame.
 */
using UnityEngine;

public class GearGUIControl : MonoBehaviour
{

    UISlider slider;

    // Use this for initialization
    void Start()
    {
        slider = gameObject.GetComponent<UISlider>();

    }

    // Update is called once per frame
    void Update()
    {
        // Fifths of the slider: (0.8, 1] is gear 4 down to [0, 0.2] for gear 0.
        if (slider.value > 0.8f)
        {
            PlaneController.gearLevel = 4;
        }
        else if (slider.value > 0.6f && slider.value <= 0.8f)
        {
            PlaneController.gearLevel = 3;
        }
        else if (slider.value > 0.4f && slider.value <= 0.6f)
        {
            PlaneController.gearLevel = 2;
        }
        else if (slider.value > 0.2f && slider.value <= 0.4f)
        {
            PlaneController.gearLevel = 1;
        }
        else if (slider.value >= 0.0f && slider.value <= 0.2f)
        {
            PlaneController.gearLevel = 0;
        }

        // Takeoff flips at 0.1, inside gear 0's band. At 0.15 gearLevel is 0 yet isTakeOff is
        // true, which lets PlaneController lift a stopped plane to speed 8.
        if (slider.value > 0.1f)
        {
            PlaneController.isTakeOff = true;
        }
        else
        {
            PlaneController.isTakeOff = false;
        }


    }


}
