// Stand-in for the Unity engine: the engine types and services that the game's scripts use, kept in
// memory; a phone's screen, no rendering, no sound output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process and are lost when it ends, unlike Unity,
        /// which saves them to disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static void DeleteAll()
        {
            _values.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime = 1f / 60;
        public static float timeScale = 1f;
        internal static float time;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 420f;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A new random value is made for each run, unlike Unity, where the identifier stays the
        /// same on a device.
        /// </summary>
        public static string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// This is fixed to a local network unless a host assigns it, unlike Unity, which reports
        /// the device's current connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class QualitySettings
    {
        static int _level;

        public static int GetQualityLevel()
        {
            return _level;
        }

        public static void SetQualityLevel(int index)
        {
            _level = index;
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.* beside the program; only text assets are served.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("AudioSource " + gameObject.name + " plays " + clip?.name);
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
            Debug.Log("Animator " + gameObject.name + " trigger " + name);
        }
    }

    public class MeshRenderer : Component
    {
    }

    public class MeshFilter : Component
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class GUIStyle
    {
    }

    public static class GUI
    {
        static string _last;

        /// <summary>Logs the label when its text changes, as the screen would show it.</summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (text != _last)
            {
                _last = text;
                Debug.Log("Label: " + text);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>Unity's local social platform: a local user, with scores and progress kept in memory while signed in.</summary>
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        public static LocalUser localUser = new LocalUser();
        static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
        static readonly Dictionary<string, double> _progress = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                _scores[board] = score;
            }
            callback(localUser.authenticated);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                _progress[achievementID] = progress;
            }
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: " + string.Join(", ", _scores.Select(s => s.Key + " " + s.Value)));
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + string.Join(", ", _progress.Select(p => p.Key + " " + p.Value)));
        }
    }
}
