// Stand-in for UnityEngine.Debug: writes the game's log to a file (see README).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();

        /// <summary>
        /// Each message is appended to log.txt under persistentDataPath, unlike Unity, which writes
        /// to its console and player log; an IOException drops the message.
        /// </summary>
        static void Write(string kind, object message)
        {
            lock (s_Lock)
            {
                try
                {
                    string dir = Application.persistentDataPath;
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, "log.txt"), kind + " " + message + Environment.NewLine);
                }
                catch (IOException) { }
            }
        }

        public static void Log(object message) { Write("[log]", message); }
        public static void LogWarning(object message) { Write("[warn]", message); }
        public static void LogError(object message) { Write("[error]", message); }
        public static void LogException(Exception e) { Write("[error]", e); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }
}
