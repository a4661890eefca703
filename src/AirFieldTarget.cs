/*
 * Marks a landing target. Once the plane is inside this trigger while on the airfield and not
 * taking off, it reports level success to GameManager a single time. Until then it pulses the
 * indicator's alpha, and turning the public signing flag off fades the indicator to zero.
 */
using UnityEngine;

public class AirFieldTarget : MonoBehaviour {

    public GameObject indicator;
    public float colorDumping = 2.0f;
    public bool signing;
    bool signEnabled = true;
    bool isTriggerInFlag = false;
    GameObject gameManager;
    public float currentAlpha = 0;
    /// <summary>
    /// Latches after the first success so LevelSuccess is not called again on later frames.
    /// </summary>
    bool successPassFlag = false;
	// Use this for initialization
	void Start () {
        gameManager = GameObject.Find("GameManager");
        Color indicatorColor = indicator.GetComponent<Renderer>().material.color;
        // The indicator starts at currentAlpha, 0 by default, so it stays invisible until Update
        // pulses it.
        indicatorColor.a = currentAlpha;
        indicator.GetComponent<Renderer>().material.color = indicatorColor;
	}
	
	// Update is called once per frame
	void Update () {

        // isTakeOff is false only while the gear slider is at or below 0.1, so the plane must be
        // throttled down on the field.
        if(PlaneController.isAirField && !PlaneController.isTakeOff)
        {
            if (isTriggerInFlag && !successPassFlag)
            {
                successPassFlag = true;
                gameManager.GetComponent<GameManager>().LevelSuccess();

                Color indicatorColor = indicator.GetComponent<Renderer>().material.color;
                indicatorColor.a = 0;
                indicator.GetComponent<Renderer>().material.color = indicatorColor;
                signEnabled = signing = false;
            }

        }
        

        if(signEnabled)
        {
            Color indicatorColor = indicator.GetComponent<Renderer>().material.color;
            // PingPong runs from 0 to 1 and back; with colorDumping 2 one full fade in and out
            // takes one second.
            indicatorColor.a = Mathf.PingPong(Time.time * colorDumping, 1);
            indicator.GetComponent<Renderer>().material.color = indicatorColor;
        }

        if (signing != signEnabled)
        {
            signEnabled = signing;
            if (!signEnabled)
            {
                Color indicatorColor = indicator.GetComponent<Renderer>().material.color;
                indicatorColor.a = 0;
                indicator.GetComponent<Renderer>().material.color = indicatorColor;
            }
        }
	}
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "AirPlane")
        {
            isTriggerInFlag = true;
        }
    }
    

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "AirPlane")
        {
            isTriggerInFlag = false;
        }
    }
}
