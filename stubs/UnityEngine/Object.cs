// Stand-in for the Unity engine (not Unity's code): objects, components, messages, coroutines and
// the frame loop, in memory, with only the members that the project calls. Host is no Unity API:
// the start fills its build list, makes prefabs with it and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Clones a whole GameObject; references into the original point at the clone's parts.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            Host.quiet++;
            // Only a GameObject can be cloned here: a Component passed as original becomes null
            // and fails, whereas Unity's Instantiate also clones a component together with its
            // object.
            var clone = Clone(original as GameObject, null, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
            Host.quiet--;
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.Activate(clone, true);
            return clone as T;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { activeSelf = src.activeSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.rotation = src.transform.rotation;
            go.transform.SetParent(parent, false);
            foreach (var c in src.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // whereas Unity copies only serialized fields and leaves the others at their
                // initial values.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Delegate) f.SetValue(c, null);
                    else if (v is Object o && map.TryGetValue(o, out var r)) f.SetValue(c, r);
                    else if (v is ICollection && !(v is Array) || v is Array a && !f.FieldType.GetElementType().IsValueType)
                    {
                        var copy = v is Array arr ? arr.Clone() : Activator.CreateInstance(v.GetType(), v);
                        if (copy is IList l)
                            for (var i = 0; i < l.Count; i++)
                                if (l[i] is Object e && map.TryGetValue(e, out var m)) l[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }

        /// <summary>Destroys the object after t seconds of game time, at the end of that frame.</summary>
        public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj as GameObject, Time.time + t));

        /// <summary>Keeps the object through Single loads.</summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).scene = -1;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool template;
        internal int scene;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            scene = Host.building;
            Host.all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !template && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy && Host.quiet == 0) Host.Wake(c as MonoBehaviour);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Host.Activate(this, value);
        }

        /// <summary>
        /// Only the name is matched, so a path such as Parent/Child finds nothing, whereas Unity's
        /// Find follows such paths.
        /// </summary>
        public static GameObject Find(string name) => Host.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found && found != null) return found;
            return default;
        }
    }

    /// <summary>Parents carry their children's positions; rotation is kept per object.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Unlike Unity, the parent's rotation and scale are not applied: the world position is
        /// just the sum of the local offsets up the chain, and turning a parent moves none of its
        /// children.
        /// </summary>
        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (p != null) gameObject.scene = p.gameObject.scene;
            if (worldPositionStays) position = world;
        }
    }

    /// <summary>Gets Awake, OnEnable, Start (a coroutine too), Update, OnDisable and OnDestroy, private and inherited ones too.</summary>
    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Unity also sends LateUpdate, FixedUpdate and other messages; only the ones named above
        /// are ever sent here.
        /// </summary>
        internal bool awoken, started, enabledSent;

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine { owner = this, body = routine };
            Host.routines.Add(r);
            Host.Step(r);
        }

        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this && (r.stopped = true));
    }

    public static class Host
    {
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<(GameObject go, float at)> destroys = new List<(GameObject, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static int quiet, building;
        internal static float realtime;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float at;
            public bool realtime, stopped;
        }

        /// <summary>A template outside every scene: no message reaches it, no Find returns it; its clones are live.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { template = true };
            all.Remove(go);
            return go;
        }

        /// <summary>Runs one frame of dt seconds: pending scene loads, Start, Update, coroutines, destroys.</summary>
        public static void Frame(float dt)
        {
            SceneManager.LoadPending();
            realtime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            for (var starts = Live().Where(b => !b.started).ToList(); starts.Count > 0; starts = Live().Where(b => !b.started).ToList())
                foreach (var b in starts)
                    if (b && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
            foreach (var b in Live().Where(b => b.started).ToList())
                if (b && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var r in routines.ToList())
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (!r.stopped && (r.realtime ? realtime : Time.time) >= r.at && !(r.body.Current is AsyncOperation { isDone: false })) Step(r);
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.go);
            }
        }

        static IEnumerable<MonoBehaviour> Live() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>());

        internal static void Step(Routine r)
        {
            if (r.stopped || !r.body.MoveNext() || r.stopped)
            {
                routines.Remove(r);
                return;
            }
            r.realtime = r.body.Current is WaitForSecondsRealtime;
            r.at = r.body.Current is WaitForSeconds w ? Time.time + w.seconds
                : r.body.Current is WaitForSecondsRealtime rt ? realtime + rt.seconds : 0;
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null)
                {
                    try
                    {
                        if (m.Invoke(b, null) is IEnumerator routine) b.StartCoroutine(routine);
                    }
                    catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
                    return;
                }
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b is null) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.gameObject.activeInHierarchy && !b.enabledSent)
            {
                b.enabledSent = true;
                Send(b, "OnEnable");
            }
        }

        /// <summary>Sends OnEnable (Awake first, once) or OnDisable through the object and its active children.</summary>
        internal static void Activate(GameObject go, bool on)
        {
            if (quiet > 0) return;
            foreach (var b in go.GetComponents<MonoBehaviour>().ToList())
                if (on) Wake(b);
                else if (b.enabledSent)
                {
                    b.enabledSent = false;
                    Send(b, "OnDisable");
                }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        /// <summary>
        /// A Component given to Destroy arrives here as null and stays in place, whereas Unity
        /// removes just that component.
        /// </summary>
        internal static void DestroyNow(GameObject go)
        {
            if (!go) return;
            if (go.activeInHierarchy) Activate(go, false);
            go.transform.SetParent(null, false);
            Dispose(go);
        }

        static void Dispose(GameObject go)
        {
            foreach (var child in go.transform.children) Dispose(child.gameObject);
            foreach (var b in go.GetComponents<MonoBehaviour>())
                if (b.awoken) Send(b, "OnDestroy");
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            all.Remove(go);
        }
    }
}
