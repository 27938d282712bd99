///file PatchUpdateHelper.cs
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using MonoScript.Framework.Helper;
using Model;


/// <summary>
/// 补丁更新帮助
/// </summary>
public class PatchUpdateHelper{

    /// <summary>
    /// Returned as the update url in the editor, where no server request is made.
    /// </summary>
    public static string defUpdateUrl = string.Empty;

	/// <summary>
	/// Sets a process-wide callback on ServicePointManager, so it affects every later HTTPS
	/// connection made through it, not only the update request.
	/// </summary>
	public static void initVerCertificate()
    {
        // 指定ServicePoint处理https握手的时候调用回调方法来验证证书,也可以直接callback直接覆盖默认实现
        ServicePointManager.ServerCertificateValidationCallback = onRemoteCertificateValidationCallback; 
    }

    /// <summary>
    /// A name mismatch or a missing certificate is rejected, and no errors means accepted. For any
    /// other error, the chain is rebuilt with an online revocation check and no chain error
    /// ignored, and a failed rebuild rejects.
    /// </summary>
    static bool onRemoteCertificateValidationCallback(object sender, X509Certificate certificate,X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        bool result = true;

        // Checked first and on its own, so these two errors reject even when rebuilding the chain
        // would succeed.
        if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
            return false;

        if (sslPolicyErrors != SslPolicyErrors.None)
        {
            // The chain is rebuilt once for each status entry other than RevocationStatusUnknown.
            // If every entry has that status, or there are none, nothing is rebuilt and result
            // stays true.
            for (int i=0;i<chain.ChainStatus.Length; i++)
            {
                if (chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown) 
                    continue;  
                    
                //对链进行验证
                chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                // Each online revocation lookup may take up to one minute.
                chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                
                bool chainIsValid = chain.Build((X509Certificate2) certificate);
                if (!chainIsValid)
                {
                    result = false;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// NodeData, UpdateData, MsgData and ResPatchData mirror the JSON reply. It has status, msg and
    /// data.updateData, whose force and update nodes each carry download, audit, tover and url.
    /// </summary>
    [Serializable]
    class NodeData
    {
        public bool download;
        public bool audit;
        public string tover;
        public string url;

    }
    [Serializable]
    class UpdateData
    {
        public NodeData update;
        public NodeData force;
    }
    [Serializable]
    class MsgData
    {
        public UpdateData updateData;
    }
    [Serializable]
    class ResPatchData
    {
        public int status;
        public string msg;
        public MsgData data;

    }

    /// <summary>
    /// Calls cb with (code, url, audit). Code 1 is success with the update node's url, which may be
    /// empty. Code 99 means the force node asked for a download. Code -2 means an empty reply, and
    /// -3 means a reply that failed to parse, had a status other than 1, or had no data. Any other
    /// ret from the HTTP helper is passed through with an empty url.
    /// </summary>
    public static void getUpdateUrl(Action<int, string, bool> cb) {
        initVerCertificate();

        bool audit = false;
        // In the editor the callback runs at once, synchronously, with code 1 and defUpdateUrl. On
        // devices it runs later, after both the SDK and the HTTP reply have returned.
        if (!UnityEngine.Application.isEditor)
        {
            Log.Info("get appinfo...");
            // The request starts only after the SDK returns app info, so EvvorioSDKConfig.appInfo
            // has already been replaced by then.
            RensaVoSDK.getAppInfo((SDKAppInfo res) =>
            {
                Log.Info("checkversion...");
                HttpRequestHelper.reqHttpWithParam("API/Server/checkversion", null, (int ret, string resData) => {
                    string url = string.Empty;
                    Log.Info("checkversion result...:" + resData);
                    if (ret == 1)
                    {
                        if (!string.IsNullOrEmpty(resData))
                        {
                            ResPatchData resParseResult = null;
                            try
                            {
                                resParseResult = Sylania.JsonUtils.FromString<ResPatchData>(resData);
                            }
                            catch (Exception e)
                            {
                                // A parse exception only logs; resParseResult stays null and the
                                // reply is then treated as invalid, giving -3.
                                Log.Info("get update url exception..." + e.Message);
                            }
                            if (resParseResult != null && resParseResult.status == 1 && resParseResult.data != null)
                            {
                                // The force node takes priority: when its download flag is set,
                                // its url is used even if an update node exists.
                                if (resParseResult.data.updateData != null && resParseResult.data.updateData.force != null && resParseResult.data.updateData.force.download)
                                {
                                    url = resParseResult.data.updateData.force.url;
                                    ret = 99;
                                }
                                else if (resParseResult.data.updateData != null && resParseResult.data.updateData.update != null)
                                {
                                    url = resParseResult.data.updateData.update.url;
                                }

                                // audit is read from the update node only, even when the force url
                                // was chosen; any missing node gives false.
                                audit = resParseResult?.data?.updateData?.update?.audit ?? false;
                            }
                            else
                            {
                                MonoScript.Framework.Helper.HttpLogHelper.reqHttpLog("request", "content:" + resData, MonoScript.Framework.Helper.ELogType.ELT_ReqDataError, 200);
                                ret = -3;
                            }
                        }
                        else
                        {
                            ret = -2;
                        }
                    }
                    if (cb != null)
                    {
                        cb(ret, url, audit);
                    }
                });
            });
        }
        else
        {
            if (cb != null)
            {
               cb(1, defUpdateUrl, audit);
            }
        }

    }
}
