// Stands in for the Unity engine (UnityEngine): only the members the app's scripts call, run by the
// console player in stubs/UnityEngine/Player.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class MonoBehaviour : Object
    {
        // The components of this script's game object, itself included; the player fills it.
        internal readonly List<Object> components = new List<Object>();

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);

        /// <summary>
        /// Prints floats in their default format, such as RGBA(0.5, 0.5, 0.5, 1) for gray, where
        /// Unity prints three decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Object
    {
        public void PlayOneShot(AudioClip clip)
        {
            // Prints the clip's name instead of playing the sound as Unity does.
            Console.WriteLine("beep " + clip.name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        // The key the player holds down during the next frame.
        internal static KeyCode? pressed;

        public static bool GetKey(KeyCode key) => pressed == key;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum SystemLanguage { English, French }

    public static class Application
    {
        internal static bool quitting;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WorkoutTimer");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Any UI language other than French counts as English, while Unity reports the actual
        /// system language.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? SystemLanguage.French : SystemLanguage.English;

        public static void Quit()
        {
            quitting = true;
        }
    }

    /// <summary>
    /// Values by key, kept between launches in one file of persistentDataPath: Save writes it and
    /// the player's start reads it back.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store = new Store();

        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
        }

        public static void SetString(string key, string value) => store.strings[key] = value;

        public static string GetString(string key) => store.strings.TryGetValue(key, out string value) ? value : "";

        public static void SetInt(string key, int value) => store.ints[key] = value;

        public static int GetInt(string key) => store.ints.TryGetValue(key, out int value) ? value : 0;

        public static bool HasKey(string key) => store.strings.ContainsKey(key) || store.ints.ContainsKey(key);

        /// <summary>
        /// Nothing reaches the file unless Save is called, while Unity also writes the preferences
        /// when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(store));
    }

    /// <summary>
    /// Reads and writes an object's public fields only, as Unity's serializer does.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions fieldsOnly = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object)
                            return;
                        foreach (JsonPropertyInfo property in info.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList())
                            info.Properties.Remove(property);
                    }
                }
            }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), fieldsOnly);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, fieldsOnly);
    }
}
