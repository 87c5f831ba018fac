// Stand-in for UnityEngine's PlayerPrefs, Debug, Application and HeaderAttribute. PlayerPrefs keep
// their values in PlayerPrefs.txt in the working directory, so they outlive scene loads and runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class PlayerPrefs {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) =>
            values.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;

        /// <summary>
        /// Every set rewrites the whole file at once, unlike Unity, which writes PlayerPrefs to
        /// disk on PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetString(string key, string value) {
            values[key] = value;
            Save();
        }

        public static void DeleteAll() {
            values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public static class Application {
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }
}
