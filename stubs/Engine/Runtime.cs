// Stand-in for the Unity engine's Input, Screen, Application and PlayerPrefs. Input is set by the
// host for one frame; PlayerPrefs are kept in a JSON file named by the PLAYERPREFS_FILE setting;
// the system language comes from LANG.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Escape, Tab, Return, Space, Backspace, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<int> buttons = new HashSet<int>();
        public static Vector3 mousePosition;
        public static Touch[] touches => current;
        public static int touchCount => current.Length;
        public static bool GetKeyDown(KeyCode k) => keys.Contains(k);
        public static bool GetMouseButtonDown(int b) => buttons.Contains(b);

        // host side: what is pressed during the next frame
        /// <summary>A touch beginning also presses the mouse button, as touches simulate the mouse.</summary>
        public static void SetTouches(params Touch[] t)
        {
            current = t;
            if (t.Length > 0) mousePosition = t[0].position;
            if (t.Length > 0 && t[0].phase == TouchPhase.Began) buttons.Add(0);
        }
        public static void PressKey(KeyCode k) => keys.Add(k);
        public static void PressMouse(int b, Vector2 at) { buttons.Add(b); mousePosition = at; }
        internal static void EndFrame() { current = new Touch[0]; keys.Clear(); buttons.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain writable fields fixed at 1280 by 720; in Unity they are read-only
        /// properties giving the real window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public enum SystemLanguage { Unknown, English, Polish, Italian, German, Spanish, Portuguese, Russian, French, Czech, Dutch }

    public static class Application
    {
        public static Action<string> urlOpened = url => Console.WriteLine("OpenURL: " + url);
        public static void OpenURL(string url) => urlOpened(url);
        public static void Quit() => Engine.quitRequested = true;
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLoad(name); return new AsyncOperation(); }

        /// <summary>From LANG, e.g. pl_PL.UTF-8 gives Polish.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
                var code = lang.Length >= 2 ? lang.Substring(0, 2) : "";
                switch (code)
                {
                    case "en": return SystemLanguage.English;
                    case "pl": return SystemLanguage.Polish;
                    case "it": return SystemLanguage.Italian;
                    case "de": return SystemLanguage.German;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "fr": return SystemLanguage.French;
                    case "cs": return SystemLanguage.Czech;
                    case "nl": return SystemLanguage.Dutch;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    /// <summary>
    /// The load is requested at once, so isDone is always true; Unity's operation reports progress
    /// until the scene has loaded.
    /// </summary>
    public class AsyncOperation { public bool isDone => true; }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        /// <summary>The file named by PLAYERPREFS_FILE, else playerprefs.json in the working folder.</summary>
        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    string text = File.Exists(loadedFrom) ? File.ReadAllText(loadedFrom) : "";
                    values = text.Trim().Length > 0
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(text) ?? new Dictionary<string, JsonElement>()
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // The whole file is rewritten on every Set, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int def = 0) =>
            Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : def;
        public static float GetFloat(string key, float def = 0) =>
            Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : def;
        public static string GetString(string key, string def = "") =>
            Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : def;
        /// <summary>Every key with its value as text (for the host's prefs command).</summary>
        public static IEnumerable<KeyValuePair<string, string>> All() => Values.Select(kv => new KeyValuePair<string, string>(kv.Key, kv.Value.ToString()));
        /// <summary>Forgets the loaded values so the file is read again.</summary>
        public static void Reload() => values = null;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The game only names this namespace; scenes load through Application.</summary>
    public static class SceneManager
    {
    }
}
