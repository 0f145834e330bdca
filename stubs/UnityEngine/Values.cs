// Stand-in for the engine: not the engine. Plain values and the static services the scripts read.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator *(float f, Vector3 a) { return a * f; }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public void Normalize() { float m = magnitude; this = m > 1e-5f ? this * (1 / m) : zero; }
        public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis.Normalize();
            double half = angle * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                                  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Abs(float value) { return Math.Abs(value); }
    }

    // Starts from a fixed seed, so the same input gives the same run.
    public static class Random
    {
        static int s_nSeed = 1;
        static System.Random s_random = new System.Random(1);

        public static int seed { get { return s_nSeed; } set { s_nSeed = value; s_random = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
        /// <summary>
        /// The result can never equal max here, since NextDouble stays below 1, while Unity's float
        /// Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        // A fixed frame time, scaled: 0 while paused.
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Internal here, so scripts cannot read it, while Unity's Time.time is public.
        /// </summary>
        internal static float time { get; set; }
        public static float timeScale = 1;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080 in this stub, while Unity reports the display's current mode.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { None, N, Escape }

    public enum FullScreenMovieControlMode { CancelOnInput }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.s_v3Mouse; } }
        /// <summary>
        /// Only button 0 can register here, while Unity reports the other mouse buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.s_bMouseDown; }
        public static bool GetKeyDown(KeyCode key) { return Engine.s_key == key; }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.s_nLevel; } }
        // Both take effect at the end of the frame.
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void DontDestroyOnLoad(Object obj) { Object.DontDestroyOnLoad(obj); }

        // These do no real thing: the request is reported, and Quit ends the host's run.
        public static void Quit()
        {
            Engine.Report("quit");
            Engine.HasQuit = true;
        }
        public static void OpenURL(string url) { Engine.Report("open " + url); }
    }

    public static class Handheld
    {
        /// <summary>
        /// The movie is only reported and never played, and bgColor and controlMode are ignored,
        /// unlike on a Unity handheld.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Engine.Report("movie " + path);
        }
    }
}
