using UnityEngine;

/// <summary>
/// The radar on the level's vehicle; GameManager switches it off when the level ends.
/// </summary>
public class RadarSystem : MonoBehaviour {
}
