// Stands in for the Java classes com.unity3d.player.UnityPlayer (its static currentActivity) and the activity object it holds.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public const string JavaName = "com.unity3d.player.UnityPlayer";

        internal static object GetStatic(string fieldName)
        {
            if (fieldName == "currentActivity")
            {
                return new AndroidJavaObject(UnityPlayerActivity.JavaName);
            }
            return null;
        }
    }

    /// <summary>
    /// The activity. Its device calls give nothing: getPackageManager and getSystemService("phone") answer null,
    /// so StepLoggerManager keeps its saved version and takes SystemInfo.deviceUniqueIdentifier as imei.
    /// </summary>
    public static class UnityPlayerActivity
    {
        public const string JavaName = "com.unity3d.player.UnityPlayerActivity";

        internal static object Call(string method, object[] args)
        {
            return null;
        }
    }
}
