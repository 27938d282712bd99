/*
 * Receives messages from the Android side on a Unity MonoBehaviour, each handler taking one JSON
 * string. Handlers store SDK replies in EvvorioSDKConfig and wake the callback saved by
 * RensaVoSDK.getAppInfo. They also forward HTTP replies to JavaHttpRequest and resume Model.Init
 * after privacy consent. General messages and app info go to a script-side SDKBridge.receivedMsg
 * method that is looked up lazily. Ad results go out through the static callback event as
 * (int)EMsgType plus the JSON.
 */
using MonoScript.Framework.Preload;
using MonoScript.sources.Framework.Helper;
using UnityEngine;
using IFix;
using FairyGUI;
using System;


// SDK回调类
public class SDKInterface : MonoBehaviour {

    #region 对JavaBridge的进行脚本化开发提供的接口
    private Model.IStaticMethod recvJavaMsg;
    #endregion

    public enum EMsgType
    {
        MT_showAdCallback,
    }
    public static event Action<int, string> callback;


    // Use this for initialization
    void Start() {
    }

    void initMethods()
    {
        // Looked up once and then reused; if the lookup gives null, it is retried on the next
        // message.
        if (recvJavaMsg == null)
            recvJavaMsg = ILScriptSystem.Instance().getStaticMethod("Hotfix.selneRo.System.SDK.SDKBridge", "receivedMsg", 1);
    }

    protected void onReceivedJavaMsg(string json)
    {
        initMethods();

        if (recvJavaMsg != null)
        {
            recvJavaMsg.Run(json);
        }
    }

    protected void onReceivedHttpResponse(string json)
    {        
        JavaHttpRequest.responseHttp(json);
    }

    protected void onGetAppinfo(string json)
    {
        if (RensaVoSDK._getAppInfo != null)
        {
            SDKAppInfo res = JsonUtility.FromJson<SDKAppInfo>(json);
            // Replaces the whole appInfo, so a network_type set earlier by ongetNetState is
            // overwritten by the reply's value.
            EvvorioSDKConfig.appInfo = res;
            if(!string.IsNullOrEmpty(res.lang))
            {
                EvvorioSDKConfig.lang = res.lang;
            }
            Assets.sources.Game.Loading.Language.setLanguage(EvvorioSDKConfig.lang);

            RensaVoSDK._getAppInfo(res);            
        }

        // recvJavaMsg is not looked up here, so app info reaches the script side only after
        // onReceivedJavaMsg has run at least once.
        if (recvJavaMsg != null)
        {
            recvJavaMsg.Run(json);
        }
    }
    
    protected void onConformPrivacy(string json)
    {
        Model.Init instance = Sylania.App.GetInstance() as Model.Init;
        if (instance == null)
            return;

        instance.continueInit();
    }

    protected void ongetOaid(string json)
    {
        Model.Log.Info("oaid:" + json);
        if (!string.IsNullOrEmpty(json))
        {
            OaidInfo oaid = JsonUtility.FromJson<OaidInfo>(json);
            if (oaid != null)
            {
                EvvorioSDKConfig._oaid = oaid.oaid;
            }
        }
    }

    protected void ongetNetState(string json)
    {
        if (!string.IsNullOrEmpty(json))
        {
            NetInfo net = JsonUtility.FromJson<NetInfo>(json);
            if (net != null && EvvorioSDKConfig.appInfo != null)
            {
                EvvorioSDKConfig.appInfo.network_type = net.network_type;
            }
        }
    }

    protected void receiveFromAd(string json)
    {
        notify(EMsgType.MT_showAdCallback, json);
    }

    protected static void notify(EMsgType type, string param)
    {
        if (callback == null)
            return;

        callback((int)type, param);
    }


}
