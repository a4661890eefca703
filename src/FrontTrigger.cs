/*
 * Sets the ring sign's front flag while any collider overlaps this trigger, logging each entering
 * collider's tag.
 */
using UnityEngine;

public class FrontTrigger : MonoBehaviour {
    public RingSign ringSign;
	
	void OnTriggerEnter(Collider col)
    {
        Debug.Log(col.tag);
        ringSign.frontTriggerFlag = true;
    }

    void OnTriggerExit(Collider col)
    {
        ringSign.frontTriggerFlag = false;
    }
}
