// A plain stand-in for the Unity engine's own part, for the example and the tests alone (these are not
// Unity's names): scenes registered by name, frames of 0.02 s with Awake, Start, Update, coroutines and
// Invokes in scaled time, and the live scripts of a type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string pending;
        internal static bool quiet;
        internal static int frames;

        /// <summary>
        /// A coroutine, or an Invoke when routine is null, waiting for its seconds of scaled time from the
        /// frame after the one it was started or resumed in.
        /// </summary>
        internal class Routine
        {
            public readonly MonoBehaviour owner;
            public readonly string name;
            public readonly IEnumerator routine;
            public double wait;
            public int since = frames;

            public Routine(MonoBehaviour owner, string name, IEnumerator routine)
            {
                this.owner = owner;
                this.name = name;
                this.routine = routine;
            }
        }

        /// <summary>The builder makes the scene's objects and fills their fields; it prints nothing.</summary>
        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Starts afresh, as a launch of the game does (nothing saved, time and sound at 1), and opens the scene in one frame.</summary>
        public static void Start(string scene)
        {
            quiet = true;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            quiet = false;
            PlayerPrefs.values.Clear();
            frames = 0;
            SceneManagement.SceneManager.LoadScene(scene);
            Run(frameTime);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Frame();
        }

        /// <summary>The components of a type on the objects of the loaded scene, in the order they were made.</summary>
        public static List<T> Find<T>()
        {
            return objects.SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static void Frame()
        {
            if (pending != null)
            {
                string name = scenes.Keys.First(k => string.Equals(k, pending, StringComparison.OrdinalIgnoreCase));
                pending = null;
                Debug.Log("scene " + name);
                objects.Clear();
                routines.Clear();
                doomed.Clear();
                quiet = true;
                scenes[name]();
                quiet = false;
            }
            var scripts = Find<MonoBehaviour>().Where(s => s.gameObject.activeSelf).ToList();
            foreach (var script in scripts.Where(s => !s.awoken))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeSelf)) Call(script, "Update");
            foreach (var routine in routines.Where(r => r.since < frames).ToArray())
            {
                if (!routines.Contains(routine)) continue;
                routine.wait -= 0.02 * Time.timeScale;
                if (routine.wait > 1e-6) continue;
                routines.Remove(routine);
                if (routine.routine == null) Call(routine.owner, routine.name);
                else Resume(routine);
            }
            foreach (var gameObject in doomed) Remove(gameObject);
            doomed.Clear();
            frames++;
        }

        /// <summary>Calls the script's method of that name, if it has one, with the arguments when it takes them.</summary>
        public static object Call(MonoBehaviour script, string method, params object[] args)
        {
            var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return found?.Invoke(script, found.GetParameters().Length == 0 ? null : args);
        }

        internal static void Resume(Routine routine)
        {
            if (!routine.routine.MoveNext()) return;
            routine.wait = (routine.routine.Current as WaitForSeconds)?.seconds ?? 0;
            routine.since = frames;
            routines.Add(routine);
        }

        static void Remove(GameObject gameObject)
        {
            if (!objects.Remove(gameObject)) return;
            Debug.Log(gameObject.name + " destroyed");
            routines.RemoveAll(r => r.owner.gameObject == gameObject);
            gameObject.transform.parent = null;
            foreach (var child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
        }
    }
}
