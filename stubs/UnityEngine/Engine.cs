// Stand-in for the Unity engine: the scene and the frame loop. The host (the example, or a test) calls
// Engine.RunFrame for each frame: posted main-thread work, Start, Update, coroutines, InvokeRepeating,
// end-of-frame coroutines, then the frame's destructions.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<Coroutine> endOfFrame = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        // Exceptions thrown by the game's code inside the loop; Unity logs them and goes on, and so does this.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        class Invoke
        {
            public MonoBehaviour target;
            public string method;
            public float next;
            public float rate;
        }

        public static int FrameCount { get; private set; }

        // Runs one frame of the given length (unscaled seconds); keys are those pressed in this frame.
        public static void RunFrame(float seconds, params KeyCode[] keys)
        {
            FrameCount++;
            Time.Advance(seconds);
            keysDown.Clear();
            foreach (KeyCode k in keys)
                keysDown.Add(k);

            Action action;
            while (posted.TryDequeue(out action))
                Guard(action);

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    // A Start declared to return IEnumerator is only called here and its iterator
                    // is dropped, while Unity runs such a Start as a coroutine.
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && b.started)
                    Send(b, "Update");

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co))
                    Step(co);

            foreach (Invoke inv in invokes.ToArray())
            {
                if (inv.target.destroyed || !invokes.Contains(inv))
                    continue;
                if (inv.target.gameObject.activeInHierarchy && Time.time >= inv.next)
                {
                    inv.next += inv.rate;
                    Send(inv.target, inv.method);
                }
            }

            List<Coroutine> eof = endOfFrame;
            endOfFrame = new List<Coroutine>();
            foreach (Coroutine co in eof)
                if (!co.done)
                    Step(co);

            Object[] dying = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in dying)
                o.DestroyNow();
            coroutines.RemoveAll(c => c.done);
        }

        public static bool KeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // Queues work from another thread for the next frame, on the main thread.
        public static void RunOnMainThread(Action action)
        {
            posted.Enqueue(action);
        }

        // Destroys every object at once and starts the clock again; for hosts that run several scenes.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    go.DestroyNow();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            endOfFrame.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            Action a;
            while (posted.TryDequeue(out a)) { }
            Exceptions.Clear();
            keysDown.Clear();
            FrameCount = 0;
            Time.ResetClock();
        }

        public static GameObject[] AllObjects()
        {
            return objects.ToArray();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            objects.RemoveAll(o => ReferenceEquals(o, go));
        }

        internal static void QueueDestroy(Object o)
        {
            if (!destroyQueue.Contains(o))
                destroyQueue.Add(o);
        }

        // Awake once, then OnEnable, for a component whose object is active in the hierarchy.
        internal static void Activate(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.destroyed)
                return;
            if (!behaviours.Contains(b))
                behaviours.Add(b);
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Deactivate(Component c, bool destroying)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null)
                return;
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            if (destroying || !b.gameObject.activeInHierarchy)
                StopCoroutines(b);
            if (destroying)
            {
                invokes.RemoveAll(i => i.target == b);
                if (b.awoken)
                    Send(b, "OnDestroy");
                behaviours.Remove(b);
            }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (nowActive) Activate(c);
                else Deactivate(c, false);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    HierarchyActiveChanged(child.gameObject, nowActive);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && ReferenceEquals(co.routine, routine))
                    co.done = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, owner))
                    co.done = true;
        }

        internal static void InvokeRepeating(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new Invoke { target = target, method = method, next = Time.time + time, rate = rate });
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitFrame >= FrameCount)
                return false;
            object w = co.wait;
            if (w == null)
                return true;
            if (w is WaitForSeconds)
                return Time.time >= co.resumeAt;
            if (w is Coroutine)
                return ((Coroutine)w).done;
            if (w is WaitForEndOfFrame)
                return false;
            return true;
        }

        static void Step(Coroutine co)
        {
            if (co.owner.destroyed)
            {
                co.done = true;
                return;
            }
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Report(e);
                return;
            }
            object y = co.routine.Current;
            if (y is IEnumerator)
                y = StartCoroutine(co.owner, (IEnumerator)y);
            co.wait = y;
            co.waitFrame = FrameCount;
            if (y is WaitForSeconds)
                co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is WaitForEndOfFrame)
                endOfFrame.Add(co);
        }

        // Calls a message method by name, whatever its access.
        internal static void Send(Component target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            // A name with no parameterless method on the type or its bases is skipped here without
            // any message, while Unity logs an error when InvokeRepeating names a method it cannot
            // call.
            if (m == null)
                return;
            try
            {
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[key] = m;
            return m;
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e);
        }
    }
}
