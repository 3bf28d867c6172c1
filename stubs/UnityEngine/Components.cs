// Stand-in for the Unity engine: written from the calls in src/, not the maker's code.
// The built-in components and assets that src/ uses, with the behaviour its scripts rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal double due;
        internal long frame;
        internal bool done;
    }

    public enum RigidbodyConstraints2D { None, FreezeAll }

    /// <summary>Mass 1, no colliders: gravity and velocity move it each fixed step unless frozen.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;

        internal void Step()
        {
            if (constraints == RigidbodyConstraints2D.FreezeAll) return;
            float dt = Time.fixedDeltaTime;
            velocity += new Vector2(0, -9.81f) * (gravityScale * dt);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
        public int sortingOrder;
        Material own;
        public Material material => own ??= new Material();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main =>
            Engine.objects.FirstOrDefault(o => o.Alive && o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
    }

    /// <summary>Plays no sound: it keeps the clip, the volume (0..1) and whether it is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        float level = 1;
        public float volume { get => level; set => level = Math.Clamp(value, 0, 1); }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public float floatParameter;
        public int intParameter;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    /// <summary>
    /// Plays one clip at a time, looping, and calls each of its events' methods on every script
    /// of the object as the clip's time passes. A bool set true that names one of the
    /// controller's clips moves the state there, as the controller's transitions would: at once
    /// from a clip without events, else once the clip has played through.
    /// </summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController controller;
        public float speed = 1;
        AnimationClip clip;
        float clipTime;
        bool playedThrough;
        int plays;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                // Another controller starts at its first clip; the same one goes on.
                if (value != controller) clip = null;
                controller = value;
            }
        }

        AnimationClip Current => clip ??= Find(controller?.animationClips.FirstOrDefault()?.name ?? "");

        AnimationClip Find(string state) =>
            controller?.animationClips.FirstOrDefault(c => c != null && c.name == state) ?? new AnimationClip { name = state };

        // Without a time, a state that is already playing goes on.
        public void Play(string state)
        {
            if (Current.name != state) Enter(state, 0);
        }

        public void Play(string state, int layer, float normalizedTime) => Enter(state, normalizedTime * Find(state).length);

        void Enter(string state, float time)
        {
            clip = Find(state);
            clipTime = time;
            playedThrough = false;
            plays++;
        }

        public void SetBool(string name, bool value)
        {
            if (value && Current.name != name && (Current.events.Length == 0 || playedThrough) &&
                controller != null && controller.animationClips.Any(c => c != null && c.name == name))
                Enter(name, 0);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) => new[] { new AnimatorClipInfo { clip = Current } };

        internal void Step(float dt)
        {
            AnimationClip playing = Current;
            float length = playing.length, from = clipTime, to = clipTime + dt * speed;
            if (length <= 0 || to <= from) return;
            int play = plays;
            while (to >= length)
            {
                if (!Fire(playing, from, length, play)) return;
                playedThrough = true;
                from = 0;
                to -= length;
            }
            if (Fire(playing, from, to, play)) clipTime = to;
        }

        // Fires the events whose time lies in [from, to), or in [from, to] at the clip's end.
        // False once a handler has played another state.
        bool Fire(AnimationClip playing, float from, float to, int play)
        {
            foreach (AnimationEvent e in playing.events.OrderBy(e => e.time))
            {
                if (e.time < from || e.time > to || e.time == to && to < playing.length) continue;
                foreach (Component c in gameObject.components.ToList())
                {
                    MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == e.functionName && x.GetParameters().Length <= 1);
                    if (m == null) continue;
                    Type p = m.GetParameters().FirstOrDefault()?.ParameterType;
                    object arg = p == typeof(float) ? e.floatParameter : p == typeof(int) ? e.intParameter : (object)e.stringParameter;
                    Engine.Call(c, m, p == null ? null : new[] { arg });
                }
                if (plays != play || !Alive) return false;
            }
            return true;
        }
    }
}
