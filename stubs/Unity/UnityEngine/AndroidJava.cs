// Stand-in for Unity's Android Java bridge and, behind it, the sign-in and billing SDKs (taldeRio/Game92, Niceplay):
// one local account signs in (GAME_ACCOUNT, default guest); a purchase is never paid (only a test's own call, PayNextPurchaseForTest,
// makes the next one paid); checksums are empty.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Queue<string> s_Events = new Queue<string>();   // the taldeRio SDK's result queue (d_size/d_pop)
        static bool s_SignedIn;
        static string s_PaidReceipt;   // set only by PayNextPurchaseForTest
        readonly string m_Class;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = className;
        }

        static string Account
        {
            get
            {
                string a = Environment.GetEnvironmentVariable("GAME_ACCOUNT");
                return string.IsNullOrEmpty(a) ? "guest" : a;
            }
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName); }

        public T Call<T>(string methodName, params object[] args)
        {
            object r = Invoke(methodName);
            if (r == null) return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
            return (T)r;
        }

        object Invoke(string method)
        {
            switch (method)
            {
                case "Start_taldeRioSDK":
                case "StartNicePlayAuthClient":
                    s_SignedIn = true;
                    return null;
                case "GetAccount":
                case "GetUserid":
                    return s_SignedIn ? Account : string.Empty;
                case "CheckLoingState":
                    return s_SignedIn ? 1 : 0;
                case "google_buy":
                case "GoogleIAP":
                    if (s_PaidReceipt == null)
                    {
                        s_Events.Enqueue("PurchaseCancelled");
                        return null;
                    }
                    foreach (string e in new[] { "PurchaseFinished", string.Empty, string.Empty, s_PaidReceipt }) s_Events.Enqueue(e);
                    s_PaidReceipt = null;
                    return null;
                case "d_size":
                    return s_Events.Count;
                case "d_pop":
                    return s_Events.Count > 0 ? s_Events.Dequeue() : "null";
            }
            Debug.Log("AndroidJava stand-in: " + m_Class + "." + method + " answers the default");
            return null;
        }

        /// <summary>Signs out and empties the SDK queue (Engine.Reset).</summary>
        internal static void Reset()
        {
            s_SignedIn = false;
            s_Events.Clear();
            s_PaidReceipt = null;
        }

        /// <summary>For tests only, called by a test through reflection (no setting, key or run reaches it): the next
        /// purchase is reported paid, "PurchaseFinished" then three strings, the last the receipt code (scode), as
        /// sdk_android_talderio.listen_update reads them.</summary>
        internal static void PayNextPurchaseForTest(string receipt)
        {
            s_PaidReceipt = receipt;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("currentActivity");
            return default(T);
        }
    }
}
