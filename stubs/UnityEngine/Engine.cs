// Stand-in for the Unity player loop: the messages it sends to scripts, coroutines, Invoke,
// Destroy, Instantiate, one frame, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Action> posted = new List<Action>();
        internal static List<(Object target, float at)> doomed = new List<(Object, float)>();
        internal static List<MonoBehaviour> asleep;
        internal static float time;
        internal static int frame;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            posted.Clear();
            doomed.Clear();
            asleep = null;
            time = 0;
            frame = 0;
        }

        static MethodInfo Find(Type type, string name, int arguments)
        {
            if (!methods.TryGetValue((type, name, arguments), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= arguments && m.GetParameters().Length >= arguments);
                methods[(type, name, arguments)] = method;
            }
            return method;
        }

        internal static object Send(MonoBehaviour b, string name, params object[] args)
        {
            var method = Find(b.GetType(), name, args.Length);
            if (method == null || b.destroyed)
                return null;
            var all = method.GetParameters().Select((p, i) => i < args.Length ? args[i] : p.DefaultValue).ToArray();
            try
            {
                return method.Invoke(b, all);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            Host.Print(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        internal static void Added(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (asleep != null)
                asleep.Add(b);
            else
                Activated(b);
        }

        internal static void Activated(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy || asleep != null && asleep.Contains(b))
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                Send(b, "OnEnable");
        }

        internal static void Deactivated(MonoBehaviour b)
        {
            if (b.awoken && b.enabled)
                Send(b, "OnDisable");
            routines.RemoveAll(r => r.owner == (object)b);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b.awoken || !b.gameObject.activeInHierarchy)
                return;
            Send(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>Builds objects as a scene file would: Awake and OnEnable once all are laid out.</summary>
        internal static void Build(Action build)
        {
            var outer = asleep;
            asleep = new List<MonoBehaviour>();
            var woken = asleep;
            try
            {
                build();
            }
            finally
            {
                asleep = outer;
            }
            foreach (var b in woken)
                if (asleep == null) Activated(b); else asleep.Add(b);
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void EnsureStarted(MonoBehaviour b)
        {
            if (b.started || !Live(b))
                return;
            b.started = true;
            if (Send(b, "Start") is IEnumerator routine)
                StartCoroutine(b, routine);
        }

        static void Pass(string message)
        {
            foreach (var b in behaviours.ToList())
            {
                EnsureStarted(b);
                if (Live(b))
                    Send(b, message);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Step(c))
                routines.Add(c);
            return c;
        }

        static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }
            c.frame = frame;
            c.www = c.routine.Current as WWW;
            c.until = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            return true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, time + delay));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target)
                doomed.Add((target, time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (!target)
                return;
            if (target is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                    DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList())
                    DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (target is MonoBehaviour b)
            {
                if (b.awoken && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, "OnDisable");
                if (b.awoken)
                    Send(b, "OnDestroy");
                behaviours.Remove(b);
                routines.RemoveAll(r => r.owner == (object)b);
            }
            if (target is Component component && !(target is Transform))
                component.gameObject.components.Remove(component);
            target.destroyed = true;
        }

        /// <summary>Clones a GameObject with its children; references inside point at the copies.</summary>
        internal static Dictionary<Object, Object> Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            var copy = CloneTree(original, null, map, copies);
            copy.name = original.name + "(Clone)";
            foreach (var c in copies)
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        // Only single references and arrays are remapped to the copies here; a
                        // List of objects keeps pointing at the originals, while Unity remaps
                        // serialized lists too.
                        if (value is Object o && map.TryGetValue(o, out var mapped))
                            f.SetValue(c, mapped);
                        else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
                        {
                            var fresh = (Object[])array.Clone();
                            for (int i = 0; i < fresh.Length; i++)
                                if (fresh[i] != null && map.TryGetValue(fresh[i], out var m)) fresh[i] = m;
                            f.SetValue(c, fresh);
                        }
                    }
            foreach (var b in copies.OfType<MonoBehaviour>())
                Added(b);
            return map;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.parentTransform = parent;
            parent?.children.Add(go.transform);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones too, whereas
                // Unity's Instantiate copies only serialized fields and leaves the others at their
                // initial values.
                var clone = (Component)c.CloneRaw();
                clone.gameObject = go;
                if (clone is MonoBehaviour b)
                    b.awoken = b.started = false;
                go.components.Add(clone);
                map[c] = clone;
                copies.Add(clone);
            }
            foreach (var child in original.transform.children)
                CloneTree(child.gameObject, go.transform, map, copies);
            return go;
        }

        /// <summary>One frame of the player loop.</summary>
        internal static void Frame()
        {
            WWW.AwaitPending();
            time += Time.deltaTime;
            frame++;

            foreach (var b in behaviours.ToList())
                EnsureStarted(b);
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once in every frame with a positive timeScale here, and
                // fixedDeltaTime cannot be changed, unlike Unity, which runs it as many times as
                // the scaled elapsed time calls for, zero or more per frame.
                Pass("FixedUpdate");
                Physics.Step();
            }
            Pass("Update");

            foreach (var i in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(i);
                if (i.owner)
                    Send(i.owner, i.method);
            }
            var actions = posted.ToList();
            posted.Clear();
            foreach (var action in actions)
                Run(action);
            foreach (var c in routines.ToList())
            {
                if (!routines.Contains(c) || c.frame == frame || c.until > time || c.www != null && !c.www.isDone)
                    continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy || !Step(c))
                    routines.Remove(c);
            }
            Pass("LateUpdate");
            DOTween.Advance(Time.deltaTime, 0.02f);

            Reap();
            SceneManager.EndOfFrame();
            Reap();
            Input.EndFrame();
        }

        static void Reap()
        {
            foreach (var d in doomed.Where(d => d.at <= time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
        }

        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>
        /// Each frame lasts a fixed 0.02 seconds times timeScale here, e.g. 0.01 at timeScale 0.5,
        /// unlike Unity, where deltaTime is the measured frame length.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public enum KeyCode { None, A, D, O, S, W, Escape, Mouse0 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static float mouseX;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        /// <summary>
        /// Every axis but "Mouse X" reads 0 here, Unity's default Horizontal and Vertical included,
        /// and an undefined name gives 0 instead of the exception Unity throws.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : 0f; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
