// Stand-in for the Unity player loop: frames of 1/60 s, the lifecycle calls of MonoBehaviour (by
// reflection), coroutines, pause and quit, and the one output line for what screen and speakers show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;
        private const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<MonoBehaviour> batch;
        private static int batchDepth;
        private static float fixedTime;

        internal static event Action OnUpdate;

        public static double Elapsed { get; private set; }
        public static bool Paused { get; private set; }

        public static void Print(string line)
        {
            Console.Out.WriteLine(line);
            Console.Out.Flush();
        }

        public static void Frame()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Elapsed += FrameTime;
            SceneManager.LoadPending();
            fixedTime += Time.deltaTime;
            while (fixedTime >= FixedStep)
            {
                fixedTime -= FixedStep;
                Physics2D.Step(FixedStep);
                Broadcast("FixedUpdate", b => b.started);
            }
            foreach (var b in Live())
            {
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // LateUpdate is never broadcast here, unlike the Unity player loop, which sends it
            // after Update each frame.
            Broadcast("Update", b => b.started);
            Safe(() => OnUpdate?.Invoke());
            StepRoutines();
            Input.pressed.Clear();
            Sweep();
        }

        public static void Wait(double seconds)
        {
            if (Paused)
            {
                Elapsed += seconds;
                return;
            }
            for (var i = 0; i < Math.Round(seconds * 60); i++)
            {
                Frame();
            }
        }

        public static void Pause(bool pause)
        {
            Paused = pause;
            foreach (var b in Live())
            {
                Call(b, "OnApplicationPause", pause);
            }
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent; Unity goes on to disable and destroy the scene's
            // objects on quit, but here no OnDisable or OnDestroy follows.
            foreach (var b in Live())
            {
                Call(b, "OnApplicationQuit");
            }
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static IEnumerable<GameObject> LiveObjects() => objects.Where(o => !o.destroyed).ToList();

        internal static List<MonoBehaviour> Live() => behaviours.Where(b => !b.destroyed).ToList();

        private static bool Alive(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        private static void Broadcast(string method, Func<MonoBehaviour, bool> when)
        {
            foreach (var b in Live())
            {
                if (Alive(b) && when(b))
                {
                    Call(b, method);
                }
            }
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var method = Find(b.GetType(), name);
            if (method != null)
            {
                Safe(() => method.Invoke(b, method.GetParameters().Length == 0 ? null : args));
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        private static void Safe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public static void Apply(object target, string resourcePath) => Prefabs.Apply(target, resourcePath);

        internal static void BeginBatch()
        {
            batchDepth++;
            batch = batch ?? new List<MonoBehaviour>();
        }

        internal static void EndBatch()
        {
            if (--batchDepth > 0)
            {
                return;
            }
            var pending = batch;
            batch = null;
            foreach (var b in pending.OrderBy(Order))
            {
                Refresh(b);
            }
        }

        /// <summary>
        /// The DefaultExecutionOrder attribute only orders the Awake and OnEnable calls made by
        /// EndBatch and Refresh(GameObject); FixedUpdate, Start and Update run in registration
        /// order, whereas Unity orders those calls by it too.
        /// </summary>
        private static int Order(MonoBehaviour b) => b.GetType().GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;

        internal static void Register(Component component)
        {
            if (component is MonoBehaviour b && !b.gameObject.isTemplate && !b.registered)
            {
                b.registered = true;
                behaviours.Add(b);
                if (batch != null)
                {
                    batch.Add(b);
                }
                else
                {
                    Refresh(b);
                }
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (go.isTemplate || batch != null)
            {
                return;
            }
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true).OrderBy(Order))
            {
                Refresh(b);
            }
        }

        internal static void Refresh(MonoBehaviour b)
        {
            if (!b.registered || b.destroyed || batch != null)
            {
                return;
            }
            var active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (active && b.enabled && !b.onEnabled && !b.destroyed)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
            }
            else if ((!active || !b.enabled) && b.onEnabled)
            {
                b.onEnabled = false;
                // Coroutines are stopped here also when only the behaviour is disabled, while
                // Unity keeps them running on enabled = false and stops them when the GameObject
                // goes inactive or the behaviour is destroyed.
                StopRoutines(b);
                Call(b, "OnDisable");
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!doomed.Contains(obj))
            {
                doomed.Add(obj);
            }
        }

        internal static void Sweep()
        {
            while (doomed.Count > 0)
            {
                var obj = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var c in go.components.ToList())
                {
                    DestroyNow(c);
                }
                go.transform.Attach(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is MonoBehaviour b)
            {
                if (b.onEnabled)
                {
                    b.onEnabled = false;
                    Call(b, "OnDisable");
                }
                StopRoutines(b);
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
                b.destroyed = true;
                behaviours.Remove(b);
                b.gameObject.components.Remove(b);
            }
            else
            {
                obj.destroyed = true;
                (obj as Component)?.gameObject.components.Remove((Component)obj);
            }
        }

        internal static Coroutine StartRoutine(IEnumerator routine, MonoBehaviour owner)
        {
            var coroutine = new Coroutine(routine, owner);
            routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static Coroutine RunCoroutine(IEnumerator routine) => StartRoutine(routine, null);

        internal static void StopRoutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.done = true;
                routines.Remove(coroutine);
            }
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (var c in routines.Where(c => c.owner == owner).ToList())
            {
                StopRoutine(c);
            }
        }

        private static void StepRoutines()
        {
            foreach (var c in routines.ToList())
            {
                if (!c.done && c.Ready())
                {
                    Advance(c);
                }
            }
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                while (!c.done)
                {
                    var top = c.stack.Peek();
                    if (!top.MoveNext())
                    {
                        c.stack.Pop();
                        if (c.stack.Count == 0)
                        {
                            StopRoutine(c);
                        }
                        continue;
                    }
                    var yielded = top.Current;
                    if (yielded is IEnumerator nested && !(yielded is CustomYieldInstruction))
                    {
                        c.stack.Push(nested);
                        continue;
                    }
                    c.Wait(yielded);
                    return;
                }
            }
            catch (Exception e)
            {
                StopRoutine(c);
                Debug.LogException(e);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal bool done;
        private object waiting;
        private float until;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner)
        {
            stack.Push(routine);
            this.owner = owner;
        }

        internal void Wait(object yielded)
        {
            waiting = yielded;
            if (yielded is WaitForSeconds w)
            {
                until = Time.time + w.seconds;
            }
        }

        internal bool Ready()
        {
            switch (waiting)
            {
                case WaitForSeconds _:
                    return Time.time >= until - 1e-5f;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case Coroutine other:
                    return other.done;
                default:
                    return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset()
        {
        }
    }
}
