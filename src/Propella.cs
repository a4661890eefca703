using UnityEngine;

public class Propella : MonoBehaviour {
    private Transform myTrans;

    // Use this for initialization
    void Start () {
        myTrans = this.transform;
    }

    // Update is called once per frame
    void Update () {
        // Turns 18 degrees per frame, so the spin rate depends on frame rate: 60 fps gives 1080
        // degrees per second.
        myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x, myTrans.localEulerAngles.y, myTrans.localEulerAngles.z - 18);
    }
}
