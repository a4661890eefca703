using UnityEngine;

/// <summary>
/// Re-enables gravity and stops floating once the boat leaves the collider named "Water", so it
/// drops. Entering it turns gravity off.
/// </summary>
public class BoatBehaviour : MonoBehaviour {

    public Transform water;
    
    private void OnTriggerExit(Collider col)
    {
        if(col.name == "Water")
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.transform.parent.GetComponent<FloatScript>().enabled = false;
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only the collider named "Water", as on exit.
        if (col.name != "Water")
        {
            return;
        }
        gameObject.GetComponent<Rigidbody>().useGravity = false;
        // A tilt of more than 45 degrees from the water's up axis on entry counts as capsized and
        // fails the level; otherwise the parent floats.
        if (Vector3.Angle(this.transform.up, water.up) > 45)
        {
            GameObject.Find("GameManager").SendMessage("FailedBehaviour");
        }
        else
        {
            gameObject.transform.parent.GetComponent<FloatScript>().enabled = true;
        }        
    }
}
