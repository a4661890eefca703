/*
 * Sets the ring sign's back flag while any collider overlaps this trigger, with no tag check.
 */
using UnityEngine;

public class BackTrigger : MonoBehaviour {
    public RingSign ringSign;

	void OnTriggerEnter(Collider col)
    {
        ringSign.backTriggerFlag = true;
    }

    void OnTriggerExit(Collider col)
    {

        ringSign.backTriggerFlag = false;
    }
}
