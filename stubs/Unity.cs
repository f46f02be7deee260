// Stand-in for Unity (the engine, UnityEngine.UI and UnityEngine.Advertisements): only the members that the
// game's scripts call, plus what a host needs to feed input and read effects. It leaves out rendering, physics,
// the sound device and ads: objects keep the state set on them, and the host sends the messages and reports hits.
#pragma warning disable CS0660, CS0661
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Record equality compares components exactly; Unity's == on vectors treats nearly equal
    /// values as equal.
    /// </summary>
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2();

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public record struct Vector3(float x, float y, float z);

    // Keeps the Euler angles it was made from.
    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(Vector3 euler) => new Quaternion(euler);
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }

    // The host sets the mouse position and the key pressed in the current frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    // Kept for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        // Registered by the host: builds the named scene.
        public static Action<string> sceneLoader;
        public static string openedURL;
        public static bool quitRequested;

        public static void LoadLevel(string name)
        {
            foreach (GameObject g in GameObject.scene)
            {
                g.destroyed = true;
            }
            GameObject.scene.Clear();
            sceneLoader(name);
        }

        public static void OpenURL(string url) => openedURL = url;

        public static void Quit() => quitRequested = true;
    }

    public record Sprite(string name);

    public record AudioClip(string name);

    public class GameObject
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public bool destroyed;
        List<Component> components = new List<Component>();

        // A prefab stays out of the scene: it is never found and never sent a message.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab)
            {
                scene.Add(this);
            }
        }

        public Transform transform => GetComponent<Transform>();

        public static GameObject Find(string name) => scene.Find(g => g.activeSelf && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.activeSelf && g.tag == tag);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        // Calls the method of that name, private ones too, on each enabled behaviour of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message that no behaviour has goes nowhere silently here; Unity, by default,
                // logs an error when a message finds no receiver.
                if (activeSelf && !destroyed && behaviour.enabled && method != null)
                {
                    method.Invoke(behaviour, value == null ? null : new[] { value });
                }
            }
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components = components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform.children = transform.children.Select(t => t.gameObject.Copy().transform).ToList();
            return copy;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        // A component of a destroyed object equals null.
        public static bool operator ==(Component a, Component b) => ReferenceEquals(Live(a), Live(b));

        public static bool operator !=(Component a, Component b) => !(a == b);

        static Component Live(Component c) => c is null || c.gameObject.destroyed ? null : c;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        /// <summary>
        /// A plain field here, independent of rotation; in Unity, right is derived from rotation
        /// and setting it rotates the transform.
        /// </summary>
        public Vector3 right;
        public List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its end: every wait passes at once.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }

        // Copies the prefab, its components' fields and its children, and sends Awake to the copy at once.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SendMessage("Awake");
            return copy;
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // A screen point is the world point with the same x and y.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    // No physics: it keeps the velocity set on it.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    // No sound device: a source keeps whether it plays, and a clip played at a point is recorded.
    public class AudioSource : Behaviour
    {
        public static readonly List<AudioClip> played = new List<AudioClip>();
        public bool isPlaying = true;

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => played.Add(clip);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    // Shows no ad: Show counts the call and reports it skipped at once.
    public static class Advertisement
    {
        public static bool isSupported = true;
        public static bool isInitialized;
        public static int shown;

        public static void Initialize(string gameId) => isInitialized = true;

        public static bool IsReady() => isInitialized;

        public static void Show(string placementId, ShowOptions options)
        {
            shown++;
            options.resultCallback(ShowResult.Skipped);
        }
    }
}
