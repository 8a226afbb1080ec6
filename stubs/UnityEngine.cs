// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI): only the
// members the scripts in src/ call, plus the player loop (Player) that Unity runs itself, for a host to call.
// There is no renderer or sound device.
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

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and tests false, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the object with its children and components; the copy is named "name(Clone)".</summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                copy.components.Add(c.CopyTo(copy));
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>Removes the object and its children from the scene.</summary>
        public static void Destroy(GameObject obj)
        {
            // Takes effect at once in this stub, unlike Unity, which destroys the object at the
            // end of the current frame.
            obj.transform.parent = null;
            Remove(obj);
        }

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            Player.all.Remove(obj);
            obj.components.ForEach(c => c.destroyed = true);
            foreach (Transform child in obj.transform)
            {
                Remove(child.gameObject);
            }
        }

        public static T FindObjectOfType<T>() where T : Object => Player.Active<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Player.Active<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Player.all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag in this stub; unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity's AddComponent on an active object;
            // Start waits for the next Player.Frame.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>This object's or the first active child's component, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            if (gameObject.activeInHierarchy && GetComponent<T>() is T found)
            {
                return found;
            }
            foreach (Transform child in transform)
            {
                if (child.GetComponentInChildren<T>() is T inChild)
                {
                    return inChild;
                }
            }
            return default;
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.started = false;
            }
            return copy;
        }
    }

    /// <summary>Setting parent keeps the local values.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// Angles are stored as given, unlike Unity, which reads them back in the range 0 to 360.
        /// </summary>
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => mParent;
            // Local values stay the same here, unlike Unity, whose parent setter keeps the world
            // position instead.
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                mParent?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; the player loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Player.Step(new Player.Routine { owner = this, steps = routine });

        public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Time.time + time));
    }

    /// <summary>The player loop that Unity runs itself.</summary>
    public static class Player
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public object wait;
        }

        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary>Every object in the scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> objects => all;

        internal static List<T> Active<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Starts the player anew: no objects, coroutines, invokes or scene load, time 0.</summary>
        public static void Reset()
        {
            DestroyScene();
            routines.Clear();
            invokes.Clear();
            SceneManagement.SceneManager.pending = null;
            Time.time = 0;
        }

        internal static void DestroyScene() => all.Where(g => g.transform.parent == null).ToList().ForEach(Object.Destroy);

        /// <summary>
        /// One frame: a pending scene is opened, Start runs on each newly active behaviour, then Update,
        /// due Invoke calls, coroutines waiting a frame or on a finished load, and last those waiting for
        /// the end of the frame.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            SceneManagement.SceneManager.Activate();
            foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => b.started))
            {
                if (b && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.owner)
                {
                    Call(due.owner, due.method);
                }
            }
            Resume(r => r.wait == null || r.wait is AsyncOperation op && op.isDone);
            Resume(r => r.wait is WaitForEndOfFrame);
        }

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (Routine r in routines.ToList())
            {
                routines.Remove(r);
                if (r.owner)
                {
                    if (ready(r)) Step(r); else routines.Add(r);
                }
            }
        }

        internal static void Step(Routine r)
        {
            if (r.steps.MoveNext())
            {
                r.wait = r.steps.Current;
                routines.Add(r);
            }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float step = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * step, current.y + dy * step, current.z + dz * step);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Resources
    {
        /// <summary>No assets are loaded here, so there is nothing to unload.</summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting, and the process goes on; Unity's player exits after it.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays nothing aloud: isPlaying is true for the clip's length after Play.</summary>
    public class AudioSource : Component
    {
        float playedAt = float.NegativeInfinity;

        public AudioClip clip;
        public bool isPlaying => clip && Time.time < playedAt + clip.length;

        public void Play() => playedAt = Time.time;
    }

    public class ParticleSystem : Component
    {
        public struct MainModule { }

        public MainModule main => new MainModule();
    }

    public sealed class HideInInspector : Attribute { }

    public sealed class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static (AsyncOperation operation, string sceneName)? pending;

        /// <summary>The host builds the opened scene's objects when told its name.</summary>
        public static event Action<string> sceneLoaded;

        /// <summary>The scene opens on the first frame after allowSceneActivation is set.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            pending = (operation, sceneName);
            return operation;
        }

        internal static void Activate()
        {
            if (pending is var (operation, sceneName) && operation.allowSceneActivation)
            {
                pending = null;
                Player.DestroyScene();
                operation.isDone = true;
                // Passes only the scene name, unlike Unity's sceneLoaded, which passes a Scene and
                // a LoadSceneMode.
                sceneLoaded?.Invoke(sceneName);
            }
        }
    }
}

namespace UnityEngine.UI
{
}
