// Stand-in for the Unity engine: the frame loop, the host's part. Step runs one frame as Unity orders
// it: Awake, Start, FixedUpdate, trigger checks, Update, coroutines and Invokes that are due, LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        private static int frame;

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float since;
            public int frame;
        }

        // Runs one frame; answers false once the application has asked to quit.
        public static bool Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frame++;
            // Awake runs at the start of the next Step, not inside AddComponent as in Unity.
            // Fields set right after AddComponent are therefore already in place when Awake runs.
            foreach (MonoBehaviour script in Components<MonoBehaviour>().Where(s => !s.awake).ToList())
            {
                if (!script.destroyed)
                {
                    script.awake = true;
                    Send(script, "Awake");
                }
            }
            foreach (MonoBehaviour script in Components<MonoBehaviour>().Where(s => s.enabled && !s.started).ToList())
            {
                script.started = true;
                if (Send(script, "Start") is IEnumerator routine)
                    StartCoroutine(script, routine);
            }
            // FixedUpdate runs exactly once per frame with the frame's deltaTime, where Unity runs
            // it zero or more times per frame at the fixed timestep.
            Broadcast("FixedUpdate");
            CheckTriggers();
            Broadcast("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed)
                    routines.Remove(routine);
                else if (routine.wait is WaitForSeconds wait ? Time.time - routine.since >= wait.seconds - 0.0001f : frame > routine.frame)
                    Advance(routine);
            }
            Broadcast("LateUpdate");
            Input.KeysUp.Clear();
            Input.MouseButtonsDown.Clear();
            return !QuitRequested;
        }

        // Destroys everything and sets the time to 0, for a fresh run.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                Object.Destroy(go);
            routines.Clear();
            touching.Clear();
            Time.time = 0;
            frame = 0;
            QuitRequested = false;
        }

        internal static IEnumerable<T> Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Components<MonoBehaviour>().Where(s => s.started).ToList())
            {
                if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy)
                    Send(script, message);
            }
        }

        // Calls the method of that name, private or public, where the component has one.
        internal static object Send(Component component, string message, params object[] args)
        {
            var key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            return method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        // OnTriggerEnter to the scripts of both objects when two enabled box colliders start to overlap.
        private static void CheckTriggers()
        {
            // Every enabled box counts, with no isTrigger flag or Rigidbody needed, and there is
            // no OnTriggerStay or OnTriggerExit, unlike Unity.
            List<BoxCollider> boxes = Components<BoxCollider>().Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            List<(BoxCollider, BoxCollider)> entered = now.Where(pair => !touching.Contains(pair)).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
        }

        // Runs to the first yield at once; the frame loop goes on with it when its wait is over.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        private static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.since = Time.time;
            routine.frame = frame;
        }

        internal static IEnumerator CallLater(MonoBehaviour owner, string methodName, float delay)
        {
            yield return new WaitForSeconds(delay);
            Send(owner, methodName);
        }
    }
}
