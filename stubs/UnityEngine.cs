// A plain stand-in for the Unity engine, which runs nowhere here: the members that src/ calls and
// what example/ needs to lay out and run a scene. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public enum KeyCode { Space }

    public struct Quaternion { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down => new(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            original.components.ForEach(c => copy.Add(c.Copy()));
            return copy;
        }

        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        public static T FindObjectOfType<T>() =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        // A prefab stays out of the scene: only its copies update and collide.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = new() { gameObject = this };
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        // Nothing here rotates, so an object's up is the world's.
        public Vector3 up => new(0, 1, 0);
        public void Translate(Vector3 translation) => position += translation;
    }

    /// <summary>
    /// Unlike Unity, where a dynamic body also falls under gravity, a body here only moves by its
    /// velocity each step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // Every collider is a unit square around its object.
    public class Collider2D : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// Prints the clip's name where Unity would play the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine(clip.name);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly Dictionary<string, IEnumerator> invokes = new();

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(invokes[methodName] = Repeat(methodName, time, repeatRate));

        /// <summary>
        /// This throws for a name never passed to InvokeRepeating, unlike Unity, which then does
        /// nothing.
        /// </summary>
        public void CancelInvoke(string methodName) => Engine.routines.Remove(invokes[methodName]);

        private IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Send(methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Unity measures deltaTime from real frame time. Here it is fixed at a sixtieth of a
        /// second scaled by timeScale, so 60 steps make one game second.
        /// </summary>
        public static float deltaTime => 1f / 60 * timeScale;
    }

    public static class Input
    {
        public static bool left, right, spaceDown;
        /// <summary>
        /// Unity eases keyboard axes toward their target over several frames. Here the value jumps
        /// straight to -1, 0 or 1, and holding both keys gives 0.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? (right ? 1 : 0) - (left ? 1 : 0) : 0;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Space && spaceDown;
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Sets a flag that the host loop reads, instead of closing anything.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    // The host's side: the scenes, the objects of the one loaded, and the frame step.
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new();
        public static readonly List<GameObject> objects = new();
        public static bool quit;
        internal static readonly HashSet<GameObject> doomed = new();
        internal static string next;
        internal static readonly Dictionary<IEnumerator, (MonoBehaviour owner, double due)> routines = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();
        static double now;

        public static void Load(string name)
        {
            next = null;
            objects.Clear();
            scenes[name]();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines[routine] = (owner, now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0));
            }
            else
            {
                routines.Remove(routine);
            }
        }

        public static void Step()
        {
            float deltaTime = Time.deltaTime;
            now += deltaTime;
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && b.gameObject.activeSelf))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }

            var live = objects.Where(o => o.activeSelf).ToList();
            foreach (var body in live.SelectMany(o => o.components.OfType<Rigidbody2D>()))
            {
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * deltaTime;
            }
            var colliders = live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var overlaps = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders)
            {
                foreach (var b in colliders)
                {
                    Vector3 p = a.transform.position, q = b.transform.position;
                    if (a != b && Math.Abs(p.x - q.x) < 1 && Math.Abs(p.y - q.y) < 1 && overlaps.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send("OnTriggerEnter2D", b));
                    }
                }
            }
            touching = overlaps;

            foreach (var behaviour in behaviours.Where(b => b.started && b.gameObject.activeSelf))
            {
                behaviour.Send("Update");
            }
            // A coroutine ends with its object, whether destroyed or left behind by a scene load.
            foreach (var (routine, (owner, due)) in routines.ToList())
            {
                if (!objects.Contains(owner.gameObject))
                {
                    routines.Remove(routine);
                }
                else if (owner.gameObject.activeSelf && now >= due && routines.ContainsKey(routine))
                {
                    Resume(owner, routine);
                }
            }

            objects.RemoveAll(doomed.Contains);
            doomed.Clear();
            if (next != null)
            {
                Load(next);
            }
        }
    }
}

namespace UnityEngine.UI { }

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
