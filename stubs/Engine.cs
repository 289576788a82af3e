// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and the frame loop.
// Unity can't run here; this does the plain work the game's scripts call, and no more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Gone(o);
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be copied here, so a component original throws an
        /// InvalidCastException, whereas Unity clones the component's object and returns the
        /// matching component; the copy is also always made active, where Unity keeps the
        /// original's active state.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = ((GameObject)original).Clone();
            copy.name += "(Clone)";
            copy.active = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only GameObjects: a component passed here throws, while Unity would remove just that
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float seconds = 0) => World.kills.Add((Time.time + seconds, (GameObject)obj));

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => World.Live.SelectMany(g => g.comps).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool self = true;
        internal List<Component> comps = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            World.all.Add(this);
        }

        public bool active { get => self; set => self = value; }
        internal bool Live => !destroyed && self && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.Live);
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public T GetComponent<T>() where T : Component => (T)comps.FirstOrDefault(c => c is T);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }

        public static GameObject Find(string name) => World.Live.FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => World.Live.FirstOrDefault(g => g.tag == tag);

        /// <summary>
        /// A message that no script has is dropped silently here, whereas Unity's default for
        /// SendMessage logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (var b in comps.OfType<MonoBehaviour>().ToArray())
                b.Call(method, value);
        }

        internal GameObject Clone()
        {
            var g = new GameObject(name) { tag = tag, self = self };
            g.comps = comps.Select(c => c.Copy(g)).ToList();
            g.transform = (Transform)g.comps[0];
            foreach (var kid in transform.kids)
                kid.gameObject.Clone().transform.parent = g.transform;
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Animation animation => GetComponent<Animation>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // As Unity does: a new instance (private fields start fresh) with the public fields copied.
        internal Component Copy(GameObject g)
        {
            var c = (Component)Activator.CreateInstance(GetType());
            foreach (var f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(c, f.GetValue(this));
            c.gameObject = g;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public void Invoke(string method, float seconds) => World.invokes.Add((Time.time + seconds, this, method));

        // Calls a message such as Update or OnTriggerEnter if the script has it; like Unity, an
        // exception is logged and play goes on.
        internal void Call(string method, params object[] args)
        {
            if (!methods.TryGetValue((GetType(), method), out var m))
                methods[(GetType(), method)] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(GetType().Name + "." + method + ": " + e.InnerException.Message); }
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform up;
        internal List<Transform> kids = new List<Transform>();

        public Transform parent
        {
            get => up;
            set { up?.kids.Remove(this); up = value; up?.kids.Add(this); }
        }

        public Vector3 position
        {
            get => up ? up.position + up.rotation * localPosition : localPosition;
            set => localPosition = up ? Quaternion.Inverse(up.rotation) * (value - up.position) : value;
        }

        public Quaternion rotation
        {
            get => up ? up.rotation * localRotation : localRotation;
            set => localRotation = up ? Quaternion.Inverse(up.rotation) * value : value;
        }

        public Transform Find(string name) => kids.Find(k => k.name == name);
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        // Turns the forward axis to the point: a turn around the vertical, then a tilt.
        public void LookAt(Vector3 point)
        {
            var d = point - position;
            double yaw = Math.Atan2(d.x, d.z) / 2, tilt = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) / 2;
            rotation = new Quaternion((float)(Math.Cos(yaw) * Math.Sin(tilt)), (float)(Math.Sin(yaw) * Math.Cos(tilt)),
                (float)(-Math.Sin(yaw) * Math.Sin(tilt)), (float)(Math.Cos(yaw) * Math.Cos(tilt)));
        }
    }

    // The frame loop: the host plays frames and empties the scene.
    public static class World
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<(float at, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static List<(float at, GameObject obj)> kills = new List<(float, GameObject)>();

        public static GameObject[] Live => all.Where(g => g.Live).ToArray();

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            var scripts = Live.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray();
            foreach (var s in scripts.Where(s => !s.started && s.gameObject.Live))
            {
                s.started = true;
                s.Call("Start");
            }
            foreach (var s in scripts.Where(s => s.started && s.gameObject.Live))
                s.Call("Update");
            // FixedUpdate runs once per frame and after Update here; Unity runs it on its own
            // fixed step, before Update.
            foreach (var s in scripts.Where(s => s.started && s.gameObject.Live))
                s.Call("FixedUpdate");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (!i.script.destroyed)
                    i.script.Call(i.method);
            }
            for (var due = Due(); due.Length > 0; due = Due())
                foreach (var k in due)
                {
                    kills.Remove(k);
                    Kill(k.obj);
                }
        }

        static (float, GameObject obj)[] Due() => kills.Where(k => k.at <= Time.time).ToArray();

        static void Kill(GameObject g)
        {
            if (g.destroyed)
                return;
            foreach (var s in g.comps.OfType<MonoBehaviour>())
                s.Call("OnDestroy");
            foreach (var kid in g.transform.kids.ToArray())
                Kill(kid.gameObject);
            g.destroyed = true;
            g.comps.ForEach(c => c.destroyed = true);
            g.transform.parent = null;
            all.Remove(g);
        }

        public static void Clear()
        {
            all.Clear();
            invokes.Clear();
            kills.Clear();
            Time.time = 0;
        }
    }
}
