// Stand-in for the Unity engine, not the engine: only the members that src/ calls, plus the
// engine's own part that every script needs (Engine.Frame: Awake, Start, Update, coroutines,
// invokes and scene loads). Objects have no physics, rendering or input: the start plays those.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Names the object and its type, so that two objects of one type give different texts.
        /// </summary>
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Copies the object with its components and children, as a root of the loaded scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Copy(original.transform.GetChild(i).gameObject, copy.transform);
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Components<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        /// <summary>
        /// This object's components of type T, then those of its active descendants, in hierarchy order.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = gameObject.components.OfType<T>().ToList();
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    found.AddRange(transform.GetChild(i).GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>
        /// Calls the named method after time seconds, then every repeatRate seconds; a rate of 0 calls it once.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
        }

        /// <summary>
        /// Calls the named method once, after time seconds.
        /// </summary>
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void CancelInvoke() => Engine.invokes.RemoveAll(invoke => invoke.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Makes an object of the loaded scene, as a script's `new GameObject(name)` does.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>
        /// An object is active when it and all its parents are.
        /// </summary>
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(o => o.tag == tag);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>
        /// Setting the parent keeps the world position and rotation; from then on the child follows
        /// its parent's moves and turns.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        /// <summary>
        /// Moves current toward target by at most maxDistanceDelta, without passing it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        /// <summary>
        /// Turns z degrees around forward, then x around right, then y around up.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

        static Quaternion Turn(float degrees, float x, float y, float z)
        {
            double half = degrees * Math.PI / 360;
            float sin = (float)Math.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
        }

        /// <summary>
        /// Faces forward, keeping the world's up above.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            return Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
            Quaternion q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        static string last;

        /// <summary>
        /// Writes to the console; a message equal to the one just before it is not written again.
        /// </summary>
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (text != last)
            {
                Console.WriteLine(text);
            }
            last = text;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the start ends its run on it.
        /// </summary>
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("Open " + url);
        public static void Quit() => quitting?.Invoke();
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// Ints kept in a plain text file in the working folder, read and written on each call.
    /// </summary>
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).ToDictionary(line => line.Substring(0, line.LastIndexOf('=')), line => int.Parse(line.Substring(line.LastIndexOf('=') + 1)))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out int value) ? value : defaultValue;
        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(pref => pref.Key + "=" + pref.Value));
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// The last trigger set.
        /// </summary>
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
        public bool isTrigger;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Moves its transform; the ground, at height 0, stops it falling.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 moved = transform.position + motion;
            transform.position = new Vector3(moved.x, Math.Max(moved.y, 0), moved.z);
        }
    }

    /// <summary>
    /// The engine's own part: the player loop and scene loading. The start registers sceneBuilder,
    /// which makes a scene's objects by its name.
    /// </summary>
    public static class Engine
    {
        public static Action<string> sceneBuilder;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double time;
        static int frame;
        static string pendingScene;
        static AsyncOperation pendingLoad;

        internal class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double until;
            public AsyncOperation load;
        }

        public static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy);
        public static IEnumerable<T> Components<T>() => Active().SelectMany(o => o.components).OfType<T>();

        internal static AsyncOperation Load(string scene)
        {
            pendingScene = scene;
            return pendingLoad = new AsyncOperation();
        }

        /// <summary>
        /// Runs one frame of the given length: Awake and Start for new active behaviours, Update,
        /// coroutines, due invokes, and last a pending scene load.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            time += deltaTime * Time.timeScale;
            // Objects made during Awake or Start get theirs in the same frame, before their first Update.
            for (bool fresh = true; fresh;)
            {
                List<MonoBehaviour> waking = Components<MonoBehaviour>().Where(b => !b.awoken).ToList();
                waking.ForEach(b => b.awoken = true);
                waking.ForEach(b => Call(b, "Awake"));
                List<MonoBehaviour> starting = Components<MonoBehaviour>().Where(b => !b.started).ToList();
                foreach (MonoBehaviour b in starting.Where(b => b.gameObject.activeInHierarchy))
                {
                    b.started = true;
                    Call(b, "Start");
                }
                fresh = waking.Count + starting.Count > 0;
            }
            foreach (MonoBehaviour b in Components<MonoBehaviour>().Where(b => b.started).ToList())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.frame < frame && time >= routine.until && (routine.load == null || routine.load.isDone))
                {
                    Step(routine);
                }
            }
            foreach (Invoke invoke in invokes.ToList())
            {
                if (invokes.Contains(invoke) && time >= invoke.due)
                {
                    invoke.due += invoke.rate;
                    if (invoke.rate <= 0)
                    {
                        invokes.Remove(invoke);
                    }
                    Call(invoke.owner, invoke.method);
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                objects.Clear();
                invokes.Clear();
                routines.Clear();
                sceneBuilder(scene);
                pendingLoad.isDone = true;
            }
        }

        /// <summary>
        /// Calls a script's method by name, if it has one; what it throws is printed and the frame goes on.
        /// </summary>
        public static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, behaviour, method);
            }
        }

        static void Report(Exception e, MonoBehaviour behaviour, string method)
        {
            Console.WriteLine(e.GetType().Name + " in " + behaviour.GetType().Name + "." + method + ": " + e.Message);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, routine.owner, "coroutine");
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.until = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            routine.load = routine.steps.Current as AsyncOperation;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The scene is switched at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.Load(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;

        /// <summary>
        /// What a tap calls, wired by the start as the Inspector's On Click list is.
        /// </summary>
        public Action onClick;
    }
}
