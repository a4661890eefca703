using UnityEngine;

/// <summary>
/// A ring to fly through; FrontTrigger and BackTrigger flag while a collider is in its front or back.
/// </summary>
public class RingSign : MonoBehaviour {
    public bool frontTriggerFlag;
    public bool backTriggerFlag;
}
