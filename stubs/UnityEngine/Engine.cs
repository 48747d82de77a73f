// A stand-in for the Unity engine, not the engine: the player loop that builds scenes, runs frames and
// coroutines, and calls the scripts' Awake, Start and Update by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // the scene builders by name, which SceneManager.LoadScene builds from
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static string sceneToLoad;
        private static bool building;
        private static int frame;
        private static double time;
        private static readonly List<Routine> routines = new List<Routine>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double until;
            public int frame;
        }

        // an object outside the scene, such as a prefab: never found, never run, only cloned
        public static GameObject Asset(string name)
        {
            GameObject asset = new GameObject(name);
            scene.Remove(asset);
            return asset;
        }

        public static void Frame()
        {
            if (sceneToLoad != null)
            {
                Build(sceneToLoad);
            }
            frame++;
            time += Time.deltaTime;

            // The stub has no enabled flag, so each behaviour on an active object gets Start and
            // Update here; Unity skips disabled ones.
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.activeSelf)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Call(behaviour, "Update");
            }
            Resume(r => (r.wait == null && r.frame < frame) || (r.wait is WaitForSeconds && time >= r.until - 1e-6));
            Resume(r => r.wait is WaitForEndOfFrame);

            // Removing an object here calls no OnDestroy, and neither does Build when it clears a
            // scene; Unity calls OnDestroy in both cases.
            foreach (GameObject gameObject in destroyed)
            {
                scene.Remove(gameObject);
                StopCoroutines(gameObject);
            }
            destroyed.Clear();
            Input.keysDown.Clear();
        }

        // the key goes down for one frame
        public static void Press(KeyCode key)
        {
            Input.keysDown.Add(key);
            Frame();
        }

        // calls a script's method by name, private ones too; what it throws is logged
        public static void Call(Component target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static void Build(string name)
        {
            sceneToLoad = null;
            // Every object of the old scene is dropped, because this stub has no
            // DontDestroyOnLoad; Unity keeps such objects.
            scene.Clear();
            routines.Clear();
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject gameObject in scene.ToArray())
            {
                Awake(gameObject);
            }
        }

        internal static void Awake(GameObject gameObject)
        {
            if (building || !gameObject.activeSelf || !scene.Contains(gameObject))
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopCoroutines(GameObject gameObject)
        {
            routines.RemoveAll(r => r.owner.gameObject == gameObject);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => r.owner == owner);
        }

        private static void Resume(Func<Routine, bool> due)
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && due(routine))
                {
                    Step(routine);
                }
            }
        }

        private static void Step(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frame;
            if (routine.wait is WaitForSeconds wait)
            {
                routine.until = time + wait.seconds;
            }
        }
    }
}
