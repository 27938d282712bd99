/*
 * Returns the on-screen keyboard height in pixels for the running platform. On Android it reads
 * the player view's visible window frame and subtracts that frame's height from the display
 * height. IOSGetKeyboardHeight returns 0, and any other platform also yields 0.
 */
using UnityEngine;

namespace MonoScript.Framework.Common
{
    public class PlatformUtility
    {
        public PlatformUtility()
        {
        }

        static public float getIMEHeight()
        {
            // A platform other than Android or iPhone skips both branches and returns this initial
            // 0.
            float height = 0;
            if (Application.platform == RuntimePlatform.Android)
            {
                height = AndroidGetKeyboardHeight();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                height = IOSGetKeyboardHeight();
            }

            return height;
        }
        

        static public int AndroidGetKeyboardHeight()
        {
            // Reaches the player's view through JNI, via the activity's static currentActivity
            // field and then its mUnityPlayer field; the class handle is disposed at the end of
            // the using block.
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                var unityPlayer = unity.GetStatic<AndroidJavaObject>("currentActivity")
                    .Get<AndroidJavaObject>("mUnityPlayer");
                var view = unityPlayer.Call<AndroidJavaObject>("getView");
                if (view == null)
                {
                    Debug.Log("AndroidGetKeyboardHeight view null: h-0");
                    return 0;
                }
                var decorHeight = 0;
                using (var rect = new AndroidJavaObject("android.graphics.Rect"))
                {
                    // While a keyboard covers the window, the visible frame shrinks. A 2400-pixel
                    // display with a 1500-pixel visible frame gives 2400 - 1500 = 900.
                    view.Call("getWindowVisibleDisplayFrame", rect);
                    // decorHeight is 0, so it does not change the result.
                    return UnityEngine.Display.main.systemHeight - rect.Call<int>("height") + decorHeight;

                }

            }
        }
        
        static public float IOSGetKeyboardHeight()
        {
            return 0;
        }
    }
}
