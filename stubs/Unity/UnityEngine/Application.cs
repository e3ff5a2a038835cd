// Stand-in for UnityEngine.Application: the folders the host sets, the platform, OpenURL and Quit (see README).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_Persistent, s_Streaming;

        /// <summary>Set by the host; default save/ beside the program.</summary>
        public static string persistentDataPath
        {
            get { return s_Persistent ?? Path.Combine(AppContext.BaseDirectory, "save"); }
            set { s_Persistent = value; }
        }

        /// <summary>Settable; default StreamingAssets/ beside the program.</summary>
        public static string streamingAssetsPath
        {
            get { return s_Streaming ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
            set { s_Streaming = value; }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string bundleIdentifier { get { return "com.example.test"; } }
        public static string productName { get { return "Tank"; } }

        /// <summary>Set by Quit; the host reads it (Engine.Reset clears it).</summary>
        public static bool quitRequested { get; internal set; }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { quitRequested = true; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
}
