// Stand-in for the Unity engine: written from the calls in src/, not the maker's code.
// The host's side: scenes, the frame loop, coroutines, copies of prefabs, Destroy, held keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs 50 frames a second. Each frame: Start before a script's first update, FixedUpdate and
    /// the Rigidbody2D step (not while timeScale is 0), button presses, Update, the animators, coroutines, the
    /// hooks that run after them (DOTween), the Destroys that are due, then a requested scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static long frame;
        internal static double time;
        internal static string activeScene, sceneToLoad;

        /// <summary>The keys held down, read by Input.GetKey.</summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        /// <summary>How many exceptions scripts have thrown; each is written to stderr.</summary>
        public static int Errors;
        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool Quit;
        public static event Action AfterCoroutines;
        public static event Action SceneLoading;

        static readonly List<Action> presses = new List<Action>();

        /// <summary>A UI button press: it runs at the start of the next frame's Update, as the event system's does.</summary>
        public static void Press(Action button) => presses.Add(button);

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every scene object and builds the scene anew; Awake runs after the build.</summary>
        public static void Load(string name)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            SceneLoading?.Invoke();
            loading = true;
            activeScene = name;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject o in objects.ToList()) AwakeAll(o);
        }

        /// <summary>Takes a hierarchy out of the scene: it runs nothing and Find does not see it.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (Transform t in Hierarchy(root.transform))
            {
                t.gameObject.inScene = false;
                objects.Remove(t.gameObject);
            }
            return root;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !Quit; i++) Frame();
        }

        static IEnumerable<Transform> Hierarchy(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Hierarchy));

        static List<T> Live<T>() => objects.Where(o => o.Alive && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            if (Time.timeScale != 0)
            {
                foreach (MonoBehaviour b in Live<MonoBehaviour>()) Tick(b, "FixedUpdate");
                foreach (Rigidbody2D body in Live<Rigidbody2D>()) body.Step();
            }
            foreach (Action press in presses.ToList())
            {
                presses.Remove(press);
                try { press(); }
                catch (Exception e) { Report(e); }
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Tick(b, "Update");
            foreach (Animator a in Live<Animator>()) if (a.gameObject.activeInHierarchy) a.Step(Time.deltaTime);
            foreach (Coroutine c in coroutines.ToList()) StepCoroutine(c);
            coroutines.RemoveAll(c => c.done);
            AfterCoroutines?.Invoke();
            foreach (var d in doomed.Where(d => d.due <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        static void Tick(MonoBehaviour b, string message)
        {
            if (!b.Alive || !b.gameObject.activeInHierarchy) return;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            Send(b, message);
        }

        // Finds the message on the most derived class that declares it, private ones included.
        static void Send(MonoBehaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(b.GetType(), message)] = m;
            }
            if (m != null) Call(b, m, null);
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>Writes a script's exception to stderr and counts it; the loop goes on.</summary>
        public static void Report(Exception e)
        {
            Errors++;
            Console.Error.WriteLine(e);
        }

        internal static void AwakeAll(GameObject root)
        {
            if (loading || !root.inScene || !root.activeInHierarchy) return;
            foreach (Transform t in Hierarchy(root.transform))
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && t.gameObject.activeInHierarchy)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
            foreach (AudioSource s in Hierarchy(root.transform).Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<AudioSource>()))
                if (s.playOnAwake && s.clip is not null && !s.isPlaying) s.Play();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c)) coroutines.Add(c);
            return c;
        }

        static bool Advance(Coroutine c)
        {
            try { c.done = !c.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(e);
                c.done = true;
            }
            c.frame = frame;
            if (c.routine.Current is WaitForSeconds w) c.due = time + w.seconds;
            return !c.done;
        }

        // Inactive or destroyed owners stop their coroutines; a wait ends at a later frame.
        static void StepCoroutine(Coroutine c)
        {
            if (c.done) return;
            if (!c.owner.Alive || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return;
            }
            bool ready = c.frame < frame && c.routine.Current switch
            {
                WaitForSeconds _ => c.due <= time + 1e-6,
                CustomYieldInstruction y => !y.keepWaiting,
                Coroutine inner => inner.done,
                _ => true,
            };
            if (ready) Advance(c);
        }

        internal static void Destroy(Object target, float t)
        {
            if (target is not null && target.Alive) doomed.Add((target, time + t));
        }

        static void DestroyNow(Object target)
        {
            if (!target.Alive) return;
            if (target is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var root = (GameObject)target;
            foreach (Transform t in Hierarchy(root.transform))
            {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            root.transform.SetParent(null);
        }

        /// <summary>
        /// Copies a hierarchy into the scene as "name(Clone)": each component a new instance with
        /// its serialized fields (public or [SerializeField]) copied, lists and arrays copied, and
        /// references into the hierarchy pointing at the copy. Awake runs on the copy.
        /// </summary>
        internal static T Copy<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = Clone(source, map, parent);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                    foreach (FieldInfo f in SerializedFields(from.GetType()))
                        f.SetValue(pair.Value, Map(f.GetValue(from), f.FieldType, map));
            AwakeAll(root);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, map, copy.transform);
            return copy;
        }

        static object Map(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (type.IsArray)
            {
                var from = (Array)value ?? Array.CreateInstance(type.GetElementType(), 0);
                var to = Array.CreateInstance(type.GetElementType(), from.Length);
                for (int i = 0; i < from.Length; i++) to.SetValue(Map(from.GetValue(i), type.GetElementType(), map), i);
                return to;
            }
            if (value is IList list || value == null && typeof(IList).IsAssignableFrom(type))
            {
                var to = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)value ?? Array.Empty<object>()) to.Add(Map(e, type.GetGenericArguments()[0], map));
                return to;
            }
            return value;
        }

        /// <summary>Gives a new component's null serialized lists and arrays an empty one.</summary>
        internal static void FillLists(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
                if (f.GetValue(c) == null && (f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType)))
                    f.SetValue(c, Map(null, f.FieldType, null));
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
            t.IsValueType && t.Namespace == "UnityEngine" ||
            t.IsArray && Serializable(t.GetElementType()) ||
            t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
    }
}
