// Stand-in for the Unity engine (not Unity's code): application, screen, input, camera, saved
// preferences, resources, JSON and the few asset and component types the game's files name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string productName { get { return "IdleMerge"; } }

        /// <summary>The save folder: GAME_DATA_DIR when set, else a folder of the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    /// <summary>A fixed portrait screen.</summary>
    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    /// <summary>The pointer and keys, set by the host; a key press lasts one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static void PressKey(KeyCode key) { down.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void EndFrame() { down.Clear(); }
    }

    /// <summary>A plain orthographic camera: one world unit per screen pixel, centred on the camera.</summary>
    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(p.x - Screen.width / 2f + c.x, p.y - Screen.height / 2f + c.y, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Collider : Behaviour
    {
        /// <summary>The pairs of colliders that overlapped at the last check.</summary>
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Once a frame: each pair of active box colliders on two objects, one of them with a
        /// Rigidbody, that has begun to overlap sends OnTriggerEnter to both objects' behaviours.
        /// </summary>
        internal static void Triggers()
        {
            var boxes = new List<BoxCollider>();
            foreach (var b in EngineLoop.live) if (b is BoxCollider box) boxes.Add(box);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !a.HasBody() && !b.HasBody() || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    a.Enter(b);
                    b.Enter(a);
                }
            }
            touching = now;
        }

        bool HasBody() { return gameObject.GetComponents<Rigidbody>().Length > 0; }

        void Enter(Collider other)
        {
            foreach (var c in gameObject.GetComponents<MonoBehaviour>()) Invoke(c, "OnTriggerEnter", other);
        }
    }

    public class Rigidbody : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(100, 100, 0);

        /// <summary>Whether the two boxes (size by the objects' scale, round their positions) meet.</summary>
        internal bool Overlaps(BoxCollider o)
        {
            Vector3 d = transform.position - o.transform.position;
            Vector3 e = (Vector3.Scale(size, transform.lossyScale) + Vector3.Scale(o.size, o.transform.lossyScale)) / 2;
            return Math.Abs(d.x) <= Math.Abs(e.x) && Math.Abs(d.y) <= Math.Abs(e.y) && Math.Abs(d.z) <= Math.Abs(e.z);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string prop, float v) { values[prop] = v; }
        public void SetVector(string prop, Vector4 v) { values[prop] = v; }
    }

    public class MeshRenderer : Component
    {
        public int sortingOrder;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class AnimationCurve { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width, height;
        public byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] bytes) { data = bytes; return bytes != null && bytes.Length > 0; }
    }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Assets under Resources: the build copies src/Resources beside the program.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// A TextAsset reads Resources/path.json (null when missing). A prefab is a blank
        /// placeholder (with the nodes of a view file Resources/path.view.json, when there is
        /// one); a component loads from such a prefab; other assets are a blank object named
        /// after the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(root, path + ".json");
                return File.Exists(file) ? (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
            }
            if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T)))
            {
                if (!cache.TryGetValue(path, out var prefab))
                {
                    var go = new GameObject(Path.GetFileName(path), false) { placeholder = true, isAsset = true };
                    string view = Path.Combine(root, path + ".view.json");
                    if (File.Exists(view)) ViewFile.Build(go, File.ReadAllText(view));
                    cache[path] = prefab = go;
                }
                return typeof(T) == typeof(GameObject) ? (T)prefab : ((GameObject)prefab).GetComponent<T>();
            }
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    /// <summary>
    /// Saved preferences, kept in PlayerPrefs.json under Application.persistentDataPath; changes
    /// are written at the end of the frame and on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static bool dirty;
        static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(File_)) : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object v)
        {
            Values[key] = JsonSerializer.SerializeToElement(v);
            dirty = true;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }

        public static void Save()
        {
            dirty = true;
            Flush();
        }

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            File.WriteAllText(File_, JsonSerializer.Serialize(Values));
        }

        /// <summary>Drops the preferences held in memory, so that they are read again from the file.</summary>
        public static void Reload()
        {
            values = null;
            dirty = false;
        }
    }
}
