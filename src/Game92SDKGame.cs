/*
 * Gets the current Unity Android activity through JNI and calls its Java method Start_taldeRioSDK.
 */
using UnityEngine;

public static class Game92SDKGame
{
    public static void Initialize()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Start_taldeRioSDK");
    }
}
