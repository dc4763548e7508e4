// Stand-in for the Unity engine's runtime services: Time, Screen, Input, Application, Resources,
// TextAsset and the camera. Written from what the game's scripts call; the host sets the input and
// the screen between frames (see Host).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        private static double clock;
        private static double realClock;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)clock; } }
        public static float realtimeSinceStartup { get { return (float)realClock; } }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            clock = 0;
            realClock = 0;
            timeScale = 1f;
            deltaTime = 0f;
            frameCount = 0;
        }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            clock += deltaTime;
            realClock += seconds;
            frameCount++;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 in this stub, unlike Unity, where width and height report the
        /// actual screen or window size in pixels.
        /// </summary>
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// Unity also has a Canceled phase; this stub has none, so a touch here only ends through
    /// Ended.
    /// </summary>
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Keys, mouse and touches as the host set them for this frame. Touches also drive the mouse,
    /// as Unity does by default on a touch device.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseHeld;
        internal static bool mouseDown;
        internal static bool mouseUp;
        internal static Touch? touch;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports the right and middle buttons (1
        /// and 2).
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        /// <summary>
        /// At most one touch exists in this stub, whereas Unity counts every finger on the screen.
        /// </summary>
        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !touch.HasValue)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return touch.Value;
        }

        internal static void Reset()
        {
            keysDown.Clear();
            mouseHeld = mouseDown = mouseUp = false;
            touch = null;
            mousePosition = Vector3.zero;
        }

        /// <summary>
        /// After a frame: presses become holds, a lifted touch goes away, key presses end.
        /// </summary>
        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
            if (touch.HasValue)
            {
                var t = touch.Value;
                if (t.phase == TouchPhase.Ended)
                {
                    touch = null;
                }
                else
                {
                    t.phase = TouchPhase.Stationary;
                    touch = t;
                }
            }
        }
    }

    public static class Application
    {
        internal static readonly List<string> pendingScreenshots = new List<string>();

        /// <summary>
        /// Defaults to the working directory here; in Unity it is a platform-specific folder set by
        /// the engine.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = ".";

        /// <summary>
        /// Ends the host's run.
        /// </summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        /// <summary>
        /// The picture is written after the frame, as a blank placeholder PNG (no renderer here).
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            pendingScreenshots.Add(Path.Combine(persistentDataPath, filename));
        }

        internal static void WriteScreenshots()
        {
            foreach (var path in pendingScreenshots)
            {
                File.WriteAllBytes(path, Convert.FromBase64String(
                    "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
            }
            pendingScreenshots.Clear();
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    /// <summary>
    /// Loads a TextAsset from Resources/&lt;name&gt;.csv beside the build; a sound asset that is not
    /// there is a blank placeholder object with an AudioSource (missing art).
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Reset()
        {
            loaded.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset) && type.IsInstanceOfType(asset))
            {
                return asset;
            }
            asset = null;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
            if (File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
            {
                asset = new TextAsset(File.ReadAllBytes(file)) { name = path };
            }
            else if (type == typeof(AudioSource))
            {
                var placeholder = new GameObject(path, false);
                var source = placeholder.AddComponent<AudioSource>();
                source.clip = new AudioClip { name = path };
                asset = source;
            }
            if (asset != null)
            {
                loaded[path] = asset;
            }
            return asset;
        }

        public static void UnloadAsset(Object asset)
        {
            foreach (var key in loaded.Where(p => p.Value == asset).Select(p => p.Key).ToList())
            {
                loaded.Remove(key);
            }
        }

        /// <summary>
        /// Unloads nothing in this stub, and the returned operation does no work, unlike Unity,
        /// which frees assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    /// <summary>
    /// An orthographic camera looking along +z; Camera.main is the first active one tagged
    /// MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                return Scene.Components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera");
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// Ignores the camera's rotation and always projects orthographically, unlike Unity, which
        /// uses the camera's full transform and its orthographic setting.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var relative = position - transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            return new Vector3((relative.x / halfWidth + 1f) * 0.5f * Screen.width,
                (relative.y / halfHeight + 1f) * 0.5f * Screen.height, relative.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            var camera = transform.position;
            return new Vector3(camera.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                camera.y + (position.y / Screen.height * 2f - 1f) * halfHeight, camera.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
            return new Ray(origin, Vector3.forward);
        }
    }
}
