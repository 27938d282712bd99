/*
 * Base loader that loads its own asset, then each queued dependency one at a time, then finishes,
 * with callbacks linking the steps. preLoadFile is the entry point: a loaded loader calls back at
 * once, a loading one stores the callback in _delaycallback, and an idle one starts loadFileImpl.
 * loadFileImpl calls itself again after preLoadSelf and after each dependency, moving dependencies
 * from _lstNeedLoad to _lstLoads until the queue is empty. finishedPreLoad then marks the loader
 * Loaded and runs the stored callbacks before the caller's own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MonoScript.Framework.UIPackage;
using UnityFS;
using MonoScript.Framework.Common;
using Model;

namespace MonoScript.Framework.Preload
{
    public class UILoader
    {
        public enum ELoadState
        {
            ELS_Init,
            ELS_Loading,
            ELS_Loaded,
        }

        protected string _pkgName;
        /// <summary>
        /// Dependencies still to start; each is moved to _lstLoads when taken.
        /// </summary>
        protected List<UILoader> _lstNeedLoad = new List<UILoader>();
        protected List<UILoader> _lstLoads = new List<UILoader>();
        protected List<UIAsset> _lstAssets = new List<UIAsset>();

        /// <summary>
        /// Ensures preLoadSelf runs only once per loader, even though loadFileImpl runs many times.
        /// </summary>
        protected bool _loadSelf = false;
        protected ELoadState _loadState = ELoadState.ELS_Init;

        bool _dispose = false;
        protected void dispose()
        {
            if (_dispose)
            {
                return;
            }

            _dispose = true;
            _lstNeedLoad.Clear();
            _lstLoads.Clear();
            _lstAssets.Clear();
        }


        /// <summary>
        /// The finalizer releases the loader from the manager and hands dispose to
        /// JobScheduler.DispatchMain instead of running it here.
        /// </summary>
        ~UILoader()
        {
            Singleton<UILoaderMgr>.Instance.releaseUILoader(this);

            JobScheduler.DispatchMain(() =>
                {
                    dispose();
                });
        }

        public bool isLoaded()
        {
            return _loadState == ELoadState.ELS_Loaded;
        }

        Action _delaycallback;

        public virtual void preLoadFile(Action callback)
        {
            if (_loadState == ELoadState.ELS_Loaded)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            else if (_loadState == ELoadState.ELS_Loading)
            {
                // Callers that arrive during loading are combined into one delegate, and all of
                // them run in finishedPreLoad.
                _delaycallback += callback;
                return;
            }

            _loadState = ELoadState.ELS_Loading;
            loadFileImpl(callback);
        }

        protected void loadFileImpl(Action callback)
        {
            // Example: loader A with B already loaded and C not loaded. A's own asset loads first,
            // then B is moved and skipped, C is moved and loaded, and when C calls back, the queue
            // is empty and A finishes.
            if (!_loadSelf)
            {
                _loadSelf = true;
                preLoadSelf(() =>
                {
                    loadFileImpl(callback);
                });
                return;
            }

            if (_lstNeedLoad.Count <= 0)
            {
                finishedPreLoad(callback);
                return;
            }

            //要把直接的依赖文件加载完成，然后再加载下级的文件加载
            if (_lstNeedLoad.Count > 0)
            {
                UILoader preLoader = null;
                // Already-loaded dependencies are moved without waiting, so only the first
                // unloaded one is started.
                while (_lstNeedLoad.Count > 0)
                {
                    UILoader loader = _lstNeedLoad[0];
                    _lstNeedLoad.RemoveAt(0);
                    _lstLoads.Add(loader);
                    if (!loader.isLoaded())
                    {
                        preLoader = loader;
                        break;
                    }
                }

                if (preLoader != null)
                {
                    preLoader.preLoadFile(() =>
                    {
                        loadFileImpl(callback);
                    });
                }
                else
                {
                    // Every remaining dependency was already loaded; calling again reaches the
                    // empty-queue branch.
                    loadFileImpl(callback);
                }
            }
        }

        protected virtual void preLoadSelf(Action callback)
        {
            // The loader stays Loading while its dependencies run; finishedPreLoad marks it
            // Loaded, so callers that arrive meanwhile wait for the whole package.
            _loadState = ELoadState.ELS_Loading;
            if (callback != null)
            {
                callback();
            }
        }

        protected void addLoader(UILoader loader)
        {
            _lstNeedLoad.Add(loader);
        }

        protected virtual void finishedPreLoad(Action callback)
        {
            _loadState = ELoadState.ELS_Loaded;
            if (_delaycallback != null)
            {
                // Waiting callers run before the callback of the call that started the load.
                _delaycallback();
            }
            _delaycallback = null;

            if (callback != null)
            {
                callback();
            }
        }

        public string pkgName
        {
            get
            {
                return _pkgName;
            }
            set
            {
                _pkgName = value;
            }
        }

        public virtual void printDebugInfo()
        {
            List<UILoader> loaders = new List<UILoader>();
            string debugInfo = string.Empty;
            // Logs only when the check reports a cycle; the base check always reports none.
            bool result = checkCircularError(loaders, ref debugInfo);

            if (result)
            {
                Log.Warning("------------------- pkg begin -----------------------");
                Log.Warning("base pkg name:" + _pkgName);
                Log.Warning(debugInfo);
                Log.Warning("------------------- pkg end -----------------------");
            }
        }

        /// <summary>
        /// 找出死循环加载
        /// </summary>
        public virtual bool checkCircularError(List<UILoader> loaders, ref string debugInfo)
        {
            return false;
        }
    }
}
