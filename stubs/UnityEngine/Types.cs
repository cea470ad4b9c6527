// Stand-in for the Unity engine: its values, built-in components and services, as far as the game's
// scripts call them. No physics and no drawing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    /// <summary>A rotation, kept as its Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + random.Next((1 << 24) + 1) / (float)(1 << 24) * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            float h = Range(hueMin, hueMax) * 6, s = Range(saturationMin, saturationMax), v = Range(valueMin, valueMax);
            Func<float, float> channel = n => v - v * s * Math.Clamp(Math.Min((n + h) % 6, 4 - (n + h) % 6), 0, 1);
            return new Color(channel(5), channel(3), channel(1), 1);
        }
    }

    public static class Mathf
    {
        public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => Engine.pressed.Contains(buttonName);
        /// <summary>
        /// Gives the held value unchanged for that one frame and 0 afterwards, whereas Unity's
        /// GetAxis smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.GetValueOrDefault(axisName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Assignable fields here, changed at once by SetResolution; in Unity these are read-only
        /// properties.
        /// </summary>
        public static int width, height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting here; Unity's Quit also ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>Values kept between runs, one "key=value" line each in a plain file.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            // Each SetInt writes the file at once, where Unity keeps changes in memory until Save
            // or quit.
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
    public class TextAreaAttribute : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class Material { public Color color; }
    public class SpriteRenderer : Component { public Material material = new Material(); }
    public class Collider2D : Component { }

    /// <summary>Keeps the velocity that AddForce gives it: force times a fixed step of 0.02 s, mass 1.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
        float level = 1;
        public float volume { get => level; set => level = Math.Clamp(value, 0f, 1f); }
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once Play is called, whereas in Unity it turns false when the clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class TextMesh : Component { public string text; }
}
