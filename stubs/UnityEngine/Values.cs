// A plain stand-in for the Unity engine, which can't run here: its values, maths, time, input and
// level loading, with only the members that the game's scripts call.
namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    /// <summary>A turn about z alone, in degrees.</summary>
    public struct Quaternion {
        internal float degrees;

        internal Quaternion(float degrees) { this.degrees = degrees; }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        /// <summary>t is held to 0..1.</summary>
        public static Color Lerp(Color from, Color to, float t) {
            t = System.Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Mathf {
        public const float PI = (float)System.Math.PI;

        public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
        public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
        public static float Cos(float f) { return (float)System.Math.Cos(f); }
        public static float Sin(float f) { return (float)System.Math.Sin(f); }
        public static float Abs(float f) { return System.Math.Abs(f); }
    }

    public static class Random {
        /// <summary>max is left out.</summary>
        public static int Range(int min, int max) { return System.Random.Shared.Next(min, max); }
    }

    public static class Time {
        /// <summary>
        /// These are plain writable fields here. In Unity they are read-only, and deltaTime read
        /// inside FixedUpdate gives the fixed step.
        /// </summary>
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Debug {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class Application {
        public static string loadedLevelName;

        /// <summary>No scenes exist here: the name is kept and logged.</summary>
        public static void LoadLevel(string name) {
            loadedLevelName = name;
            Debug.Log("Level loaded: " + name);
        }
    }

    public static class Input {
        internal static bool clicked;

        /// <summary>
        /// Only button 0 can read as down here. Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Unity's Space also has World.
    /// </summary>
    public enum Space { Self }

    /// <summary>
    /// Unity's ForceMode2D also has Force.
    /// </summary>
    public enum ForceMode2D { Impulse }
}
