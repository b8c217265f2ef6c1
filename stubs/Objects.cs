// Stand-in for the Unity engine, not Unity's own code: game objects, their components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A deep copy of a game object, named NAME(Clone), at the root of the scene.</summary>
        public static Object Instantiate(Object original) => ((GameObject)original).Clone(null);

        /// <summary>The first such component on an object active in the hierarchy, enabled or not.</summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Passing a component throws InvalidCastException in this stub, while Unity keeps that
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, gone;
        /// <summary>
        /// Any string is taken here; Unity throws when the tag is not defined in its Tag Manager.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Attach(new RectTransform());
            Engine.roots.Add(transform);
        }

        public Transform transform { get; }
        public bool activeInHierarchy => active && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here, with no OnEnable or OnDisable and no Awake on first
        /// activation, all of which Unity sends.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>Adds the component and sends it Awake.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            // Awake is sent here even on an inactive object, and OnEnable never is; Unity holds
            // Awake back until the object is active and follows it with OnEnable.
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>The object first, then its children depth first; active objects only.</summary>
        public T GetComponentInChildren<T>() where T : class =>
            !activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// An undefined tag gives an empty array here; Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Scene().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        T Attach<T>(T component) where T : Component
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
            {
                var twin = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
                // Every instance field is copied, private unserialized ones too, and references
                // keep their targets; Unity's Instantiate copies serialized fields only and points
                // references inside the copied hierarchy at the copies.
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                            field.SetValue(twin, field.GetValue(component));
                Engine.Send(twin, "Awake");
            }
            foreach (var child in transform.children.ToList())
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag => owner.tag;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here; in Unity, setting enabled sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        /// <summary>Calls the method by name after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Parent and ordered children; world position is the parent's plus the local one.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent => parentTransform;

        public Vector3 position
        {
            // Positions only add up here; Unity's world position also applies each parent's
            // rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position, as Unity does.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            Siblings.Remove(this);
            parentTransform = newParent;
            Siblings.Add(this);
            position = world;
        }

        public void SetAsFirstSibling()
        {
            Siblings.Remove(this);
            Siblings.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            Siblings.Remove(this);
            Siblings.Add(this);
        }

        List<Transform> Siblings => parent == null ? Engine.roots : parent.children;
    }

    /// <summary>
    /// Unlike Unity's, it has no anchors, pivot or size of its own.
    /// </summary>
    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// The player loop, for the host: one frame of 1/60 s runs a pending scene load, Start, collision
    /// messages, Update and the Invokes that are due.
    /// </summary>
    public static class Engine
    {
        public const float Step = 1f / 60;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static int pendingScene = -1, activeScene = -1;
        static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every object of the scene in drawing order, active or not.</summary>
        public static List<GameObject> Scene()
        {
            var all = new List<GameObject>();
            foreach (var root in roots)
                Gather(root, all);
            return all;
        }

        static void Gather(Transform transform, List<GameObject> all)
        {
            all.Add(transform.gameObject);
            foreach (var child in transform.children)
                Gather(child, all);
        }

        public static void Frame()
        {
            if (pendingScene >= 0)
            {
                Unload(root => !root.gameObject.kept);
                activeScene = pendingScene;
                pendingScene = -1;
                SceneManagement.SceneManager.Builder(activeScene);
            }
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => !s.started && Live(s)))
            {
                script.started = true;
                Send(script, "Start");
            }
            var now = new HashSet<(Component, Component)>();
            Collide(false, now);
            Collide(true, now);
            touching = now;
            foreach (var script in scripts.Where(s => s.started && Live(s)))
                Send(script, "Update");
            while (invokes.Any(i => i.due <= Time.time))
            {
                var call = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).First();
                invokes.Remove(call);
                Send(call.target, call.method);
            }
            Input.wasPressed = Input.mouseButton;
        }

        /// <summary>A new world: no objects, no Invokes, time at 0 and running, PlayerPrefs empty.</summary>
        public static void Reset()
        {
            Unload(root => true);
            pendingScene = activeScene = -1;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }

        static bool Live(Behaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        static void Unload(Func<Transform, bool> which)
        {
            foreach (var root in roots.Where(which).ToList())
            {
                var all = new List<GameObject>();
                Gather(root, all);
                foreach (var g in all)
                {
                    g.gone = true;
                    foreach (var script in g.components.OfType<MonoBehaviour>())
                        Send(script, "OnDestroy");
                }
                roots.Remove(root);
            }
            invokes.RemoveAll(i => i.target.gameObject.gone);
            touching.Clear();
        }

        /// <summary>Calls a message by name, private methods too; an exception is printed and play goes on.</summary>
        internal static void Send(Component target, string message, object argument = null)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        /// <summary>Enabled boxes on active objects, in drawing order: 2D ones flat at z 0.</summary>
        internal static IEnumerable<(Component box, Vector3 at, Vector3 size)> Boxes(bool flat)
        {
            foreach (var component in Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components))
            {
                if (flat && component is Collider2D box2D && box2D.enabled)
                    yield return (component, (Vector2)component.transform.position, new Vector3(box2D.size.x, box2D.size.y, 1));
                if (!flat && component is Collider box && box.enabled)
                    yield return (component, component.transform.position, box.size);
            }
        }

        static void Collide(bool flat, HashSet<(Component, Component)> now)
        {
            var boxes = Boxes(flat).ToList();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (Enumerable.Range(0, 3).Any(k => Math.Abs(a.at[k] - b.at[k]) * 2 >= a.size[k] + b.size[k]))
                        continue;
                    now.Add((a.box, b.box));
                    if (touching.Contains((a.box, b.box)) || touching.Contains((b.box, a.box)))
                        continue;
                    Enter(a.box, b.box.gameObject, flat);
                    Enter(b.box, a.box.gameObject, flat);
                }
        }

        static void Enter(Component box, GameObject other, bool flat)
        {
            foreach (var script in box.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (flat)
                    Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other });
                else
                    Send(script, "OnCollisionEnter", new Collision { gameObject = other });
        }

        /// <summary>The nearest box on the ray, or null; ties go to the box drawn last.</summary>
        internal static Component Cast(bool flat, Vector3 origin, Vector3 direction)
        {
            Component nearest = null;
            float best = float.PositiveInfinity;
            foreach (var (box, at, size) in Boxes(flat))
            {
                float enter = 0, leave = float.PositiveInfinity;
                for (int k = 0; k < 3; k++)
                {
                    float offset = origin[k] - at[k], half = size[k] / 2;
                    if (direction[k] == 0)
                    {
                        if (Math.Abs(offset) > half)
                            leave = -1;
                        continue;
                    }
                    float t1 = (-half - offset) / direction[k], t2 = (half - offset) / direction[k];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter <= leave && enter <= best)
                {
                    nearest = box;
                    best = enter;
                }
            }
            return nearest;
        }
    }
}
