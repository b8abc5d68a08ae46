// Stands in for the Unity engine (not Unity): its objects, components and frame loop, headless,
// with only what the game's scripts and the example's host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            Engine.Destroy((GameObject)obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to its first yield at once, then on once a frame, after Update.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add(routine);
            }
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public string tag;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.sceneObjects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        // The object itself first, then its children, depth first, as Unity does.
        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T GetComponentInParent<T>() where T : class
        {
            return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.sceneObjects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    // Positions are kept in world space: moving or turning a parent does not carry its children.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    // The host's side of the engine: the loaded scene, its frame loop and a fresh start.
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public static IReadOnlyList<GameObject> objects => sceneObjects;

        // One frame: Start once on each behaviour the first frame it is active and enabled, then
        // FixedUpdate and Update on every active, enabled one in the order they were added, then
        // the coroutines. Input set for the frame is gone after it.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (string method in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in behaviours.ToArray())
                {
                    if (behaviour.started && behaviour.isActiveAndEnabled)
                    {
                        Call(behaviour, method);
                    }
                }
            }
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (!routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
            Input.EndFrame();
        }

        // The app closed: the scene, the clock, the gyro and the ad services' state go; PlayerPrefs stay.
        public static void Clear()
        {
            sceneObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            Time.time = 0f;
            Input.EndFrame();
            Input.gyro.enabled = false;
            RewardBasedVideoAd.instance = null;
            BannerView.showing = false;
            Advertisement.initialized = false;
        }

        internal static void Destroy(GameObject obj)
        {
            obj.SetActive(false);
            sceneObjects.Remove(obj);
            behaviours.RemoveAll(b => b.gameObject == obj);
        }

        // The scripts' messages are private, found by name, as Unity does.
        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
