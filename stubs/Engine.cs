// Stand-in for the Unity engine's host loop: scenes, frames, Start/Update, coroutines, Invoke timers
// and delayed destroys, as Unity runs them. Unity itself cannot be had here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: scene builders by build index, the scene's objects and the frame loop.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static double now;
        internal static bool building;
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingLoad;
        static readonly List<(MonoBehaviour owner, IEnumerator body)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<Timed> timers = new List<Timed>();

        /// <summary>
        /// An Invoke (method set) or a delayed destroy (method null), due at a scaled time.
        /// </summary>
        class Timed
        {
            public Object target;
            public string method;
            public double due;
            public float repeat;
        }

        /// <summary>
        /// Runs the game for this many seconds, one fixed step a frame.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / Step); frame++)
            {
                if (pendingScene >= 0)
                {
                    Load();
                }
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator start)
                    {
                        b.StartCoroutine(start);
                    }
                }
                foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                {
                    Send(b, "Update");
                }
                foreach (var routine in routines.ToList())
                {
                    if (routines.Contains(routine) && !(routine.body.Current is YieldInstruction wait && wait.keepWaiting))
                    {
                        Advance(routine);
                    }
                }
                timers.RemoveAll(t => !t.target);
                foreach (Timed t in timers.ToList().Where(t => now + 1e-4 >= t.due))
                {
                    if (t.method != null && t.repeat >= 0)
                    {
                        t.due += t.repeat;
                    }
                    else
                    {
                        timers.Remove(t);
                    }
                    if (t.method == null)
                    {
                        DestroyNow(t.target);
                    }
                    else if (t.target)
                    {
                        Send((Component)t.target, t.method);
                    }
                }
                now += Time.deltaTime;
            }
        }

        /// <summary>
        /// A clean engine: no objects, timers or preferences, time back to normal, a fixed random seed.
        /// </summary>
        public static void Reset()
        {
            Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            now = 0;
            pendingScene = -1;
            Random.random = new System.Random(0);
        }

        static void Clear()
        {
            foreach (GameObject o in Objects.ToList())
            {
                DestroyNow(o);
            }
            routines.Clear();
            timers.Clear();
        }

        /// <summary>
        /// Replaces the scene; Awake and OnEnable wait until the whole new scene exists.
        /// </summary>
        static void Load()
        {
            int scene = pendingScene;
            pendingScene = -1;
            Clear();
            building = true;
            Scenes[scene]();
            building = false;
            Print("scene " + scene + " loaded");
            foreach (GameObject o in Objects.ToList().Where(o => o.activeInHierarchy))
            {
                o.Changed(true);
            }
            if (pendingLoad != null)
            {
                pendingLoad.isDone = true;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().Where(b => !b.destroyed && b.gameObject.activeInHierarchy);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            routines.Add((owner, body));
            Advance((owner, body));
        }

        static void Advance((MonoBehaviour, IEnumerator body) routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
            }
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => ReferenceEquals(r.owner, owner));
        }

        internal static void AddTimer(Object target, string method, float delay, float repeat)
        {
            timers.Add(new Timed { target = target, method = method, due = now + delay, repeat = repeat });
        }

        /// <summary>
        /// Calls a script's message method by name, public or private, as Unity does; an exception
        /// is printed and the frame goes on.
        /// </summary>
        internal static object Send(Component target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Print("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return null;
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (target is GameObject o)
            {
                if (o.activeInHierarchy)
                {
                    o.Changed(false);
                }
                foreach (Transform child in o.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                o.components.ForEach(c => c.destroyed = true);
                Objects.Remove(o);
            }
            else if (target is Component c)
            {
                (c as MonoBehaviour)?.SetOn(false);
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }

        /// <summary>
        /// One line a thing a player would see or hear; nothing while a scene is being built.
        /// </summary>
        internal static void Print(string line)
        {
            if (!building)
            {
                Console.WriteLine(line);
            }
        }
    }
}
