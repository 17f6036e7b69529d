// Stand-in for the Unity engine's player loop, clock, keyboard and scene loading: only what src/ and
// play/ call. The host (play/) drives it frame by frame instead of a window and a real clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time that one frame lasts at a timeScale of 1.</summary>
        public const float step = 0.02f;
        /// <summary>The objects of the loaded scene; a prefab is taken out of it, so that it never runs.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The host's part: builds the objects of the scene of that name.</summary>
        public static Action<string> build;
        internal static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Load(string scene)
        {
            foreach (var o in objects.ToList())
            {
                Object.Destroy(o);
            }
            routines.Clear();
            touching.Clear();
            SceneManager.active = scene;
            SceneManager.pending = null;
            build(scene);
        }

        /// <summary>
        /// One frame with these keys down: Start, trigger messages, Update, coroutines, then a
        /// scene load asked for during the frame.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            Input.keys = keys;
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            // Objects made by a Start get theirs in the same frame.
            List<MonoBehaviour> fresh;
            while ((fresh = Scripts().Where(s => !s.started).ToList()).Count > 0)
            {
                foreach (var script in fresh)
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
            Triggers();
            foreach (var script in Scripts())
            {
                if (script.started && Live(script)) script.Send("Update");
            }
            foreach (var routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routines.Contains(routine) && routine.Ready && !routine.Next()) routines.Remove(routine);
            }
            if (SceneManager.pending != null) Load(SceneManager.pending);
        }

        /// <summary>The enabled scripts of active objects.</summary>
        public static List<MonoBehaviour> Scripts() => Active<MonoBehaviour>().Where(Live).ToList();

        /// <summary>The components of type T on active objects.</summary>
        internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        static bool Live(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (routine.Next()) routines.Add(routine);
        }

        static void Triggers()
        {
            var colliders = Active<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) now.Add((a, b));
                }
            }
            foreach (var pair in now)
            {
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (var pair in touching.Except(now))
            {
                Tell(pair, "OnTriggerExit");
            }
            touching = now;
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (var script in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) script.Send(message, pair.b);
            foreach (var script in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) script.Send(message, pair.a);
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            float until;
            int after;

            /// <summary>Resumes after a WaitForSeconds of scaled time, or else in the next frame.</summary>
            public bool Ready => frame > after && Time.time >= until;

            public bool Next()
            {
                if (!body.MoveNext()) return false;
                until = body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                after = frame;
                return true;
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Z, W, Q, D, S, Escape, UpArrow }

    public static class Input
    {
        internal static KeyCode[] keys = new KeyCode[0];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string active, pending;
        public static Scene GetActiveScene() => new Scene { name = active };
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
