// A plain stand-in for the Unity engine, not Unity: the frames, coroutines, time, input, scenes and
// log that the engine runs for the game's scripts, driven by a host program through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: it starts the scene list, clicks and steps frames.
    /// </summary>
    public static class Engine
    {
        public static bool quit;
        internal static string[] scenes;
        internal static Action<string> layOut;
        internal static int activeScene, frame, nextScene = -1, nextSceneFrame;
        internal static AsyncOperation loading;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static List<Routine> routines = new List<Routine>();

        /// <summary>
        /// The scene names stand for the build settings; layOut builds a scene's objects by its name.
        /// </summary>
        public static void Start(string[] sceneNames, Action<string> sceneLayOut)
        {
            scenes = sceneNames;
            layOut = sceneLayOut;
            quit = false;
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Load(0);
        }

        /// <summary>
        /// A prefab, model or clip's object: it is not in the scene and gets no calls.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>
        /// Moves the pointer and presses the left button for the next frame.
        /// </summary>
        public static void Click(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.pressed = true;
        }

        public static void Step(float seconds)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.started))
            {
                behaviour.Send("Update");
            }
            Camera cam = Camera.main;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.MaxValue))
            {
                foreach (MonoBehaviour behaviour in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    behaviour.Send("OnMouseOver");
                }
            }
            foreach (Routine routine in routines.Where(r => r.Due).ToList())
            {
                routine.Run();
            }
            Input.pressed = false;

            foreach (GameObject go in doomed)
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            doomed.Clear();
            if (nextScene >= 0 && frame >= nextSceneFrame)
            {
                loading.isDone = true;
                Load(nextScene);
            }
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(go => go.activeSelf && !go.destroyed).SelectMany(go => go.components.OfType<T>()).ToList();
        }

        internal static AsyncOperation Queue(int sceneIndex, int frames)
        {
            nextScene = sceneIndex;
            nextSceneFrame = frame + frames;
            return loading = new AsyncOperation();
        }

        static void Load(int sceneIndex)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            nextScene = -1;
            activeScene = sceneIndex;
            layOut(scenes[sceneIndex]);
        }
    }

    /// <summary>
    /// A coroutine: it runs after Update, once a frame, or once its WaitForSeconds has passed.
    /// </summary>
    class Routine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator steps;
        int frame;
        float until;

        internal Routine(MonoBehaviour owner, IEnumerator steps)
        {
            this.owner = owner;
            this.steps = steps;
            Engine.routines.Add(this);
        }

        internal bool Due => frame < Engine.frame && Time.time >= until && !owner.gameObject.destroyed;

        internal void Run()
        {
            frame = Engine.frame;
            if (!steps.MoveNext())
            {
                Engine.routines.Remove(this);
            }
            else
            {
                until = steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool pressed;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Nothing is drawn here.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}
