/*
 * Sets PlaneController.isAirField while a collider tagged "AirPlane" is inside this trigger.
 */
using UnityEngine;

public class AirplaneField : MonoBehaviour {

	void OnTriggerEnter(Collider col)
    {
        if(col.tag=="AirPlane")
        {

            PlaneController.isAirField = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.tag=="AirPlane")
        {
            PlaneController.isAirField = false;
        }
    }
}
