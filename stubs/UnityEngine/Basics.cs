// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine): PlayerPrefs kept in a file,
// Debug, Application, Input, Random, Resources, Handheld, WWW, and the plain objects that keep what is set on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string path;

        internal static void Reload()
        {
            values = null;
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    path = Environment.GetEnvironmentVariable("PLAYERPREFS");
                    if (string.IsNullOrEmpty(path))
                        path = "PlayerPrefs.txt";
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                                values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                        }
                }
                return values;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        private static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, values.Select(v => v.Key + "\t" + v.Value.Replace("\n", "\\n")));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Engine.Log.WriteLine("error: " + message);
        }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static bool runInBackground = true;
        /// <summary>
        /// Always Android here, whatever the machine, whereas Unity reports the platform it is
        /// running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void Quit()
        {
            Engine.Quit();
        }

        /// <summary>
        /// Only prints the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.Out.WriteLine("open URL " + url);
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public static class Random
    {
        public static int Range(int min, int max)
        {
            return Engine.random.Next(min, max);
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            return Engine.resources.TryGetValue(path, out Object found) && systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    /// <summary>
    /// All three do nothing here, where Unity shows or hides the device's activity indicator.
    /// </summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
        }

        public static void StartActivityIndicator()
        {
        }

        public static void StopActivityIndicator()
        {
        }
    }

    public static class WWW
    {
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum TextAnchor { UpperLeft, UpperRight }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0, while Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0; } }
    }

    public class AudioSource : Behaviour
    {
        internal readonly List<AudioClip> played = new List<AudioClip>();
        public bool mute;
        public float volume = 1;

        /// <summary>
        /// Records the clip instead of playing it. Neither Stop nor mute has any effect here.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }

        public void Stop()
        {
        }
    }

    /// <summary>
    /// Every method is empty, so no animation state or parameter changes.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }

        public void SetInteger(string name, int id)
        {
        }

        public void Play(string stateName)
        {
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class RectTransform : Transform
    {
    }
}
