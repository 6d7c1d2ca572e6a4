// Stand-in for Unity's engine (written from the game's calls): Application, Debug, Input, Screen, PlayerPrefs, Resources, WWW, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// The saved-data folder is a "data" folder resolved against the current working directory,
        /// where Unity gives a per-platform folder for the app.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = Path.GetFullPath("data");
        /// <summary>
        /// These are fixed values here, where Unity reports the version and identifier set in the
        /// player settings.
        /// </summary>
        public static string version => "1.0";
        public static string identifier => "com.skydance.game";
        public static NetworkReachability internetReachability
            => Engine.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        /// <summary>
        /// This only prints the address, where Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        /// <summary>
        /// This only sets a flag for the host, where Unity's player shuts down.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;

        // Raised when the player leaves the game (the host's quit).
        public static event Action quitting;
        internal static void Quitting(bool raise) { if (raise) quitting?.Invoke(); else quitting = null; }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        class Logger : ILogger { public bool logEnabled { get; set; } = true; }
        public static ILogger unityLogger { get; } = new Logger();

        public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) { if (unityLogger.logEnabled) Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { if (unityLogger.logEnabled) Engine.PrintException(e); }
        /// <summary>
        /// This does nothing, where Unity pauses the editor.
        /// </summary>
        public static void Break() { }
    }

    /// <summary>
    /// Only these two keys exist here, unlike Unity's full key list.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // The host's input lasts one frame: SimulateMouse/SimulateKey/SimulateTouches before Engine.Frame() act in that frame only.
    public static class Input
    {
        static bool? pendingMouse, frameMouse;
        static KeyCode pendingKey, frameKey;
        static Touch[] pendingTouches = new Touch[0], frameTouches = new Touch[0];
        public static Vector3 mousePosition { get; private set; }
        // The game runs as on a phone: a touch screen, touched only when the host simulates touches.
        public static bool touchSupported => true;
        public static Touch[] touches => frameTouches.ToArray();
        public static Touch GetTouch(int index) => index >= 0 && index < frameTouches.Length ? frameTouches[index] : throw new ArgumentException("Index out of bounds.");
        /// <summary>
        /// Only button 0 ever reports here, and no held state is kept the way Unity's
        /// GetMouseButton and GetKey keep it.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && frameMouse == true;
        public static bool GetMouseButtonUp(int button) => button == 0 && frameMouse == false;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && frameKey == key;

        public static void SimulateMouse(bool down, Vector3 position) { pendingMouse = down; mousePosition = position; }
        public static void SimulateKey(KeyCode key) => pendingKey = key;
        public static void SimulateTouches(params Touch[] t) => pendingTouches = t;

        internal static void BeginFrame() { frameMouse = pendingMouse; frameKey = pendingKey; frameTouches = pendingTouches; pendingMouse = null; pendingKey = KeyCode.None; pendingTouches = new Touch[0]; }
        internal static void EndFrame() { frameMouse = null; frameKey = KeyCode.None; frameTouches = new Touch[0]; }
        internal static void Reset() { EndFrame(); pendingMouse = null; pendingKey = KeyCode.None; pendingTouches = new Touch[0]; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        /// <summary>
        /// The fullscreen argument is ignored.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in";
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    // A real store: a JSON file in the data folder, read at Engine.Init and written on each Set and on Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>()
                : new Dictionary<string, object>();
        }

        /// <summary>
        /// Every Set, DeleteKey and DeleteAll rewrites the JSON file at once, where Unity keeps
        /// values in the platform's own store and writes them on Save or quit.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && (v is long || v is int) ? Convert.ToInt32(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && (v is double || v is float) ? Convert.ToSingle(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected set; }
        public float progress { get; protected set; }
        public bool allowSceneActivation { get; set; } = true;
        internal Action onActivate;

        internal AsyncOperation(bool done = false) { isDone = done; progress = done ? 1f : 0f; if (!done) Engine.asyncOps.Add(this); }

        // Called at the end of each frame: loads reach 0.9, then finish once activation is allowed.
        internal virtual void Step()
        {
            // Progress jumps straight to 0.9 on the first step instead of rising with loading
            // work, so a scene load finishes on the second step at the earliest.
            if (progress < 0.9f) { progress = 0.9f; return; }
            if (!allowSceneActivation) return;
            onActivate?.Invoke();
            progress = 1f;
            isDone = true;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
        internal ResourceRequest() : base(false) { }
        /// <summary>
        /// This is done on the first step whatever allowSceneActivation says, because the asset was
        /// already loaded when the request was made.
        /// </summary>
        internal override void Step() { progress = 1f; isDone = true; }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; } = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    // Resources: <output>/Assets/Resources/<path>.* ; .bytes/.txt are TextAssets, .prefab a list of component type names
    // (one a line, the root's components; "tag: T" and "Type.field: json" lines for the root's tag and a field's (or property's) value,
    // where a path placed as a child names that child; "child: path" a child that is the prefab at that Resources path, as a nested prefab),
    // .asset the JSON of a ScriptableObject whose type is the T asked for.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

        static string[] shipped;
        internal static void Reset() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // One asset per path; a prefab asked for as a component type answers that component of its root.
        static Object Load(string path, Type type)
        {
            if (!cache.TryGetValue(path, out Object o) || !o || (o is ScriptableObject && !type.IsInstanceOfType(o)))
            {
                o = Read(path, type);
                if (o == null) return null;
                cache[path] = o;
            }
            if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return type.IsInstanceOfType(o) ? o : null;
        }

        static Object Read(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path)), name = Path.GetFileName(path);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").OrderBy(f => f).FirstOrDefault() : null;
            if (file == null) return null;
            Object o = null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".bytes" || ext == ".txt") o = new TextAsset { bytes = File.ReadAllBytes(file) };
            else if (ext == ".prefab") o = LoadPrefab(file, name);
            else if (ext == ".asset" && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                o = ScriptableObject.CreateInstance(type);
                JsonConvert.PopulateObject(File.ReadAllText(file), o, new JsonSerializerSettings { Converters = { new AssetPath() } });
                Placeholder.FillAsset((ScriptableObject)o);
            }
            if (o != null) o.name = name;
            return o;
        }

        static GameObject LoadPrefab(string file, string name)
        {
            var g = new GameObject(name, true);
            var values = new List<string>();
            var children = new Dictionary<string, GameObject>();
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("//")))
            {
                // "tag: T" is the root's tag; "Type.field: json" a serialized field's (or a property's) value, set once the placeholders are filled.
                if (line.StartsWith("tag:")) { g.tag = line.Substring(4).Trim(); continue; }
                if (line.StartsWith("child:")) { children[line.Substring(6).Trim()] = Object.Instantiate(Load<GameObject>(line.Substring(6).Trim()), g.transform); continue; }
                if (line.Contains(':')) { values.Add(line); continue; }
                Type t = FindType(line);
                if (t == null) Debug.LogError($"Prefab {name}: no component type named {line}");
                else g.AddComponent(t);
            }
            Placeholder.FillAll(new[] { g }, true);
            foreach (string line in values)
            {
                int colon = line.IndexOf(':'), dot = line.LastIndexOf('.', colon);
                Type t = FindType(line.Substring(0, dot));
                // The prefab's component of that type: the root's, else the child the placeholders made for it.
                Component c = g.GetComponentsInChildren<Component>(true).First(x => t.IsInstanceOfType(x));
                string member = line.Substring(dot + 1, colon - dot - 1).Trim();
                var f = t.GetField(member, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                var p = f == null ? t.GetProperty(member) : null;
                object v = JsonConvert.DeserializeObject(line.Substring(colon + 1), f?.FieldType ?? p.PropertyType, new JsonSerializerSettings { Converters = { new AssetPath(children) } });
                if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
            }
            return g;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null)
                ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            if (t != null) types[name] = t;
            return t;
        }

        // The asset a scene's field of a ScriptableObject type holds: the one shipped under the name its asset menu gives.
        // (or, for a script, the prefab in its name).
        internal static Object LoadShipped(Type type, string ext = ".asset", string name = null)
        {
            name ??= (type.GetCustomAttributes(typeof(CreateAssetMenuAttribute), false).FirstOrDefault() as CreateAssetMenuAttribute)?.fileName ?? type.Name;
            shipped ??= Directory.Exists(Root) ? Directory.GetFiles(Root, "*", SearchOption.AllDirectories) : new string[0];
            string file = shipped.FirstOrDefault(f => Path.GetFileName(f) == name + ext);
            return file == null ? null : Load(Path.GetRelativePath(Root, file)[..^ext.Length].Replace('\\', '/'), type);
        }

        // In an .asset file, a field that holds another asset or a prefab is written as its Resources path;
        // in a prefab, a path placed as its child names that child.
        class AssetPath : JsonConverter
        {
            readonly Dictionary<string, GameObject> children;
            public AssetPath(Dictionary<string, GameObject> children = null) { this.children = children; }
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
                => !(r.Value is string p) ? null : children != null && children.TryGetValue(p, out GameObject c) ? (t == typeof(GameObject) ? c : c.GetComponent(t)) : Load(p, t);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => throw new NotSupportedException();
        }

        /// <summary>
        /// This loads synchronously at the call, unlike Unity's background load, and only the done
        /// flag waits for a frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };
        /// <summary>
        /// This frees nothing and returns an operation that is already done, where Unity unloads
        /// assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Json.NET's rules apply here and include public properties, where Unity's JsonUtility
        /// handles only serializable fields.
        /// </summary>
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    // No network: a request is done at once with an error and nothing downloaded.
    public class WWW : IDisposable
    {
        public WWW(string url) { this.url = url; }
        public string url { get; }
        public bool isDone => true;
        public string error => "No network in the stand-in";
        public int bytesDownloaded => 0;
        public Texture2D texture => new Texture2D(8, 8);
        public void Dispose() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The class name and arguments are ignored, and no Java object is made.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { }
        // A device with no other apps: objects answer with blank objects, and no other app's launch intent is found.
        public T Call<T>(string method, params object[] args) => method == "getLaunchIntentForPackage" ? default : Blank<T>();
        public T GetStatic<T>(string field) => Blank<T>();
        static T Blank<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Unity's attribute also has a third type and a three-type constructor, which are missing
        /// here.
        /// </summary>
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
