// Stand-in for UnityEngine.Application: the folders the host sets (see README).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_Persistent;

        /// <summary>Set by the host; default save/ beside the program.</summary>
        public static string persistentDataPath
        {
            get { return s_Persistent ?? Path.Combine(AppContext.BaseDirectory, "save"); }
            set { s_Persistent = value; }
        }
    }
}
