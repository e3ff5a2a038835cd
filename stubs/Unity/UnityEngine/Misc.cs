// Stand-in for UnityEngine.Random, Screen, Input, KeyCode and GUI (no screen or keyboard here).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        /// <summary>min inclusive, max exclusive (min when max &lt;= min).</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
        public static float RandomRange(float min, float max) { return Range(min, max); }
    }

    /// <summary>The game's design size.</summary>
    public static class Screen
    {
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
    }

    public static class Input
    {
        /// <summary>No keyboard: no key is held.</summary>
        public static bool GetKey(KeyCode key) { return false; }
    }

    public enum KeyCode { Escape = 27 }

    public static class GUI
    {
        /// <summary>Nothing is drawn here.</summary>
        public static void Label(Rect position, string text) { }
    }
}
