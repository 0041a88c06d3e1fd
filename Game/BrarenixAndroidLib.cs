/*
 * Asks Android for read-phone-state permission by fetching Unity's current activity and the
 * library manager's static instance, then passing that activity to the instance's request method.
 */
using UnityEngine;

public class BrarenixAndroidLib {

    public static void RequestReadPhoneStatePermission()
    {
        AndroidJavaClass androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass libManager = new AndroidJavaClass("lib.brarenix.com.bemelib.LibManager");

        AndroidJavaObject mInstance = libManager.GetStatic<AndroidJavaObject>("mInstance");

        // Works only in an Android player, where AndroidJavaClass can reach Java classes.
        mInstance.Call("RequestReadPhoneStatePermision", currentActivity);
    }
}
