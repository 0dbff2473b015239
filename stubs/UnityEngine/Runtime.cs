// Stand-in for Unity's runtime services (the engine is not rebuilt): simulated time, input fed by
// the start program one frame at a time, a screen, stored preferences in a file under the data
// folder, blank sprite sheets, the log and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Input
    {
        static HashSet<string> buttons = new HashSet<string>();

        public static string inputString { get; private set; } = string.Empty;
        public static bool anyKeyDown { get; private set; }

        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);

        /// <summary>Host side: a button pressed this frame.</summary>
        public static void PressButton(string buttonName)
        {
            buttons.Add(buttonName);
            anyKeyDown = true;
        }

        /// <summary>Host side: characters typed this frame.</summary>
        public static void TypeCharacters(string text)
        {
            inputString += text;
            anyKeyDown = true;
        }

        internal static void Clear()
        {
            buttons.Clear();
            inputString = string.Empty;
            anyKeyDown = false;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Engine.Trace("[screen] " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>The folder named by GAME_DATA_DIR, else one under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dungeon-typing");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    /// <summary>Kept in memory and written to prefs.txt by Save, as Unity keeps them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('=');
                            if (parts.Length == 2) values[parts[0]] = int.Parse(parts[1]);
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reset()
        {
            values = null;
        }

        /// <summary>Unity also writes them when the program quits.</summary>
        internal static void Write()
        {
            if (values != null) File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            string saved = string.Join(", ", Values.Select(p => p.Key + "=" + p.Value));
            Write();
            Engine.Trace("[prefs] saved " + saved);
        }
    }

    /// <summary>Art is not shipped: a sheet is blank named sprites, enough for every index read.</summary>
    public static class Resources
    {
        public const int SheetSize = 14;

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(Sprite)) return new T[0];
            return Enumerable.Range(0, SheetSize).Select(i => (T)(Object)new Sprite { name = path + "_" + i }).ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Trace("[log] " + message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is switched at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
