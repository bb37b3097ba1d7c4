// Stand-in for Unity's runtime services (Time, PlayerPrefs in memory, Debug printing to the console,
// Application, SceneManager, Resources) and its device, physics and renderer parts, which only hold their
// values here (Rigidbody, Collider, Renderer, Material, Animator, Camera, Canvas, CanvasGroup, AudioSource,
// Handheld, Physics). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            unscaledTime += seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        /// <summary>
        /// The context object is ignored and the message goes to standard output.
        /// </summary>
        public static void Log(object message, Object context = null) { Console.WriteLine(message); }
        public static void LogError(object message, Object context = null) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return Engine.sceneName; } }
        public static void Quit() { Engine.quitRequested = true; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }

    public static class Resources
    {
        public static Object Load(string path) { return Load<Object>(path); }

        /// <summary>A registered prefab, a text file from the output's Resources folder, or a blank Sprite named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Every Sprite path gives a new blank Sprite, even one with no file behind it, while
            // Unity returns null for a missing resource.
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path };
            GameObject prefab = Engine.Prefab(path);
            if (prefab != null) return prefab as T ?? prefab.GetComponent<T>();
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null || !typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
            return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class ContextMenu : Attribute { public ContextMenu(string item) { } }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("[Handheld] vibrate"); }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>There is no physics scene here: nothing is hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;
        /// <summary>
        /// The first read makes a new white Material for this renderer alone, not a copy of a
        /// shared material as in Unity.
        /// </summary>
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The state last played or faded to.</summary>
        public string state;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
        /// <summary>
        /// The camera's enabled flag is not checked here, while Unity's Camera.main takes only an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioSource : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>Done at the start of the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> call in listeners.ToList()) call(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1;
        /// <summary>The art is not in the project: nothing to size.</summary>
        public void SetNativeSize() { }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn = true;
    }
}

namespace UnityEngine.Advertisements
{
    internal static class Placeholder { }
}
