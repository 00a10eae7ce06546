// Plain stand-in for the Unity engine, not the engine: objects, components, transforms, scenes and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        internal static int lastId;
        public string name;
        internal bool destroyed;
        internal int id = ++lastId;

        /// <summary>False for null and for destroyed objects, as in Unity.</summary>
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy's fields are shallow copies, so references to the original's own components
            // or children still point at the originals. Unity's Instantiate remaps such references
            // to the new copies.
            GameObject copy = original.Copy(null, original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only GameObjects are ever removed here; a destroyed component stays attached, unlike
        /// Unity, which removes it.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.frameCount + (long)Math.Round(t / 0.02)));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
            if (Engine.inFrame)
            {
                Engine.Change("appeared", this);
            }
        }

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>In the running scene: not destroyed and not part of a prefab.</summary>
        public bool inScene => !destroyed && !Root().isPrefab;

        GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

        /// <summary>
        /// No OnEnable or OnDisable message is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value != active && inScene)
            {
                Engine.Change(value ? "shown" : "hidden", this);
            }
            active = value;
        }

        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// Awake waits for the next frame or message here, while Unity calls it at once on an
        /// active object. Components named by RequireComponent are not added either, unlike Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        /// <summary>
        /// Inactive children are included here, unlike Unity's default, which skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// Only an exact name matches here; Unity also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();

        /// <summary>Copies this object with its components (field values copied) and its children, under parent.</summary>
        internal GameObject Copy(Transform parent, string copyName)
        {
            GameObject copy = new GameObject(copyName) { tag = tag, layer = layer, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components)
            {
                copy.components.Add(c.Clone(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform, child.gameObject.name);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();

        internal virtual Component Clone(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.id = ++lastId;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.Step(c);
            if (!c.done)
            {
                Engine.coroutines.Add(c);
            }
            return c;
        }

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour b = (MonoBehaviour)base.Clone(owner);
            b.awoken = b.started = false;
            return b;
        }
    }

    public class CharacterController : Component { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal long resumeFrame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        /// <summary>World position: the parent's plus localPosition (the parents' rotation and scale are ignored).</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child name matches here, unlike Unity, which also follows paths.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        /// <summary>
        /// Moves in world axes, ignoring rotation, whereas Unity's Translate uses local axes by
        /// default.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>
    /// The host's side of the stand-in: the scene list, the frame loop and the list of what changed on
    /// screen. Scripts are called by name, once a fixed step of 0.02 s a frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The scene builders, by build index.</summary>
        public static readonly List<Action> scenes = new List<Action>();
        public static int sceneIndex = -1;
        public static bool quit;
        public static long frameCount;
        internal static bool inFrame;
        internal static int pendingScene = -1;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, long frame)> destroys = new List<(Object, long)>();
        static readonly List<string> changes = new List<string>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Builds an object outside the running scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        /// <summary>Fills a serialized field by name, as a scene file does, and returns the component.</summary>
        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
            return component;
        }

        /// <summary>What came into the scene, was removed, shown, hidden or played since the last call.</summary>
        public static List<string> TakeChanges()
        {
            List<string> taken = new List<string>(changes);
            changes.Clear();
            return taken;
        }

        internal static void Change(string what, Object o) => changes.Add(what + " " + o.name);

        internal static void Load(int index)
        {
            if (inFrame)
            {
                pendingScene = index;
                return;
            }
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            Physics2D.contacts.Clear();
            sceneIndex = index;
            scenes[index]();
            changes.Clear();
        }

        /// <summary>The active objects of the running scene, as a list that may change meanwhile.</summary>
        internal static List<GameObject> Live() => objects.Where(o => o.inScene && o.activeInHierarchy).ToList();

        /// <summary>The components of type T of the active objects of the running scene.</summary>
        internal static List<T> Live<T>() => Live().SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Sends a message to the enabled behaviours of an active object, Awake and Start first where due.</summary>
        internal static void Send(GameObject target, string message, object arg = null)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (Wake(b) && b.enabled)
                {
                    Call(b, message, arg);
                }
            }
        }

        static void SendAll(string message)
        {
            foreach (GameObject o in Live())
            {
                Send(o, message);
            }
        }

        static bool Wake(MonoBehaviour b)
        {
            if (!b.gameObject.inScene || !b.gameObject.activeInHierarchy)
            {
                return false;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (!b.started && b.enabled)
            {
                b.started = true;
                Call(b, "Start", null);
            }
            return true;
        }

        static void Call(MonoBehaviour b, string message, object arg)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                m = methods[(b.GetType(), message)] = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>Runs a coroutine to its next yield and sets when it goes on.</summary>
        internal static void Step(Coroutine c)
        {
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                c.done = true;
            }
            if (!c.done && c.routine.Current is WaitForSeconds w)
            {
                c.resumeFrame = frameCount + (long)Math.Round(w.seconds / 0.02);
            }
            else
            {
                c.resumeFrame = frameCount + 1;
            }
        }

        /// <summary>One frame: Awake/Start, FixedUpdate, physics, Update, coroutines, destroys, input.</summary>
        public static void Frame()
        {
            inFrame = true;
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                Wake(b);
            }
            SendAll("FixedUpdate");
            Physics2D.Step();
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.inScene || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (c.resumeFrame <= frameCount)
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var d in destroys.Where(d => d.frame <= frameCount).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.EndFrame();
            frameCount++;
            inFrame = false;
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed || !(obj is GameObject g))
            {
                return;
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            if (g.inScene)
            {
                Change("removed", g);
            }
            objects.Remove(g);
            g.destroyed = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Outside a frame, LoadScene builds the scene at once, whereas Unity completes a load only in
    /// the next frame.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Clears the scene and builds the one of that build index, at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}
