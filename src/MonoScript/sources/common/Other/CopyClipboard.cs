/*
 * Copies text to the Android clipboard and reads text from it by calling a Java helper class
 * through the Unity Android bridge.
 */
using UnityEngine;
using IFix;

namespace MonoScript.sources.common.Other
{
    public class CopyClipboard
    {
        static AndroidJavaObject _mActivity;

        //初始化获得Activity对象  
        static void initActivity()
        {    
            // The activity is looked up once and cached in the static field for later calls.
            if (_mActivity == null)
            {
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _mActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        public static void copyTextToClipboard(string text)
        {
            initActivity();
            var clipboardTools = new AndroidJavaObject("com.rensavo.mobysdk.ClipboardTools");
            if (_mActivity != null)
            {
                clipboardTools.Call("copyTextToClipboard", new object[] { _mActivity, text });
            }
        }

        public static string getTextFromClipboard()
        {
            var clipboardTools = new AndroidJavaObject("com.rensavo.mobysdk.ClipboardTools");
            AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            // The activity is fetched fresh here only to check that it is non-null; it is not
            // passed to the Java call. A null activity gives an empty string.
            if (jo != null) 
            {
                return clipboardTools.Call<string>("getTextFromClipboard");
            }
            return string.Empty;
        }
    }
}
