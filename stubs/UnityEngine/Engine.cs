// Stand-in for the Unity engine's player loop (not Unity itself). Engine.Frame is the one member
// that Unity does not have: the host calls it to run one frame. Physics messages are not made
// here; the host sends them with SendMessage, as the physics engine would.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static double frameTime, fixedTime;

        // Start, then FixedUpdate and a physics step for each whole fixed step of scaled time,
        // Update, the coroutines that are due, LateUpdate.
        public static void Frame(float deltaTime)
        {
            float scaled = deltaTime * Time.timeScale;
            Time.unscaledDeltaTime = deltaTime;
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => b.enabled && started.Add(b)))
                Call(behaviour, "Start");
            while (fixedTime + Time.fixedDeltaTime <= frameTime + scaled + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.time = (float)fixedTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                foreach (var body in Active<Rigidbody>())
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            frameTime += scaled;
            Time.time = (float)frameTime;
            Time.deltaTime = scaled;
            Send("Update");
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            foreach (var routine in routines.Where(r => r.resumeAt <= frameTime + 1e-6).ToList())
                Step(routine);
            Send("LateUpdate");
        }

        internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Send(string method)
        {
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => b.enabled && started.Contains(b)))
                Call(behaviour, method);
        }

        // Calls the named method, private too; the value goes only to a method that takes one.
        internal static bool Call(MonoBehaviour behaviour, string method, object value = null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo found = null;
            for (var type = behaviour.GetType(); found == null && type != null; type = type.BaseType)
                found = type.GetMethods(flags).Where(m => m.Name == method && m.GetParameters().Length <= (value == null ? 0 : 1))
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 1 ? new[] { value } : null, null);
            return found != null;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        // Runs to the next yield; a WaitForSeconds resumes it once that much scaled time passes.
        static void Step(Routine routine)
        {
            if (routine.body.MoveNext())
                routine.resumeAt = frameTime + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            else
                routines.Remove(routine);
        }

        internal static void Unload()
        {
            objects.RemoveAll(o => !Root(o).kept);
            started.RemoveWhere(b => !objects.Contains(b.gameObject));
            routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
        }

        static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
    }
}
