/*
 * Tilts the fork between 0 and -6 degrees about X with a TweenRotation, and the two buttons can
 * only alternate. A press is accepted only if its own flag is set; it clears that flag and, two
 * seconds later, sets the other button's flag. Slide is allowed first, since Start enables only
 * slideFlag.
 */
using UnityEngine;
using System.Collections;

public class ForkArmRotation : MonoBehaviour {
    public float armRotation;
    bool normalFlag;
    bool slideFlag;

	// Use this for initialization
	void Start () {
        slideFlag = true;
        normalFlag = false;
    }
	
    public void normalButtonPress()
    {
        if (normalFlag == true)
        {
            transform.GetComponent<TweenRotation>().to = new Vector3(0, 0, 0);
            transform.GetComponent<TweenRotation>().from = new Vector3(-6, 0, 0);

            // Resetting before enabling replays the tween from its new from value.
            transform.GetComponent<TweenRotation>().ResetToBeginning();
            transform.GetComponent<TweenRotation>().enabled = true;
            normalFlag = false;
			StartCoroutine(setSlideFlag());
        }
    }
    public void slideButtonPress()
    {
        if (slideFlag == true)
        {
            transform.GetComponent<TweenRotation>().from = new Vector3(0, 0, 0);
            transform.GetComponent<TweenRotation>().to = new Vector3(-6, 0, 0);

            transform.GetComponent<TweenRotation>().ResetToBeginning();
            transform.GetComponent<TweenRotation>().enabled = true;
            slideFlag = false;
            StartCoroutine(setNormalFlag());
        }
    }
    IEnumerator setSlideFlag()
    {
        yield return new WaitForSeconds(2f);
        slideFlag = true;
    }
    IEnumerator setNormalFlag()
    {
        yield return new WaitForSeconds(2f);
        normalFlag = true;
    }
}
