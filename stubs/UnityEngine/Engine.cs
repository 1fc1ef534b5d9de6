// Stand-in for the Unity engine's core (UnityEngine): objects, components, the scene's lifecycle and the
// player loop on simulated time. Unity itself is not here; the console host (example/) drives this loop:
// it registers the scenes, runs frames and presses keys through Engine, the part of Unity a player never sees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double FrameSeconds = 0.1;
        public static TextWriter Out = Console.Out;
        public static TextWriter Log = Console.Error;
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<long, Action>> later = new List<KeyValuePair<long, Action>>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static System.Random random = new System.Random();
        internal static long frame;
        internal static int sceneIndex = -1;
        private static int pendingScene = -1;
        private static bool building;
        private static bool quitting;

        public static double Time { get { return frame * FrameSeconds; } }
        public static bool HasQuit { get; private set; }
        public static string SceneName { get { return sceneIndex < 0 ? string.Empty : scenes[sceneIndex].Key; } }

        /// <summary>Forgets every scene, object, timer and setting of a run before, as a new start of the phone.</summary>
        public static void Reset(int seed)
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            later.Clear();
            keys.Clear();
            resources.Clear();
            scenes.Clear();
            Errors.Clear();
            random = new System.Random(seed);
            frame = 0;
            sceneIndex = pendingScene = -1;
            building = quitting = HasQuit = false;
            PlayerPrefs.Reload();
            ResetHook?.Invoke();
        }

        /// <summary>Lets the other stand-ins forget their state on Reset.</summary>
        public static event Action ResetHook;

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void AddResource(string name, GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
                objects.Remove(child.gameObject);
            resources[name] = prefab;
        }

        public static void Start(int index)
        {
            LoadNow(index);
        }

        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Wait(double seconds)
        {
            long frames = (long)Math.Round(seconds / FrameSeconds);
            for (long i = 0; i < frames && !HasQuit; i++)
                Frame();
        }

        public static IEnumerable<T> Live<T>() where T : Component
        {
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<T>();
        }

        public static void Frame()
        {
            if (HasQuit)
                return;
            frame++;
            StartAll(behaviours.ToArray());
            foreach (var item in later.Where(l => l.Key <= frame).ToArray())
            {
                later.Remove(item);
                Try(item.Value);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled)
                    Call(mb, "Update");
            foreach (Routine routine in routines.Where(r => r.frameMin <= frame && r.due <= Time + 1e-6).ToArray())
                if (routines.Contains(routine))
                    routine.Run();
            keys.Clear();
            if (pendingScene >= 0)
                LoadNow(pendingScene);
            if (quitting)
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    Call(mb, "OnApplicationQuit");
                HasQuit = true;
            }
        }

        internal static void Later(int frames, Action action)
        {
            later.Add(new KeyValuePair<long, Action>(frame + frames, action));
        }

        internal static void Quit()
        {
            quitting = true;
        }

        internal static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
            else
                pendingScene = index;
        }

        internal static void LoadScene(int index)
        {
            pendingScene = index;
        }

        private static void LoadNow(int index)
        {
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.keep)
                {
                    go.destroyed = true;
                    objects.Remove(go);
                }
            behaviours.RemoveAll(mb => mb.gameObject.destroyed);
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            sceneIndex = index;
            int first = behaviours.Count;
            building = true;
            scenes[index].Value();
            building = false;
            MonoBehaviour[] loaded = behaviours.Skip(first).ToArray();
            foreach (MonoBehaviour mb in loaded)
                Awake(mb);
            StartAll(loaded);
        }

        private static void StartAll(MonoBehaviour[] candidates)
        {
            foreach (MonoBehaviour mb in candidates)
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        internal static void Added(Component component)
        {
            var mb = component as MonoBehaviour;
            if (mb == null)
                return;
            behaviours.Add(mb);
            if (!building)
                Awake(mb);
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a method by name, as Unity and PUN send their messages; its arguments are made to fit.</summary>
        public static bool Call(object target, string name, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
                return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                object value = i < args.Length ? args[i] : null;
                Type type = parameters[i].ParameterType;
                if (value != null && !type.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
                values[i] = value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            }
            Try(() => method.Invoke(target, values));
            return true;
        }

        public static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Log.WriteLine(inner);
            }
        }
    }

    internal sealed class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public string method;
        public double due;
        public double repeat = -1;
        public long frameMin;

        public void Schedule(double delay)
        {
            due = Engine.Time + delay;
            frameMin = Engine.frame + 1;
        }

        public void Run()
        {
            if (body == null)
            {
                if (repeat >= 0)
                    Schedule(repeat);
                else
                    Engine.routines.Remove(this);
                Engine.Call(owner, method);
                return;
            }
            Step();
        }

        public void Step()
        {
            bool more = false;
            Engine.Try(() => more = body.MoveNext());
            if (!more)
            {
                Engine.routines.Remove(this);
                return;
            }
            var wait = body.Current as WaitForSeconds;
            Schedule(wait == null ? 0 : wait.seconds);
            if (!Engine.routines.Contains(this))
                Engine.routines.Add(this);
        }
    }

    /// <summary>
    /// Unlike Unity, == is not overridden here, so an object destroyed by a scene load still
    /// compares unequal to null.
    /// </summary>
    public class Object
    {
        private string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Only a GameObject can be copied: any other Object, even a Component, fails the cast,
        /// while Unity's Instantiate accepts both. Components are shallow MemberwiseClone copies,
        /// so their arrays and references still point at the original's values. Unity, by contrast,
        /// copies serialized data and remaps references within the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Copy((GameObject)(Object)original, null);
        }

        private static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            if (parent != null)
                copy.transform.SetParent(parent);
            foreach (Component component in original.components)
                if (!(component is Transform))
                    copy.Attach((Component)component.MemberwiseClone());
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>
        /// Marks the whole GameObject of a component, whether it is a child or a root, whereas
        /// Unity applies this only to root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool keep;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable is sent. A behaviour whose object was
        /// inactive when it was added or loaded never gets Awake, while Unity calls Awake when the
        /// object first becomes active. Start still runs on a later frame.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return Attach((Component)Activator.CreateInstance(type));
        }

        internal Component Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        internal Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Looks only at direct children with exactly this name. Unity also accepts a path such as
        /// a/b.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.name == name);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine's first step at once, as Unity does. Any yielded value other than
        /// WaitForSeconds, including another Coroutine, waits just one frame here, while Unity
        /// waits for that coroutine to finish.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            new Routine { owner = this, body = routine }.Step();
            return new Coroutine();
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var routine = new Routine { owner = this, method = methodName, repeat = repeatRate };
            routine.Schedule(time);
            Engine.routines.Add(routine);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.method == methodName);
        }
    }

    public sealed class Coroutine
    {
    }

    /// <summary>
    /// Seconds are counted on the engine's simulated clock of 0.1 per frame. For example,
    /// WaitForSeconds(0.25) yielded at frame f resumes at frame f+3, the first frame whose Time
    /// reaches f*0.1+0.25.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly double seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class SerializeField : Attribute
    {
    }
}
