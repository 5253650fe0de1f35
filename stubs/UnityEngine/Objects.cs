// A plain stand-in for the Unity engine, not Unity: game objects and their components, with no
// audio, drawing or physics engine behind them; a sound that plays is a printed line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// False once the object is destroyed, as in Unity.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return exists is not null && !exists.destroyed;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                Engine.doomed.Add(go);
            }
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return original.Copy(parent.position + original.transform.position, parent);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return original.Copy(position, null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly bool inScene;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeSelf && !go.destroyed);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            return component;
        }

        void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (inScene && component is MonoBehaviour behaviour)
            {
                behaviour.Send("Awake");
            }
        }

        /// <summary>
        /// A new live object with a copy of each component; fields are copied as they are.
        /// </summary>
        internal GameObject Copy(Vector3 position, Transform parent)
        {
            GameObject copy = new GameObject(name + "(Clone)") { activeSelf = activeSelf };
            copy.transform.position = position;
            copy.transform.SetParent(parent);
            foreach (Component component in components.Skip(1))
            {
                copy.Add(component.Copy());
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// World position only; there is no rotation or scale here.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent { get; private set; }

        public void SetParent(Transform parent)
        {
            this.parent = parent;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            new Routine(this, routine).Run();
        }
    }

    /// <summary>
    /// Looks along +z; a screen point is taken in world units from the camera's position.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault();

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(transform.position + new Vector3(pos.x, pos.y, 0), new Vector3(0, 0, 1));
        }
    }

    /// <summary>
    /// A box of this size around its object's position.
    /// </summary>
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest box collider on the ray, by the slab test on each axis.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Engine.Live<BoxCollider>())
            {
                Vector3 min = box.transform.position - box.size * 0.5f;
                Vector3 max = box.transform.position + box.size * 0.5f;
                float enter = 0, exit = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    if (ray.direction[i] == 0)
                    {
                        exit = ray.origin[i] < min[i] || ray.origin[i] > max[i] ? -1 : exit;
                        continue;
                    }
                    float near = (min[i] - ray.origin[i]) / ray.direction[i];
                    float far = (max[i] - ray.origin[i]) / ray.direction[i];
                    enter = Math.Max(enter, Math.Min(near, far));
                    exit = Math.Min(exit, Math.Max(near, far));
                }
                if (enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public BoxCollider collider;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("Sound: " + clip.name + (loop ? " (looping)" : ""));
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0, 1); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads by the scene list that Engine.Start was given; the load happens at the end of the frame,
    /// an async one a frame later.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadScene(Array.IndexOf(Engine.scenes, sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Queue(sceneBuildIndex, 0);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.Queue(Array.IndexOf(Engine.scenes, sceneName), 1);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }
}
