// Stand-in for the Unity engine (not Unity's code): plain data, parts, saved data, input and time, with
// the members the game's scripts call; no physics and no rendering.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        // degrees about z, then x, then y, as Unity turns them
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = MathF.PI / 360f, cx = MathF.Cos(x * h), sx = MathF.Sin(x * h), cy = MathF.Cos(y * h), sy = MathF.Sin(y * h),
                cz = MathF.Cos(z * h), sz = MathF.Sin(z * h);
            return new Quaternion { x = cy * sx * cz + sy * cx * sz, y = sy * cx * cz - cy * sx * sz,
                z = cy * cx * sz - sy * sx * cz, w = cy * cx * cz + sy * sx * sz };
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool flipY;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// Any name can be set, and a name never set reads false, whereas a Unity Animator holds
        /// only the parameters its controller defines.
        /// </summary>
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Nothing moves the body here, unlike Unity, whose physics step applies the velocity.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new();
        /// <summary>
        /// Only records the clip and plays no sound; played is not a Unity member.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    // saved data, in memory
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new();
        public static int GetInt(string key, int defaultValue = 0) => prefs.GetValueOrDefault(key) is int v ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.GetValueOrDefault(key) is float v ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.GetValueOrDefault(key) as string ?? defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public enum SystemLanguage { English, Spanish }

    public static class Application
    {
        /// <summary>
        /// Only English or Spanish, taken from the current UI culture, while Unity reports the
        /// device language from a longer list.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    // the host sets the presses; each lasts one Engine.Step
    public static class Input
    {
        public static readonly List<Touch> touches = new();
        public static readonly HashSet<string> buttons = new();
        public static readonly HashSet<int> mouseButtons = new();
        public static bool anyKey;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => mouseButtons.Contains(button);
        public static bool GetButtonDown(string name) => buttons.Contains(name);

        internal static void Clear()
        {
            touches.Clear();
            buttons.Clear();
            mouseButtons.Clear();
            anyKey = false;
        }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        /// <summary>
        /// Never returns max, since NextDouble stays below 1; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // LoadScene takes effect at the next Engine.Step
    public static class SceneManager
    {
        internal static string active = "";
        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string name) => Engine.sceneToLoad = name;
    }
}

namespace UnityEngine.Advertisements
{
    // stand-in for Unity's ad service: always ready, and showing an ad only prints it
    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => Console.WriteLine("Advertisement shown");
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    // stand-in for Unity's Standard Assets: the on-screen buttons answer from the same presses as Input
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) => UnityEngine.Input.GetButtonDown(name);
    }
}
