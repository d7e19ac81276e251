// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the members the
// scripts call, plus Engine, the few calls a host makes to register scenes, press keys and run
// frames the way Unity runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public override string ToString() { return name; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public enum KeyCode { None, Escape }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Activate(activeInHierarchy);
        }

        void Activate(bool active)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList()) b.Activate(active);
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Activate(active);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is Behaviour && activeInHierarchy) ((Behaviour)(object)c).Activate(true);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        /// <summary>Calls the method of that name on each behaviour here, as physics delivers OnTriggerEnter.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public class Transform : Component
    {
        /// <summary>
        /// The position here is a plain field and does not follow the parent, unlike Unity, where a
        /// child's world position moves with its parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        /// <summary>
        /// Adds the angles to each Euler component and wraps them with %, which keeps negative
        /// values negative; Unity rotates with quaternions and reads eulerAngles back in 0..360.
        /// </summary>
        public void Rotate(Vector3 angles)
        {
            Vector3 e = eulerAngles + angles;
            eulerAngles = new Vector3(e.x % 360, e.y % 360, e.z % 360);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true, awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }

        internal void Activate(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (isEnabled) Send(active ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls a message method, public or not, logging what it throws as Unity does.</summary>
        internal void Send(string methodName, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            if (m == null) return;
            try { m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
        public void StopAllCoroutines() { Engine.StopRoutines(this); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Input
    {
        internal static KeyCode pressed;
        public static bool GetKeyDown(KeyCode key) { return key == pressed; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        internal static string pending; // loaded when the next frame begins, after the current one
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(string name) { pending = name; }
        public static void LoadLevel(int index) { pending = Engine.scenes[index].Key; }
    }

    /// <summary>Unity's saved preferences: ints and floats kept apart, saved to a plain text file in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(FileName))
                    foreach (string[] p in System.IO.File.ReadAllLines(FileName).Select(l => l.Split('\t')))
                        values[p[0]] = p[1] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void DeleteAll() { values = new Dictionary<string, object>(); }

        public static void Save()
        {
            System.IO.File.WriteAllLines(FileName, Values.Select(p => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}",
                p.Key, p.Value is int ? "i" : "f", p.Value)));
        }
    }

    public class Collider : Component
    {
        /// <summary>
        /// A plain flag with no effect of its own; here only the host's Hit reads it, whereas in
        /// Unity disabling a collider stops contacts.
        /// </summary>
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Collision { }

    public class AnimationState
    {
        public float speed = 1, time, length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;

        public AnimationState this[string name] { get { return states.ContainsKey(name) ? states[name] : null; } }
        public void AddClip(string name, float length) { states[name] = new AnimationState { length = length }; }
        /// <summary>
        /// Only records the name, and no state's time ever advances, unlike Unity, which plays the
        /// clip over the following frames.
        /// </summary>
        public void Play(string name) { playing = name; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { Debug.Log("audio: play " + clip); }
        public void Stop() { Debug.Log("audio: stop " + clip); }
        public void PlayOneShot(AudioClip oneShot) { Debug.Log("audio: one shot " + oneShot); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    /// <summary>What a host calls: scenes in build order, key presses and frames.</summary>
    public static class Engine
    {
        internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public float wake; }

        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;

        public static IEnumerable<GameObject> Objects { get { return objects; } }
        public static string Scene { get { return scenes[Application.loadedLevel].Key; } }

        public static void AddScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Unloads the scene: its behaviours get OnDisable, then its objects, coroutines and invokes are gone.</summary>
        public static void Load(string name)
        {
            // Only OnDisable is sent; Unity also sends OnDestroy to the behaviours of a scene it
            // unloads.
            foreach (Behaviour b in Behaviours()) if (b.isActiveAndEnabled) b.Send("OnDisable");
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            Application.pending = null;
            Application.loadedLevel = scenes.FindIndex(s => s.Key == name);
            scenes[Application.loadedLevel].Value();
        }

        public static void PressKey(KeyCode key) { Input.pressed = key; }

        public static void Frame(float length)
        {
            if (Application.pending != null) Load(Application.pending);
            frameCount++;
            Time.deltaTime = length * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Behaviours())
                if (b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) b.Send("Update");
            foreach (Routine r in routines.ToList())
                if (r.frame < frameCount && r.wake <= Time.time && routines.Remove(r) && r.owner.gameObject.activeInHierarchy)
                    Step(r.owner, r.it);
            foreach (Invoke i in invokes.ToList())
                while (invokes.Contains(i) && i.next <= Time.time && i.owner.gameObject.activeInHierarchy)
                {
                    i.next += i.rate;
                    i.owner.Send(i.method);
                }
            Input.pressed = KeyCode.None;
        }

        static List<Behaviour> Behaviours() { return objects.SelectMany(o => o.GetComponents<Behaviour>()).ToList(); }

        internal static void StopRoutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == owner); }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits scaled time.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator it)
        {
            if (!it.MoveNext()) return;
            WaitForSeconds wait = it.Current as WaitForSeconds;
            routines.Add(new Routine { owner = owner, it = it, frame = frameCount, wake = Time.time + (wait == null ? 0 : wait.seconds) });
        }
    }
}
