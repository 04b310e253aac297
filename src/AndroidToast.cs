/*
 * Builds a short Android toast. It looks up the current activity through UnityPlayer, takes that
 * activity's application context and passes it with the message to Toast.makeText at LENGTH_SHORT,
 * then calls show. New Java objects are made on every call, and nothing is cached.
 */
using UnityEngine;

/// <summary>
/// Shows a short Android toast through the current activity.
/// </summary>
public class AndroidToast
{
    public static void ShowToastNotification(string __message)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");

        AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject toast = toastClass.CallStatic<AndroidJavaObject>("makeText", context, __message, toastClass.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }
}
