/*
 * Loads the hotfix assembly from raw bytes and gives it to both ILScriptSystem and ObjectEvents,
 * then runs the caller's callback. If ILScriptSystem already holds an assembly, the callback runs
 * at once and nothing loads. Outside the editor with useDebugDll set, the bytes come from an HTTP
 * download of loadDebugDll. Otherwise they come from the Hotfix.dll.bytes asset through
 * ResourceManager. Both paths end in loadDllData. unloadDll clears only ILScriptSystem's
 * reference, so the next LoadHotfixAssembly loads again, while GetHotfixTypes keeps reading
 * ObjectEvents' copy.
 */
using BestHTTP;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityFS;

namespace Model
{
    public static class DllHelper
    {
        static MemoryStream main;
        static MemoryStream mdb;

        public static void LoadHotfixAssembly(Action cb)
        {
            // A repeat call after a successful load reuses the assembly and calls cb
            // synchronously, before this method returns.
            if (null != ILScriptSystem.Instance().HotfixAssembly)
            {
                cb();
                return ;
            }

            byte[] assBytes = null;
            byte[] mdbBytes = null;
            bool bLoadAss = false;
            // bLoadMdb starts true and mdbBytes is never filled, so the completion check below
            // only waits for the assembly bytes, and the assembly is loaded without symbols.
            bool bLoadMdb = true;

            // The download is only used in a player build; in the editor the asset path is taken
            // even when useDebugDll is set.
            if (Init.Instance.useDebugDll && !Application.isEditor)      //使用调试模式则直接加载
            {
                directDownloadDll(Init.Instance.loadDebugDll, (byte[] data)=>
                {
                    loadDllData(data, mdbBytes, cb);
                });
                return;
            }
            else
            {
                var asset = ResourceManager.LoadAsset("Assets/data/code/Hotfix.dll.bytes");
                // cb runs from this completion handler, so for the asset path it is called after
                // LoadHotfixAssembly has returned.
                asset.completed += (self) => 
                {
                    bLoadAss = true;
                    assBytes = asset.ReadAllBytes();

                    if (bLoadAss&&bLoadMdb)
                    {
                        loadDllData(assBytes, mdbBytes, cb);
                    }
                };
            }
            
        }

        private static void loadDllData(byte[] assBytes, byte[] mdbBytes, Action cb)
        {
            Log.Debug("run in mono mode");
            Assembly hotfixAssembly = Assembly.Load(assBytes, mdbBytes);
            // Both holders get the same assembly. ILScriptSystem's copy is the one
            // LoadHotfixAssembly checks to skip a reload, and ObjectEvents' copy is the one
            // GetHotfixTypes reads.
            ILScriptSystem.Instance().HotfixAssembly = ObjectEvents.Instance.HotfixAssembly = hotfixAssembly;
            if (cb == null)
                return;
            cb();
        }

        public static void destroy()
        {
          
            if (mdb != null)
            {
                mdb.Close();
                mdb = null;
            }

            if (main != null)
            {
                main.Close();
                main = null;
            }
            
            // The streams are closed before the assembly reference is dropped.
            unloadDll();
        }
        
        //热更中卸载全部DLL
        public static void unloadDll()
        {
            // ObjectEvents.Instance.HotfixAssembly is not touched here.
            ILScriptSystem.Instance().HotfixAssembly = null;
        }

        public static System.Type[] GetHotfixTypes()
        {
            // Needs an assembly to have been loaded into ObjectEvents first; otherwise this
            // dereferences null.
            return ObjectEvents.Instance.HotfixAssembly.GetTypes();
        }

        public static System.Type[] GetMonoTypes()
        {
            System.Collections.Generic.List<System.Type> list = new System.Collections.Generic.List<System.Type>();
            // Types are gathered assembly by assembly, in the order GetAll yields them. A type
            // load error in any one assembly throws out of GetTypes and ends the whole call.
            foreach (Assembly assembly in ObjectEvents.Instance.GetAll())
            {
                list.AddRange(assembly.GetTypes());
            }

            return list.ToArray();
        }

        //直接下载dll文件为字节数组 异步
        public static void directDownloadDll(string url, Action<byte[]> cb)
        {
            // The tick count makes every URL different, so no cache along the way can return an
            // older dll. The url must not already hold a query, or a second '?' is appended.
            url = url + "?version=" + System.DateTime.Now.Ticks;
            Stopwatch timeElapsed = new Stopwatch();
            timeElapsed.Start();            //开始监视代码运行时间
            Log.Warning("直接加载dll:" + url);
            // cb gets only the data. The status code is dropped, and on a failed request the data
            // is null.
            CoroutineExecutor.DoStartCoroutine(downloadDllData(url,  (int ret, byte[] data) => { 
                timeElapsed.Stop();             //停止监视
                // ElapsedMilliseconds / 1000L is integer division, so 2999 ms is logged as 2
                // seconds.
                Log.Info("直接加载dll用时:" + timeElapsed.ElapsedMilliseconds / 1000L + "秒");
                cb?.Invoke(data);
            } ));
        }

        private static IEnumerator downloadDllData(string url, Action<int, byte[]> cb)
        {
            HTTPRequest request = new HTTPRequest(new System.Uri(url));
            // Yielding the sent request suspends the coroutine until the request has finished.
            yield return request.Send();
            // On an exception the callback gets (-1, null). If there is no exception but Response
            // or Data is null, no callback is made, so directDownloadDll's cb, and with it
            // LoadHotfixAssembly's cb, never runs.
            if (request.Exception != null)
            {
                if (cb != null)
                    cb(-1, null);
            }
            else if (cb != null && request.Response != null && request.Response.Data != null)
            {
                cb(1, request.Response.Data);
            }
        }
    }
}
