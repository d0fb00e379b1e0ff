// Stand-in's own class, not part of Unity: it plays the engine's main loop on a simulated clock
// (each frame moves the clock on by Step), builds scenes from the builders registered by name,
// and holds the Android host's replies (see Android.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Stubs
{
    public static class Engine
    {
        public const float Step = 0.1f;
        public static int Frames { get; private set; }
        public static string SceneName { get; private set; }
        public static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<DG.Tweening.Tween> Tweens = new List<DG.Tweening.Tween>();
        internal static readonly List<GameObject> Destroyed = new List<GameObject>();
        internal static readonly Dictionary<string, object> Prefs = new Dictionary<string, object>();
        internal static LitJson.JsonData Host;
        internal static AsyncOperation Loading;
        internal static bool Building;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>Forgets scenes, clock and host, as a fresh start of the app; PlayerPrefs stay, as on a device.</summary>
        public static void Reset()
        {
            Roots.Clear(); Coroutines.Clear(); Tweens.Clear(); Destroyed.Clear(); builders.Clear();
            Frames = 0; SceneName = null; Loading = null; Host = null;
        }

        /// <summary>The host's replies as JSON text (format in README), or null for no host.</summary>
        public static void SetHost(string json)
        {
            Host = json == null ? null : LitJson.JsonMapper.ToObject(json);
        }

        public static void Register(string scene, Action build)
        {
            builders[scene] = build;
        }

        /// <summary>Destroys the scene that is up and builds the named one; its objects wake once their fields are set.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject root in Roots.ToArray())
            {
                root.Remove();
            }
            Building = true;
            builders[scene]();
            Building = false;
            SceneName = scene;
            foreach (GameObject root in Roots.ToArray())
            {
                if (root.activeSelf)
                {
                    root.Enable();
                }
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>One frame: Start where due, Update, coroutines, tweens, then destroys and scene loading.</summary>
        public static void Frame()
        {
            Frames++;
            MonoBehaviour[] live = Behaviours().ToArray();
            foreach (MonoBehaviour b in live.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.started && b.gameObject.activeInHierarchy))
            {
                Call(b, "Update");
            }
            foreach (Coroutine c in Coroutines.ToArray().Where(c => !c.done && Frames >= c.resumeFrame))
            {
                c.Step();
            }
            Coroutines.RemoveAll(c => c.done);
            foreach (DG.Tweening.Tween t in Tweens.ToArray())
            {
                t.Advance();
            }
            foreach (GameObject o in Destroyed.ToArray())
            {
                o.Remove();
            }
            Destroyed.Clear();
            if (Loading != null)
            {
                Loading.progress = Math.Min(0.9f, Loading.progress + 0.3f);
                if (Loading.allowSceneActivation && Loading.progress >= 0.9f)
                {
                    AsyncOperation done = Loading;
                    Loading = null;
                    Load(done.scene);
                    done.isDone = true;
                }
            }
        }

        /// <summary>Every object of the scene, parents before children.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            return Roots.ToArray().SelectMany(Tree);
        }

        internal static IEnumerable<GameObject> Tree(GameObject o)
        {
            yield return o;
            foreach (Transform child in o.transform)
            {
                foreach (GameObject g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Objects().SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        /// <summary>Calls a method by name as Unity does (any access; a value is dropped when the method takes none).
        /// An exception is logged and the frame goes on. False when the target has no such method.</summary>
        internal static bool Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] values = ps.Select((p, i) => i < args.Length && args[i] != null && !p.ParameterType.IsInstanceOfType(args[i])
                ? Convert.ChangeType(args[i], p.ParameterType) : i < args.Length ? args[i] : null).ToArray();
            try
            {
                m.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }
    }
}
