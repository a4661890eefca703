// Stand-in for the Unity engine's built-in components and services (not Unity itself): there is no
// rendering, sound, gravity or collision; a collider is a box at its transform's position and
// localScale, which only raycasts see. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public class Collider : Component
    {
        // The distance along the ray to the box's near face, when the ray meets the box.
        internal bool Raycast(Ray ray, out float distance)
        {
            Vector3 o = ray.origin - transform.position, d = ray.direction, e = transform.localScale * 0.5f;
            float[] origin = { o.x, o.y, o.z }, direction = { d.x, d.y, d.z }, extent = { e.x, e.y, e.z };
            float near = 0, far = float.MaxValue;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (Math.Abs(origin[i]) > extent[i])
                        return false;
                    continue;
                }
                float t1 = (-extent[i] - origin[i]) / direction[i], t2 = (extent[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return false;
            }
            distance = near;
            return true;
        }
    }

    // Made by the host with the other object when it reports a collision.
    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other) => gameObject = other;
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        // The nearest box of an active object that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var collider in Engine.Active<Collider>())
                if (collider.Raycast(ray, out float distance) && distance < hitInfo.distance)
                    hitInfo.distance = distance;
            return hitInfo.distance < float.MaxValue;
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class AudioClip : Object
    {
    }

    // No sound device: playing is a no-op.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }

        // Drops every object that DontDestroyOnLoad did not keep.
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Engine.Unload();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        // The host's part: what the keys or the stick give.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    // Placeholder: the scripts name this namespace but use none of it.
    public class Text
    {
    }
}

namespace UnityEngine.EventSystems
{
    // Placeholder: the scripts name this namespace but use none of it.
    public class EventSystem
    {
    }
}
