using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Launcher
{
    /// <summary>
    /// Plays the Java side of the SDK on a device build: the activity answers getAppInfo by sending
    /// onGetAppinfo with the app info file's JSON, and getVar from that file. The other calls the
    /// launcher makes are taken and do nothing, as on a device with nothing to report.
    /// </summary>
    public static class JavaSide
    {
        public const string PlayerClass = "com.unity3d.player.UnityPlayer";
        public const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";

        private static readonly string[] Silent = { "initUnityMsgBridge", "showPrivacy", "initSDK", "getOaid", "logEvent", "setGVersion", "login", "requestHttp" };

        public static void Register(string appInfoFile)
        {
            string json = File.ReadAllText(appInfoFile);
            var vars = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(json);
            var activity = new AndroidJavaObject(ActivityClass);
            AndroidJavaObject.Register(PlayerClass, "currentActivity", (self, args) => activity);
            AndroidJavaObject.Register(ActivityClass, "getAppInfo", (self, args) =>
            {
                GameObject.Find("SDKInterface").GetComponent<SDKInterface>().SendMessage("onGetAppinfo", json);
                return null;
            });
            AndroidJavaObject.Register(ActivityClass, "getVar", (self, args) =>
                vars.TryGetValue((string)args[0], out var value) ? (value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText()) : null);
            foreach (var name in Silent)
            {
                AndroidJavaObject.Register(ActivityClass, name, (self, args) => null);
            }
        }
    }
}
