// Stand-in of the Unity engine's scripting API, not the engine: the clock, input, screen, saved
// preferences, resources, sound (printed, not played) and the outside world of this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>A simulated clock, advanced by Engine.Step.</summary>
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float timeSinceLevelLoad;
        public static float realtimeSinceStartup;
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>The state of the current frame, set by the start before each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static bool mouseHeld;
        public static bool mouseUp;
        public static bool escapeUp;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Escape && escapeUp;

        public static void Clear()
        {
            mouseDown = mouseHeld = mouseUp = escapeUp = false;
        }
    }

    public static class Screen
    {
        public static int width;
        public static int height;
        /// <summary>0 when the device does not tell.</summary>
        public static float dpi;
    }

    /// <summary>Ints, floats and strings kept in the file that PLAYERPREFS_FILE names
    /// (playerprefs.txt in the working folder without it), one "kind key value" line each, tab
    /// separated; every change is written at once.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string loadedPath;

        private static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        private static Dictionary<string, object> Values()
        {
            if (Path != loadedPath)
            {
                loadedPath = Path;
                values.Clear();
                foreach (string line in File.Exists(loadedPath) ? File.ReadAllLines(loadedPath) : new string[0])
                {
                    string[] parts = line.Split('\t', 3);
                    values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2]) : parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
                }
            }
            return values;
        }

        private static T Get<T>(string key, T defaultValue) => Values().TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        private static void Set(string key, object value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(kind + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(loadedPath, lines);
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);

        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetFloat(string key, float value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);
    }

    /// <summary>An image; nothing is drawn here.</summary>
    public class Texture
    {
    }

    public static class Resources
    {
        /// <summary>Loads an image of the game's Resources folder, copied beside the program, by its
        /// path without the extension; null where there is none.</summary>
        public static Texture Load(string path)
        {
            string folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path));
            bool found = Directory.Exists(folder) && Directory.GetFiles(folder, System.IO.Path.GetFileName(path) + ".*").Length > 0;
            return found ? new Texture() : null;
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the start ends its run when it sees it.</summary>
        public static bool quit;

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("application quit");
            quit = true;
        }
    }

    /// <summary>A web request. This machine has no network, so it is done at once, with an error.</summary>
    public class WWW
    {
        public readonly string error = "no network";
        public readonly string text = string.Empty;

        public WWW(string url)
        {
        }
    }

    /// <summary>Placeholder sound, silent, of the given length.</summary>
    public class AudioClip
    {
        public readonly string name;
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays nothing aloud: Play and PlayOneShot print a line instead. It counts as
    /// playing until its clip's length has passed.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        private float playingUntil = -1f;

        public bool isPlaying => Time.realtimeSinceStartup < this.playingUntil;

        public void Play()
        {
            this.playingUntil = Time.realtimeSinceStartup + (this.clip == null ? 0f : this.clip.length);
            this.Print(this.clip);
        }

        public void PlayOneShot(AudioClip oneShot) => this.Print(oneShot);

        public void Stop()
        {
            this.playingUntil = -1f;
        }

        private void Print(AudioClip played)
        {
            Console.WriteLine("sound: " + this.name + " plays " + (played == null ? "nothing" : played.name) + " at volume " + this.volume.ToString("0.###", CultureInfo.InvariantCulture));
        }
    }
}
