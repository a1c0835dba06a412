// Stand-in for the Unity engine: only the API that the game's scripts call. GameObjects form the
// scene and send the engine's messages (Awake, OnEnable, OnDisable) as they are made, shown and
// hidden; the host (example/) builds the scene and runs the player loop (Start, Update).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

    public class Object {
        bool destroyed;

        public virtual string name { get; set; }

        // As in the engine, a destroyed object compares equal to null and tests as false.
        public static bool operator ==(Object x, Object y) {
            // Only == and the bool conversion treat a destroyed object as null. Equals below is
            // plain reference equality, whereas Unity's Equals also reports a destroyed object as
            // equal to null.
            bool xNull = (object)x == null || x.destroyed;
            bool yNull = (object)y == null || y.destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) {
            return !(x == y);
        }

        public static implicit operator bool(Object o) {
            return o != null;
        }

        public override bool Equals(object other) {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gives the bare name, whereas Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() {
            return name;
        }

        /// <summary>
        /// Takes effect at once, sending OnDisable and detaching the object during the call,
        /// whereas Unity destroys at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject go = obj as GameObject;
            if (go != null) {
                go.Remove();
            }
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object {
            IEnumerable<GameObject> objects = GameObject.scene.Where(go => includeInactive || go.activeInHierarchy);
            if (typeof(T) == typeof(GameObject)) {
                return objects.Cast<T>().ToArray();
            }
            return objects.SelectMany(go => go.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy) {
                Broadcast(value);
            }
        }

        // Awake (once) and OnEnable when the object comes into the shown scene, OnDisable when it
        // leaves it; children that are themselves active follow.
        void Broadcast(bool enable) {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
                Enable(behaviour, enable);
            }
            foreach (Transform child in transform.children.ToArray()) {
                if (child.gameObject.active) {
                    child.gameObject.Broadcast(enable);
                }
            }
        }

        static void Enable(MonoBehaviour behaviour, bool enable) {
            if (enable && !behaviour.awake) {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, enable ? "OnEnable" : "OnDisable");
        }

        internal void Remove() {
            if (activeInHierarchy) {
                Broadcast(false);
            }
            foreach (Transform child in transform.children.ToArray()) {
                Destroy(child.gameObject);
            }
            foreach (Component component in components) {
                Destroy(component);
            }
            transform.SetParent(null);
            scene.Remove(this);
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy) {
                Enable(behaviour, true);
            }
            return component;
        }

        public T GetComponent<T>() {
            return GetComponents<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type) {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>() {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            if (!includeInactive && !activeInHierarchy) {
                return new T[0];
            }
            return GetComponents<T>().Concat(transform.children.SelectMany(
                child => child.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        /// <summary>
        /// When no script has the method, this passes silently, unlike Unity, whose SendMessage by
        /// default logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
                Send(behaviour, methodName, value == null ? new object[0] : new[] { value });
            }
        }

        // Calls the named method, public or not, as the engine's messages do; no receiver is fine.
        internal static void Send(object target, string methodName, params object[] args) {
            for (Type type = target.GetType(); type != null; type = type.BaseType) {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                if (method != null) {
                    try {
                        method.Invoke(target, args);
                    } catch (TargetInvocationException e) {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
        internal bool awake;

        // The delay is not waited for: the method runs at once.
        public void Invoke(string methodName, float time) {
            GameObject.Send(this, methodName);
        }

        // The routine is run through to its end at once.
        public Coroutine StartCoroutine(IEnumerator routine) {
            while (routine.MoveNext()) {
                IEnumerator inner = routine.Current as IEnumerator;
                if (inner != null) {
                    StartCoroutine(inner);
                }
            }
            return new Coroutine();
        }
    }

    public class Coroutine {
    }

    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent) {
            if (parent != null) {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null) {
                parent.children.Add(this);
            }
        }

        /// <summary>
        /// Adds the angles straight onto eulerAngles and keeps the remainder of 360, which can be
        /// negative. Unity rotates through a quaternion in local space and reports eulerAngles from
        /// 0 to 360.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) {
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360f, (eulerAngles.y + yAngle) % 360f,
                (eulerAngles.z + zAngle) % 360f);
        }

        public IEnumerator GetEnumerator() {
            return children.GetEnumerator();
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }

        public override string ToString() {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public class Sprite : Object {
    }

    public class Collider : Component {
    }

    public class AudioSource : Behaviour {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            Console.WriteLine("sound: " + name + " plays");
        }

        public void Stop() {
            if (isPlaying) {
                Console.WriteLine("sound: " + name + " stops");
            }
            isPlaying = false;
        }
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, List<StateMachineBehaviour>> states = new Dictionary<string, List<StateMachineBehaviour>>();

        public void SetBool(string paramName, bool value) {
            bools[paramName] = value;
            Console.WriteLine("animation: " + name + " " + paramName + " " + value);
        }

        public bool GetBool(string paramName) {
            bool value;
            return bools.TryGetValue(paramName, out value) && value;
        }

        // Host side: the animator controller's states and the behaviours they carry.
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour) {
            if (!states.ContainsKey(stateName)) {
                states[stateName] = new List<StateMachineBehaviour>();
            }
            states[stateName].Add(behaviour);
        }

        /// <summary>
        /// Only calls OnStateEnter on the behaviours added for that state, with an empty state info
        /// and layer 0. Unlike Unity, it sends no OnStateExit to the state being left and does
        /// nothing for an unknown state.
        /// </summary>
        public void Play(string stateName) {
            List<StateMachineBehaviour> behaviours;
            if (states.TryGetValue(stateName, out behaviours)) {
                foreach (StateMachineBehaviour behaviour in behaviours) {
                    behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
                }
            }
        }
    }

    public struct AnimatorStateInfo {
    }

    public class StateMachineBehaviour : Object {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        }
    }

    // Saved in a file in the working folder, so a restarted game keeps its settings.
    public static class PlayerPrefs {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values {
            get {
                if (values == null) {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName)) {
                        foreach (string line in File.ReadAllLines(FileName)) {
                            int tab = line.IndexOf('\t');
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Parses whatever string is stored, so a value saved with SetString reads back as an int.
        /// Unity keeps ints and strings apart and gives the default on a type mismatch.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) {
            int value;
            return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "") {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Writes the file on every change, whereas Unity writes on Save or when the application
        /// quits.
        /// </summary>
        public static void SetString(string key, string value) {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll() {
            Values.Clear();
            Save();
        }

        public static void Save() {
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Debug {
        // A test may make this a debug build.
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) {
            Console.WriteLine("log: " + message);
        }
    }

    public static class Application {
        public static event Action quitting;

        public static void OpenURL(string url) {
            Console.WriteLine("url: " + url);
        }

        public static void Quit() {
            Console.WriteLine("app: quit");
            if (quitting != null) {
                quitting();
            }
        }
    }

    public static class Time {
        public static float timeScale = 1f;
    }

    // This machine's figures; a test may lower them.
    public static class SystemInfo {
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int processorCount = Environment.ProcessorCount;
    }

    public static class Input {
        // Set by the host for the one frame that they last.
        public static KeyCode? keyUp;
        public static Touch[] touches = new Touch[0];

        public static bool GetKeyUp(KeyCode key) {
            return keyUp == key;
        }
    }

    public enum KeyCode {
        None, Backspace, Tab, Return, Escape, Space, Menu
    }

    public struct Touch {
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase {
        Began, Moved, Stationary, Ended, Canceled
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute {
        public readonly string header;

        public HeaderAttribute(string header) {
            this.header = header;
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
