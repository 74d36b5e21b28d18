// Stand-in for the Unity engine's core (objects, components, messages, time, input, scenes), with
// only what the game's scripts call. Engine plays the host: it runs frames and reports contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null and tests false, as in Unity.
        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroys.Add((GameObject)obj);

        /// <summary>
        /// Only a GameObject is accepted here; a component throws InvalidCastException, while Unity
        /// takes a component and keeps its whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // Clones the object with its components and their field values into the running scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components)
            {
                // Every field is copied shallowly, private and unserialized ones too, and
                // references still point where the original's did. Unity copies only serialized
                // state and remaps references within the cloned hierarchy.
                copy.Add((Component)component.MemberwiseClone());
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool kept;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        /// <summary>
        /// The Transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
        /// while Unity returns the transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (inScene && component is MonoBehaviour behaviour)
            {
                behaviour.Send("Awake");
                behaviour.Send("OnEnable");
            }
            return component;
        }

        internal void Send(string message, params object[] args)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send(message, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs to its first yield now, then on from frame to frame while its object lives.
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine(this, routine));

        // Messages are found by name, private ones included.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, Engine.Members)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;
    }

    /// <summary>
    /// The host's part: frames, the stand-in mouse, contacts, scene loading and serialized fields.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static Vector2 mousePosition;
        public static bool mouseHeld;
        internal static bool mouseDown, mouseUp, wasHeld;
        internal static string sceneToLoad;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroys = new List<GameObject>();
        private static readonly List<Routine> _routines = new List<Routine>();
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal record Routine(MonoBehaviour owner, IEnumerator routine)
        {
            public float wait;
        }

        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        // An object outside the scene, as a prefab asset is: it gets no messages.
        public static GameObject Asset(string name) => new GameObject(name, false);

        // Sets a serialized field by name, as the scene loader does.
        public static void Set(Object target, string field, object value) =>
            target.GetType().GetField(field, Members).SetValue(target, value);

        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            _routines.Clear();
            sceneToLoad = null;
            mouseHeld = wasHeld = false;
            Time.timeScale = 1;
        }

        // One frame: Start, Update, coroutines, the frame's destroys, then a pending scene load.
        public static void Frame(float seconds = 1 / 60f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            mouseDown = mouseHeld && !wasHeld;
            mouseUp = !mouseHeld && wasHeld;
            wasHeld = mouseHeld;
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b))
            {
                behaviour.Send("Update");
            }
            foreach (var routine in _routines.ToList())
            {
                if (!routine.owner || (routine.wait -= Time.deltaTime) <= 0)
                {
                    Step(routine);
                }
            }
            Flush();
            // The load completes at the end of the frame that asked for it, and the new scene is
            // built at once. Unity finishes a LoadScene call in the next frame.
            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                destroys.AddRange(objects.Where(o => !o.kept));
                Flush();
                Scenes[scene]();
            }
        }

        // Physics is not rebuilt: the host says which two colliders touch.
        public static void Contact(Collider2D a, Collider2D b)
        {
            // Unlike Unity, no Rigidbody2D is needed for either message.
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.Send("OnTriggerEnter2D", b);
                b.gameObject.Send("OnTriggerEnter2D", a);
            }
            else
            {
                a.gameObject.Send("OnCollisionEnter2D", new Collision2D { collider = b });
                b.gameObject.Send("OnCollisionEnter2D", new Collision2D { collider = a });
            }
            Flush();
        }

        public static void BecameInvisible(GameObject target)
        {
            target.Send("OnBecameInvisible");
            Flush();
        }

        internal static void Step(Routine routine)
        {
            _routines.Remove(routine);
            if (routine.owner && routine.routine.MoveNext())
            {
                routine.wait = (routine.routine.Current as WaitForSeconds)?.seconds ?? 0;
                _routines.Add(routine);
            }
        }

        private static void Flush()
        {
            foreach (var target in destroys.Distinct().Where(o => o).ToList())
            {
                // Unity would also send OnDestroy, which is never sent here.
                target.Send("OnDisable");
                target.destroyed = target.transform.destroyed = true;
                target.components.ForEach(c => c.destroyed = true);
                objects.Remove(target);
            }
            destroys.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
