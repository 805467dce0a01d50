// Stand-in for the Unity engine (not Unity's code): time, logging, resources, settings, scenes, and the
// components that only record what the scripts set (renderers, animators, audio, particles, camera).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => Host.inFixed ? fixedDeltaTime : Host.FrameTime * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Logs.Add(message?.ToString());
        public static void LogError(object message) => Host.Errors.Add(message?.ToString());
        public static void LogException(Exception exception) => LogError(exception.ToString());
    }

    public static class Application
    {
        public static void Quit() => Host.QuitCalled = true;
    }

    public static class Resources
    {
        /// <summary>
        /// Looks only among prefabs registered with Host.Prefab, unlike Unity, which loads assets
        /// from Resources folders.
        /// </summary>
        public static T Load<T>(string path) where T : Object =>
            Host.prefabs.TryGetValue(path, out var go) ? go as T ?? go.GetComponent<T>() : null;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary while the process runs, unlike Unity, which saves
        /// them to disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class LayerMask
    {
        static List<string> layers;
        /// <summary>The layers of ProjectSettings/TagManager.asset, copied beside the build output.</summary>
        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.StartsWith("  - ") || l == "  -")
                .Select(l => l.Length > 4 ? l.Substring(4).Trim() : "").ToList();
            return string.IsNullOrEmpty(layerName) ? -1 : layers.IndexOf(layerName);
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX, flipY;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        /// <summary>The state last asked for with Play.</summary>
        [NonSerialized] public string state;
        /// <summary>
        /// Only records the name, since no state machine runs here, unlike Unity's Animator.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? v : 0;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetInteger(name) != 0;
        /// <summary>
        /// The trigger stays set until ResetTrigger, unlike Unity, where a transition that uses a
        /// trigger consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = 1;
        public void ResetTrigger(string name) => parameters[name] = 0;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        /// <summary>Every clip given to PlayOneShot, in order.</summary>
        [NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
        /// <summary>
        /// Nothing sounds, and isPlaying stays true until Stop, unlike Unity, where it turns false
        /// when a non-looping clip ends.
        /// </summary>
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
        }
        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }
            public MinMaxCurve rateOverDistance { get => system.rateOverDistance; set => system.rateOverDistance = value; }
        }
        public MinMaxGradient startColor;
        public MinMaxCurve rateOverTime, rateOverDistance;
        public MainModule main => new MainModule { system = this };
        public EmissionModule emission => new EmissionModule { system = this };
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields that a host may set, unlike Unity's read-only Screen.width and
        /// Screen.height.
        /// </summary>
        public static int width = 1920, height = 1080;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public class Canvas : Behaviour { }

    /// <summary>An orthographic camera: maps world to screen from its position, orthographicSize and Screen's size.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main =>
            Host.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float HalfWidth => orthographicSize * Screen.width / Screen.height;
        /// <summary>
        /// Ignores the camera's rotation and any perspective setting, unlike Unity, which uses the
        /// camera's full projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / HalfWidth * Screen.width / 2f + Screen.width / 2f,
                (p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
                c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
        }
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f)), Vector3.forward);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public string path { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Host.scenes.Count;
        public static Scene GetActiveScene() => Host.active;
        static string Check(string name) =>
            Host.scenes.Any(s => s.name == name) ? name : throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = Check(sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex >= 0 && sceneBuildIndex < Host.scenes.Count ? Host.scenes[sceneBuildIndex].name : "#" + sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = Check(sceneName) };
            Host.loads.Add(op);
            return op;
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex) =>
            buildIndex >= 0 && buildIndex < Host.scenes.Count ? "Assets/Scenes/" + Host.scenes[buildIndex].name + ".unity" : "";
    }
}
