/*
 * Keeps its GameObject alive across scene loads, starting from Start.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
    public DontDestroy()
    {

    }
    void Start()
    {
        Object.DontDestroyOnLoad(gameObject);
    }

    public void ResetArea()
    {

    }
}
