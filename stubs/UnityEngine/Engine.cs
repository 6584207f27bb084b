// Stand-in for the engine's player loop: the scene's roots, Awake/Start/Update/OnGUI/OnDrawGizmos
// messages, coroutines and Invoke, and the small calls a host program uses to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
        }

        /// <summary>Unloads the scene: the next objects made form a new one.</summary>
        public static void Reset()
        {
            roots.Clear();
            invokes.Clear();
            routines.Clear();
            Time.time = 0;
            Time.frameCount = 0;
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            List<MonoBehaviour> live = ActiveBehaviours();
            foreach (MonoBehaviour b in live)
            {
                if (b.started || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine) StartRoutine(b, routine);
            }
            foreach (MonoBehaviour b in live)
                if (b.started && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < Time.frameCount && Time.time + 1e-4f >= r.wakeAt && !(r.body.Current is CustomYieldInstruction c && c.keepWaiting) && !Step(r))
                    routines.Remove(r);
            }
            foreach (var call in invokes.ToArray())
            {
                if (Time.time + 1e-4f < call.at) continue;
                invokes.Remove(call);
                Send(call.owner, call.method);
            }
            // OnDrawGizmos runs here every frame for each active behaviour, whereas Unity calls it
            // only in the editor, when gizmos are drawn.
            Gizmos.lines.Clear();
            foreach (MonoBehaviour b in ActiveBehaviours()) Send(b, "OnDrawGizmos");
            // OnGUI runs once for each event: a tap's pass, then the repaint whose labels are shown.
            for (int pass = GUI.tap == null ? 1 : 2; pass > 0; pass--)
            {
                GUI.drawn.Clear();
                foreach (MonoBehaviour b in ActiveBehaviours()) Send(b, "OnGUI");
                GUI.tap = null;
            }
            Input.down.Clear();
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.down.Add(key);

        /// <summary>Taps a point of the immediate-mode GUI (pixels, from the top left) in the next frame.</summary>
        public static void TapGui(Vector2 point) => GUI.tap = point;

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = Time.frameCount;
            // Only WaitForSeconds sets a wake time. Any other yielded value, a Coroutine included,
            // waits just one frame, whereas Unity resumes after a yielded Coroutine only once that
            // coroutine has ended.
            r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) Awake(b);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (Transform root in roots.ToArray()) Collect(root, list);
            return list;
        }

        static void Collect(Transform t, List<MonoBehaviour> list)
        {
            if (!t.gameObject.activeSelf) return;
            foreach (Component c in t.gameObject.components)
                if (c is MonoBehaviour b) list.Add(b);
            foreach (Transform child in t.children) Collect(child, list);
        }

        /// <summary>Calls the parameterless method of that name, public or not, if the object has one.</summary>
        internal static object Send(MonoBehaviour target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            // With DoNotWrapExceptions, an exception from any message leaves Frame at once and
            // skips the rest of that frame, whereas Unity logs it and goes on calling the other
            // scripts.
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A coroutine that yields one of these waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
}
