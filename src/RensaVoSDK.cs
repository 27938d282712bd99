///file RensaVoSDK.cs
using System;
using System.Collections.Generic;
using UnityEngine;
using IFix;
using MonoScript.Framework.Helper;
using Model;
using MonoScript.Framework.Preload;


/// <summary>
/// Static bridge to the Android activity: calls go by Java method name to the current Unity
/// activity, and replies come back asynchronously as messages to SDKInterface. On other platforms,
/// or when m_UseSDKLogin is false, every call does nothing and value-returning calls give
/// default(T).
/// </summary>
public class RensaVoSDK {
    // 是否使用SDK登录
    private static bool m_UseSDKLogin = true;
    /// <summary>
    /// Only one pending app-info callback is kept, so a second getAppInfo call before the reply
    /// replaces the first. SDKInterface.onGetAppinfo invokes it but never clears it.
    /// </summary>
    public static Action<SDKAppInfo> _getAppInfo;

    private static AndroidJavaObject _mActivity;
    /// <summary>
    /// Cache for getActivityJavaObject, keyed by class path concatenated with instance name;
    /// entries are never removed.
    /// </summary>
    private static Dictionary<String, AndroidJavaObject> _objectCache = new Dictionary<string, AndroidJavaObject>();

    public static PlatFormType platFormType;
    /// <summary>
    /// initEnv has to run first because the void callJava does not look up the activity itself; on
    /// Android, void calls made before initSDK are skipped.
    /// </summary>
    public static void initSDK() {
        initEnv();
        callJava("initSDK");        
    }

    public static void getAppInfo(Action<SDKAppInfo> cb)
    {
        _getAppInfo = cb;
        callJava("getAppInfo");
    }

    public static string getOaid()
    {
        // The first call only asks Java for the value and returns empty. The answer arrives
        // through SDKInterface.ongetOaid, which fills _oaid, so a later call returns it.
        if(string.IsNullOrEmpty(EvvorioSDKConfig._oaid))
        {
            callJava("getOaid");
            return string.Empty;
        }
        return EvvorioSDKConfig._oaid;
    }

    public static void login() {
        callJava("login");
    }

    // Sdk logEvent
    public static void logEvent(string strAction, string strEvent = "")
    {
        // Both strings go as Java arguments; an empty event string is still passed.
        callJava("logEvent", new[]{ strAction, strEvent });
    }

    // Sdk logError
    public static void logErrorEvent(string format, params object[] args)
    {
        // Goes straight to PrintLog at LogError severity with the format and args, not through
        // callJava.
        BuglyAgent.PrintLog(LogSeverity.LogError, format, args);
    }

    public static void requestHttp(string url, string tag){
        callJava("requestHttp", new string[] {url, tag});
    }

    /// <summary>
    /// callJava&lt;T&gt; catches its own exceptions and gives null for string, so a failed or
    /// skipped call returns null rather than the empty string below.
    /// </summary>
    public static string getVar(string key)
    {
        try
        {
            return callJava<string>("getVar", new string[] { key });
        }
        catch (Exception e)
        {

        }
        return string.Empty;
    }


    private static void initEnv()
    {
        // The activity is fetched only once, only on Android and only with SDK use enabled.
        if (m_UseSDKLogin && Application.platform == RuntimePlatform.Android && _mActivity == null)
        {
                    AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    _mActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        }
        
        Log.Info("use sdk:" + m_UseSDKLogin + "activity:" + (null != _mActivity));
    }

    public static void callJava(string strFuncName, object[] args = null) {
        Log.Info("callSDK func:" + strFuncName);
        if (m_UseSDKLogin)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // With no activity the call is dropped; the only trace is the function name logged
                // above.
                if(_mActivity != null)
                {
                    try
                    {
                        if (args != null)
                        {
                            _mActivity.Call(strFuncName, args);
                        }
                        else
                        {
                            _mActivity.Call(strFuncName);
                        }
                    }
                    catch(Exception e)
                    {
                        // Java exceptions are logged and swallowed, so callers get no failure
                        // signal.
                        Debug.LogError("callJava:" + strFuncName + " msg:" + e.Message);
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // IOS 暂时没有
        
            }
        }
        else
        {
            Debug.Log("## Ignore CallJava:" + strFuncName);
        }
    }

    // Android 调用java 带返回值
    public static int callJavaInt(string strFuncName, object[] args = null)
    {
        return callJava<int>(strFuncName, args);
    }

    // Android 调用java 带返回值
    public static bool callJavaBool(string strFuncName, object[] args = null)
    {
        return callJava<bool>(strFuncName, args);
    }

    public static string callJavaString(string strFuncName, object[] args = null)
    {
        return callJava<string>(strFuncName, args);
    }

    private static T callJava<T>(string strFuncName, object[] args = null)
    {
        if (m_UseSDKLogin)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Unlike the void callJava, this form fetches the activity itself if initEnv has
                // not yet run.
                if (_mActivity == null)
                {
                    initEnv();
                }

                if (_mActivity != null)
                {
                    try
                    {
                        if (args != null)
                        {
                            return _mActivity.Call<T>(strFuncName, args);
                        }
                        else
                        {
                            return _mActivity.Call<T>(strFuncName);
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("callJava:" + strFuncName + " msg:" + e.Message);
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
        }
        else
        {
            Debug.Log("## Ignore CallJava:" + strFuncName);
        }

        // Reached on non-Android platforms, with the SDK disabled, with no activity, or after a
        // failed call. It gives 0 for int, false for bool and null for string.
        return default(T);
    }

    // 调用整合到静态类的方法
    public static void callNative(string classFullPath, string instanceName, string funcName, string json){
        // Both the Unity activity and the target are resolved through the cache. funcName is then
        // called on the target with the activity and the JSON string as its two arguments; if
        // either lookup fails, nothing is called.
        AndroidJavaObject activity = getActivityJavaObject(_unityClassFullPath, _unityInstanceName);
        AndroidJavaObject target = getActivityJavaObject(classFullPath, instanceName);

        if ( target != null && activity != null)
        {
            target.Call(funcName, new object[] {activity, json});
        }
    }
    
    private static AndroidJavaObject getActivityJavaObject(string classFullPath, string instanceName){
        string key = classFullPath + instanceName;
        if(_objectCache.ContainsKey(key)){
            return _objectCache[key];
        }

        var cls = new AndroidJavaClass(classFullPath);
        if(cls != null){
            var unityActivity = cls.GetStatic<AndroidJavaObject>(instanceName);
            if(unityActivity != null){
                _objectCache[key] = unityActivity;
                return unityActivity;
            }
        }
        Debug.LogErrorFormat("JavaObject is Null : {0} {1}", classFullPath, instanceName);
        // A failed lookup is logged and not cached, so the next call tries again.
        return null;
    }

    // Unity 的Activity的路径与实例名
    private const string _unityClassFullPath = "com.unity3d.player.UnityPlayer";
    private const string _unityInstanceName = "currentActivity";

    private static AndroidJavaObject _unityActivity;
}




/// <summary>
/// SDK初始化数据结构
/// </summary>
public class SDKAppInfo
{
    // SDK初始化参数
    public string appId = "YOUR_APP_ID";       // [M]SDK的AppID
    public string platform = "1";       // [M]使用Sdk所属平台的赋值码
    public string channel = "999";       // [M]自有渠道平台值。

    public string appKey;       // [0]SDK的AppKey
    public string versionName;  // [0]版本名称
    public string versionCode;  // [0]版本号
    public string lang;         // [0]系统语言包代码
    public string network_operatorname; // [0]运营商
    public int network_type;           // [0]网络类型
    public string uuid;         // [0]设备唯一标识
    public string idfv;         // [0]针对IOS的设备唯一标示
    public string deployid;     // [0]打包机器的设备ID
    public string packageid;    // [0]包名
    public string branch;
}

public class OaidInfo
{
    public string oaid = string.Empty;
}

public class NetInfo
{
    public int network_type;
}

/// <summary>
/// Holds process-wide SDK state. appInfo is replaced by SDKInterface.onGetAppinfo, and _oaid and
/// lang are filled from SDK replies. It also holds the server base urls chosen by branch.
/// </summary>
public class EvvorioSDKConfig
{
    private static string QA_BASE_URL = "https://qa.api.example/V1/";       // QA 服务器基础URL
    private static string QA_BACK_URL = "http://203.0.113.10/V1/";           //QA 切换的备用域名
    private static string CN_BASE_URL = "https://cn.api.example/V1/";       // 国内 服务器基础URL
    private static string CN_BACK_URL = "http://203.0.113.11/V1/";          //国内切换的备用域名
    private static string EN_BASE_URL = "https://en.api.example/V1/";       // 海外 服务器基础URL

    public static SDKAppInfo appInfo = new SDKAppInfo();
    public static string account = string.Empty;
    public static string _oaid = string.Empty;
    public static string lang = "zh";
    public static string resVersion = "1.0.0";
    public static string baseUrl = string.Empty;

    // 获取当前BaseUrl
    // useBackUrl: 同一个环境内的url路径与备用域名url路径为相同路径，只需要替换域名即可
    public static string getBaseUrl(bool useBackUrl = false)
    {
        // Branch "1" is QA, "2" domestic and "3" overseas. The overseas branch ignores useBackUrl,
        // so branch "3" with useBackUrl true still gives EN_BASE_URL.
        if (appInfo.branch == "1")       // QA 服务器
        {
            if (useBackUrl)              //QA 切换的备用域名
            {
                return QA_BACK_URL;
            }

            return QA_BASE_URL;
        }
        else if (appInfo.branch == "2")  // 国内服务器
        {
            if (useBackUrl)              //国内切换的备用域名
            {
                return CN_BACK_URL;
            }

            return CN_BASE_URL;
        }
        else if (appInfo.branch == "3")       // 海外服务器
        {
            return EN_BASE_URL;
        }
      
        // Any other branch value, including a null branch before the SDK reply arrives, falls back
        // to the QA base url.
        return QA_BASE_URL;

    }
}
