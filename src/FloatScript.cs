/*
 * Bobs the object up and down by adding a cosine-shaped offset to y each frame. Each instance gets
 * its own random frequency between frequMin and frequMax.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatScript : MonoBehaviour {

    public float frequMin = 0.4f;
    public float frequMax = 0.9f;
    public float height = 0.000009f;
    
    private float randomFrequency;

    // Use this for initialization
    void Start () {
        randomFrequency = Random.Range(frequMin, frequMax);
    }
	
	// Update is called once per frame
	void Update () {
        transform.position = new Vector3(transform.position.x, transform.position.y + Mathf.Cos(Time.time * randomFrequency) * height, transform.position.z);
    }
}
