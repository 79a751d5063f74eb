// A plain stand-in for the Unity engine, not Unity: the frame loop, time, input, coroutines,
// triggers and scene loading. The host loads the first scene with Load and runs each frame with Frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Component> components = new List<Component>();
        private static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        private static readonly List<(MonoBehaviour owner, double time, int frame, System.Action action)> waiting = new List<(MonoBehaviour, double, int, System.Action)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static string pending;
        private static int frame;
        internal static double now;

        // Called after each scene load, once every Awake and OnEnable has run.
        public static event System.Action Loaded;

        public static void AddScene(string name, System.Action build) => scenes[name] = build;

        public static void Load(string name)
        {
            pending = name;
            LoadPending();
        }

        // One frame of 0.02 s with the named inputs held.
        public static void Frame(params string[] held)
        {
            Input.Next(held);
            frame++;
            Time.deltaTime = 0.02f * Time.timeScale;
            now += 0.02 * Time.timeScale;
            List<Behaviour> on = components.OfType<Behaviour>().Where(b => b.isOn).ToList();
            foreach (Behaviour behaviour in on.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (Behaviour behaviour in on) if (behaviour.isOn) behaviour.Send("Update");
            var due = waiting.FindAll(w => w.frame <= frame && now >= w.time - 1e-6);
            waiting.RemoveAll(due.Contains);
            foreach (var wait in due) if (!wait.owner.gameObject.destroyed) wait.action();
            Touch();
            if (pending != null) LoadPending();
        }

        internal static void LoadScene(string name) => pending = name;

        // Runs a coroutine to its next yield, then waits a frame or the seconds it asks for.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) Later(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine));
        }

        internal static void Later(MonoBehaviour owner, float delay, System.Action action) =>
            waiting.Add((owner, now + delay, frame + 1, action));

        internal static void Destroy(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                components.Remove(component);
                component.Send("OnDestroy");
            }
        }

        private static void LoadPending()
        {
            string name = pending;
            pending = null;
            foreach (Transform root in components.OfType<Transform>().Where(t => t.parent == null && !t.gameObject.kept).ToList())
                Destroy(root.gameObject);
            int first = components.Count;
            scenes[name]();
            List<Component> added = components.Skip(first).ToList();
            // the loader fills the UnityEvent fields
            foreach (Component component in added)
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.FieldType == typeof(UnityEvent) && field.GetValue(component) == null) field.SetValue(component, new UnityEvent());
            foreach (MonoBehaviour behaviour in added.OfType<MonoBehaviour>())
                if (!behaviour.gameObject.destroyed) behaviour.Send("Awake");
            foreach (Behaviour behaviour in added.OfType<Behaviour>().Where(b => !b.gameObject.destroyed))
            {
                behaviour.live = true;
                behaviour.Sync();
            }
            Loaded?.Invoke();
        }

        // Sends OnTriggerEnter and OnTriggerExit to both objects when two boxes, one a trigger,
        // begin or stop overlapping.
        private static void Touch()
        {
            List<Collider> colliders = components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToList();
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                        overlapping.Add((colliders[i], colliders[j]));
            foreach (var pair in overlapping.Except(touching).ToList()) Tell(pair, "OnTriggerEnter");
            foreach (var pair in touching.Except(overlapping).Where(p => !p.Item1.gameObject.destroyed && !p.Item2.gameObject.destroyed))
                Tell(pair, "OnTriggerExit");
            touching = overlapping;
        }

        private static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour behaviour in pair.a.GetComponents<MonoBehaviour>()) behaviour.Send(message, pair.b);
            foreach (MonoBehaviour behaviour in pair.b.GetComponents<MonoBehaviour>()) behaviour.Send(message, pair.a);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        public static float time => (float)Engine.now;
    }

    public enum KeyCode { P, Escape }

    // The host says which names are held in the coming frame: Fire1, Left, Right, P, Escape.
    public static class Input
    {
        private static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        internal static void Next(string[] names)
        {
            before = held;
            held = new HashSet<string>(names);
        }

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !before.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());

        public static float GetAxisRaw(string axisName) => (held.Contains("Right") ? 1 : 0) - (held.Contains("Left") ? 1 : 0);

        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene loads at the end of the current frame.
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
