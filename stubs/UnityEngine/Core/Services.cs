// Stand-in for the Unity engine (not rebuilt): console log, saved preferences, resources and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>Prints to the console: `[log] msg`, `[warning] msg`, `[error] msg`, `[exception] ...`.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine("[log] " + (message ?? "Null"));
        /// <summary>
        /// The context argument is ignored in this stub; Unity uses it to link the console message
        /// to that object in the Editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.Out.WriteLine("[warning] " + message);
        public static void LogError(object message) => Console.Out.WriteLine("[error] " + message);
        /// <summary>One line: the exception's type and message, and the method that threw it.</summary>
        public static void LogException(Exception exception)
        {
            // Only the type, message and throwing method are printed here, whereas Unity's console
            // entry for an exception also carries its stack trace.
            System.Reflection.MethodBase site = exception.TargetSite;
            Console.Out.WriteLine("[exception] " + exception.GetType().Name + ": " + exception.Message
                + (site == null ? "" : " (in " + site.DeclaringType?.Name + "." + site.Name + ")"));
        }
    }

    /// <summary>Kept in `playerprefs.json` under Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };
        static Store _store;
        static string _path;

        static Store Data
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (_store == null || path != _path)
                {
                    _path = path;
                    _store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), _options) : new Store();
                }
                return _store;
            }
        }

        internal static void Forget() => _store = null;

        static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonSerializer.Serialize(_store, _options));
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            _store.ints[key] = value;
            Write();
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            _store.floats[key] = value;
            Write();
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            _store.strings[key] = value;
            Write();
        }

        public static void DeleteKey(string key)
        {
            Data.ints.Remove(key);
            _store.floats.Remove(key);
            _store.strings.Remove(key);
            Write();
        }

    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from the file Host.resourcesPath/path.* (any extension), or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Host.resourcesPath, Path.GetDirectoryName(path) ?? "");
            // Any type other than TextAsset gives null in this stub, unlike Unity, which also
            // loads other asset types, such as prefabs, sprites and materials, from Resources
            // folders.
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            return null;
        }
    }

    /// <summary>The engine's JSON: public and [SerializeField] fields of serializable types, enums as numbers, no properties.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions _compact = Options(false), _pretty = Options(true);

        static JsonSerializerOptions Options(bool pretty)
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(Fields);
            return new JsonSerializerOptions
            {
                WriteIndented = pretty,
                IncludeFields = true,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                TypeInfoResolver = resolver,
            };
        }

        static void Fields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            info.Properties.Clear();
            foreach (FieldInfo f in Serializer.Fields(info.Type, false))
            {
                // Fields that reference engine objects are left out of the JSON here, whereas
                // Unity's JsonUtility writes them as an object holding the referenced object's
                // instance ID.
                if (typeof(Object).IsAssignableFrom(f.FieldType))
                    continue;
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = o => f.GetValue(o) ?? Serializer.Empty(f.FieldType, 0);
                p.Set = f.SetValue;
                info.Properties.Add(p);
            }
            if (!info.Type.IsValueType && info.Type.GetConstructor(Type.EmptyTypes) == null)
                info.CreateObject = () => info.Type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(info.Type, true)
                    : RuntimeHelpers.GetUninitializedObject(info.Type);
        }

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? _pretty : _compact);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, _compact);
    }
}
