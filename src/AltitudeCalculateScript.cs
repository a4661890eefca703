/*
 * Estimates altitude by casting a ray down from 10 units below the object and adding the 10 back.
 * At y 50 over ground at 0 the hit is at 40, giving 50; with no hit it uses world y.
 */
using UnityEngine.UI;
using UnityEngine;

public class AltitudeCalculateScript : MonoBehaviour
{

    public int Altitude;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Ray ray = new Ray(transform.position - Vector3.up * 10, -Vector3.up);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            Altitude = (int)hit.distance + 10;
            Debug.DrawRay(ray.origin, -Vector3.up, Color.red);
        }
        else
        {
            Altitude = (int)transform.position.y;
        }

    }
}
