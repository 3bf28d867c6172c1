// Stand-in for the Unity engine: written from the calls in src/, not the maker's code.
// Objects with Unity's null for destroyed ones, game objects, components, scripts, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Alive => !destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && o.Alive;

        public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Copy(original, parent);
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene = true;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined is assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Turning an object on here only sends any Awake still due. OnEnable and OnDisable are
        /// never sent, as Unity would send them.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeAll(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Engine.FillLists(c);
            Attach(c);
            Engine.AwakeAll(this);
            return c;
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.Alive && o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => !destroyed && gameObject is not null && gameObject.Alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>
        /// A name with no matching method throws NullReferenceException here, where Unity logs an
        /// error and starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>Position, z rotation and scale, each taken from the parent chain.</summary>
    public class Transform : Component
    {
        [SerializeField] Vector3 local;
        [SerializeField] float localAngle;
        [SerializeField] Vector3 scale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => parentTransform;
            // Only world position and z angle are kept here. localScale is left as it is, so the
            // world scale changes under a scaled parent, where Unity adjusts localScale to keep
            // it.
            set
            {
                Vector3 world = position;
                float angle = WorldAngle;
                SetParent(value);
                position = world;
                localAngle = angle - (value is null ? 0 : value.WorldAngle);
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        float WorldAngle => localAngle + (parentTransform is null ? 0 : parentTransform.WorldAngle);
        Vector3 WorldScale
        {
            get
            {
                if (parentTransform is null) return scale;
                Vector3 p = parentTransform.WorldScale;
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform is null) return local;
                Vector3 s = parentTransform.WorldScale;
                return parentTransform.position + Turn(new Vector3(local.x * s.x, local.y * s.y, local.z * s.z), parentTransform.WorldAngle);
            }
            set
            {
                if (parentTransform is null) { local = value; return; }
                Vector3 s = parentTransform.WorldScale;
                Vector3 v = Turn(value - parentTransform.position, -parentTransform.WorldAngle);
                local = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
            }
        }

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get => scale; set => scale = value; }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, (float)(((WorldAngle % 360) + 360) % 360));
            set => localAngle = value.z - (parentTransform is null ? 0 : parentTransform.WorldAngle);
        }

        /// <summary>
        /// The x and y turns are ignored here, unlike Unity, which rotates about all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) => localAngle += z;

        // Moves along the object's own axes: its z rotation turns the step, its scale does not.
        public void Translate(Vector3 translation) => position += Turn(translation, WorldAngle);
    }
}
