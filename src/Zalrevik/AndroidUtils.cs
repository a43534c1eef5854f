/*
 * Reads a string value from the running Android app's manifest meta-data through Unity's Java
 * bridge. GetMetaDataValue gets the application context from _GetAndroidActivity, asks the package
 * manager for the application info with the GET_META_DATA flag, and looks the name up in the
 * resulting metaData bundle. On any other platform it returns null without touching the Java
 * bridge.
 */
using UnityEngine;

namespace Zalrevik {

    public static class AndroidUtils {


        /// <summary>
        /// 获取Android应用程序的AndroidManifest.xml中配置的值
        /// 在AndroidManifest.xml需要配置类似如下的项：
        /// <meta-data android:name="testkey" android:value="testvalue" />
        /// </summary>
        /// <param name="name"></param>
        /// <returns>获取失败时返回Null</returns>
        public static string GetMetaDataValue(string name) {
            if (Application.platform != RuntimePlatform.Android) {
                return null;
            }

            var activity = _GetAndroidActivity();
            var packageName = activity.Call<string>("getPackageName");
            var packageManager = new AndroidJavaClass("android.content.pm.PackageManager");
            var GET_META_DATA = packageManager.GetStatic<int>("GET_META_DATA");

            var applicationInfo = activity.Call<AndroidJavaObject>("getPackageManager")
                    .Call<AndroidJavaObject>("getApplicationInfo", packageName, GET_META_DATA);
            var bundle = applicationInfo.Get<AndroidJavaObject>("metaData");
            var value = bundle.Call<AndroidJavaObject>("get", name);
            // The bundle's get returns a Java Object, so non-string meta values such as integers
            // or booleans come back as their toString text.
            return value == null ? null : value.Call<string>("toString");
        }

        private static AndroidJavaObject _GetAndroidActivity() {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Returns the application context of the current activity, not the activity itself;
            // getPackageName and getPackageManager are called on this context.
            return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getApplicationContext");
        }


    }
}
