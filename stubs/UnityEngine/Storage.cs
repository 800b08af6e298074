// Stand-in for the Unity engine: Screen, Application, PlayerPrefs and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// These are fixed, settable fields here, whereas Unity reads them from the display.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        static string path;

        /// <summary>The GAME_DATA environment variable, else game-data/ under the current folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = path ?? Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
            set { path = value; }
        }
    }

    /// <summary>Ints kept in a file in persistentDataPath, written at each change.</summary>
    public static class PlayerPrefs
    {
        static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(file)) return new Dictionary<string, int>();
            return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        static void Write(Dictionary<string, int> prefs) { File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value)); }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0) { return Read().TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static void DeleteAll() { Write(new Dictionary<string, int>()); }
    }

    /// <summary>Public fields, as Unity's serializer takes them.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility leaves out.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
