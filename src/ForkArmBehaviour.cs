/*
 * Drives a two-stage lift. While up is held the main arm rises to thirdState and then the child
 * arm rises to childThirdState; while down is held the child lowers to childFirstState first and
 * then the main arm to firstState. Both stages move 0.2 units per second in local y. Each frame
 * the combined travel is shown on the heightRate slider as a fraction of full travel, and the
 * button methods only set the flags that Update reads.
 */
using UnityEngine;

public class ForkArmBehaviour : MonoBehaviour {

    public int currentArmState;
    public Transform childArm;
    public float firstState;
    public float secondState;
    public float thirdState;

    public float childFirstState;
    public float childSecondState;
    public float childThirdState;

    public bool upFlag;
    public bool downFlag;

    float childArmHeight;
    float armHeight;
    public UISlider heightRate;

    float length;
    float currentLength;
    // Use this for initialization
    void Start () {
        armHeight = transform.localPosition.y;
        childArmHeight = childArm.localPosition.y;
        upFlag = false;
        downFlag = false;
        // Full travel of both stages, e.g. firstState 0, thirdState 1, childFirstState 0 and
        // childThirdState 0.5 give 1.5.
        length = thirdState + childThirdState - firstState - childFirstState;
	}
	
	// Update is called once per frame
	void Update () {
        currentLength = armHeight + childArmHeight - firstState - childFirstState;
        // With those values, the arm at 1 and the child at 0.25 give 1.25 / 1.5, about 0.83.
        heightRate.value = currentLength / length;
        if (upFlag == true)
        {
            armHeight += Time.deltaTime / 5;
            if (armHeight >= thirdState)
            {
                armHeight = thirdState;
                transform.localPosition = new Vector3(transform.localPosition.x, armHeight, transform.localPosition.z);
            }
            if(armHeight >= thirdState)
            {
                if(childArmHeight >= childThirdState)
                {
                    // Returning here also skips the down block for this frame.
                    return;
                }
                childArm.localPosition = new Vector3(childArm.localPosition.x, childArm.localPosition.y + Time.deltaTime / 5, childArm.localPosition.z);
                childArmHeight = childArm.localPosition.y;
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, armHeight, transform.localPosition.z);
            }
        }
        if (downFlag == true)
        {
            childArmHeight -= Time.deltaTime / 5;
            if (childArmHeight <= childFirstState)
            {
                childArmHeight = childFirstState;
                childArm.localPosition = new Vector3(childArm.localPosition.x, childArmHeight, childArm.localPosition.z);
            }
            // The main arm only starts lowering once the child arm has reached its bottom.
            if (childArmHeight <= childFirstState)
            {
                if (armHeight <= firstState)
                {
                    return;
                }
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - Time.deltaTime / 5, transform.localPosition.z);
                armHeight = transform.localPosition.y;
            }
            else
            {
                childArm.localPosition = new Vector3(childArm.localPosition.x, childArmHeight, childArm.localPosition.z);
            }
        }
    }

    public void UpwardButtonPress()
    {
        upFlag = true;
    }
    
    public void UpwardButtonRelease()
    {
        upFlag = false;
    }

    public void BackwardButtonPress()
    {
        downFlag = true;
    }

    public void BaclwardButtonRelease()
    {
        downFlag = false;
    }
}
