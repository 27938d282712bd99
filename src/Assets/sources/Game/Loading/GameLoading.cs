/*
 * Drives the startup patch download and its loading screen. GameLoading is a static front end: it
 * caches the LoadingDialog found on the "loadingdialogUI" object, creates a PackageDownloader in
 * startLoading, and forwards per-frame update and external progress to it until finishedLoading
 * drops both. PackageDownloader collects invalidated startup bundles and merges in bundles
 * reported by UI package analysis. It asks for confirmation before large downloads on mobile data
 * and hands the list to ResourceManager. Each frame it turns task progress into download speed
 * text and a progress bar value.
 */
using MonoScript.Dialogs;
using System;
using System.Linq;
using Assets.sources.Game.Dialogs;
using FairyGUI;
using Model;
using MonoScript.Env;
using UnityEngine;
using UnityFS;
using UnityFS.Manifest;
using System.Collections.Generic;
using MonoScript.Game.Dialogs;

namespace Assets.sources.Game.Loading
{
    public class GameLoading {

		/// <summary>
		/// Read when startLoading runs, so it must be assigned before that call; it is passed to
		/// the downloader, which invokes it when all bundles finish.
		/// </summary>
		public static Action _patchDlFinishedCb = null;
		private static LoadingDialog _loadDialog;
		private static PackageDownloader _packDownloader = null;
        /// <summary>
        /// Cached mode for isSimpleLoad: 0 not yet computed, 1 simple load, 2 full load.
        /// </summary>
        private static int _simpleLoad = 0;

        public static void initLoading()//提前调用，LoadingDialog初始化可能耗时较长
        {
            var dlgPanel = GameObject.Find("loadingdialogUI");
            if (null != dlgPanel )
            {
                _loadDialog = dlgPanel.GetComponent<LoadingDialog>();
            }
            if (_loadDialog == null)
                return;

            _loadDialog.initLanguage();
        }

        /// <summary>
        /// Looks the dialog up again rather than relying on initLoading, then replaces any previous
        /// downloader with a new one.
        /// </summary>
        public static void startLoading()
		{
			var dlgPanel = GameObject.Find("loadingdialogUI");
			if (null != dlgPanel)
			{
				_loadDialog = dlgPanel.GetComponent<LoadingDialog>();
			}

			if (_loadDialog != null)
				_loadDialog.show();

			Debug.Log("GameLoading.start loading" + isSimpleLoad());

			_packDownloader = new PackageDownloader();
			_packDownloader.start(_patchDlFinishedCb);

		}

		public static void finishedLoading()
		{
			Debug.Log("GameLoading.finishedLoading");

			if (_loadDialog != null)
				_loadDialog.hide(true);
            // Clearing both fields makes update a no-op afterwards and lets getLoadDialog search
            // the scene again.
            _loadDialog = null;

            _packDownloader = null;
        }

        /// <summary>
        /// Only in simple load does init completion close the loading screen; in full load this
        /// call does nothing.
        /// </summary>
        public static void notifyInitFinsihed()
        {
            if (isSimpleLoad())
            {
                finishedLoading();
            }
        }

        /// <summary>
        /// Dereferences the downloader without a check, so it may only be called between
        /// startLoading and finishedLoading.
        /// </summary>
        public static void setProgress(float fProg)
		{
			_packDownloader.setOtherProgress(fProg);
		}

		public static void update()
		{
			if (_packDownloader == null)
				return;
			_packDownloader.update();
		}

        public static LoadingDialog getLoadDialog()
        {
            if(null == _loadDialog)
            {
                var dlgPanel = GameObject.Find("loadingdialogUI");
                if (null != dlgPanel)
                {
                    _loadDialog = dlgPanel.GetComponent<LoadingDialog>();
                }
            }
            return _loadDialog;
        }

        //简化版加载 不预下载
        public static bool isSimpleLoad()
        {
            // Evaluated once; later calls reuse the cached result even if the sdk variable
            // changes. An "sdk" value of "3k" selects simple load.
            if (_simpleLoad == 0)
            {
                var isQUASALIA = RensaVoSDK.getVar("sdk") == "3k";
                _simpleLoad = isQUASALIA ? 1 : 2;
            }
            return _simpleLoad == 1;
        }
    }

    public class PackageDownloader
    {
        private BundlePatchInfo _bundlePatchInfo;
        Action _finishedCb;
        LoadingDialog _loadDialog;
        private enum ELoadState
        {
            ELS_None,
            ELS_Downloading,
            ELS_Loading
        }

        private float _timeRecord;
        private long _downloadSize;
        private LoadingAffirmDlg _affirmDlg;
        private float _otherProgress = 0;
        /// <summary>
        /// Becomes ELS_Loading the first time setOtherProgress receives a positive value, and never
        /// returns to ELS_Downloading.
        /// </summary>
        ELoadState _downloadingState = ELoadState.ELS_None;

        private UIPackageAnalyse _pkgAnalyse = new UIPackageAnalyse();

        public PackageDownloader()
        {
        }

        public void start(Action finishedCb)
        {
            _finishedCb = finishedCb;

            _downloadingState = ELoadState.ELS_Downloading;

            // When the config forces a package update, a force-update dialog is shown and no patch
            // info is created; update returns early under the same check, so nothing further
            // happens.
            if (!checkCanUpdate())
            {
                var url = GameConfig.s_globalCfg.strParams.getParam("force_update_url");
                LoadingDialog loadDlg = GameLoading.getLoadDialog();
                if (null != loadDlg)
                {
                    ForceUpdateDlg.showForceDlgEx(url, loadDlg.getUIRoot());
                }
                return;
            }

            _loadDialog = GameLoading.getLoadDialog();
            if (_loadDialog != null)
                _loadDialog.setDownloadInfoVisible(true);

			_bundlePatchInfo = new BundlePatchInfo();

			RensaVoSDK.logEvent("start_update", string.Empty);

            // In audit mode the invalidated bundle list is replaced by an empty one, so nothing is
            // downloaded.
            IList<BundleInfo> bundles = Init.Instance.audit ?
                new List<BundleInfo>() :
                ResourceManager.GetInvalidatedBundles(BundleLoad.Startup | BundleLoad.Important);
            startAnalyUIPack(bundles);
        }

        private void startAnalyUIPack(IList<BundleInfo> bundles)
        {
            if (Init.Instance.audit)
            {
                startDownload(bundles);
                return;
            }
            // Every streaming file name is queued for analysis; its callback may add UI bundles to
            // the list before the download starts.
            _pkgAnalyse.init();
            List<string> pkgs = ResourceManager.getStreamingFileList();
            foreach (string pkgName in pkgs)
            {
                _pkgAnalyse.addLoadUrl(pkgName);
            }
            _pkgAnalyse.startAnalyse((IList<BundleInfo> uiBundles) =>
            {
                // Only bundles whose name is not already listed are appended, so duplicates are
                // dropped and the first entry for a name wins.
                if (uiBundles != null && uiBundles.Count > 0)
                {
                    mergeBundle(ref bundles, uiBundles);
                }
                this.startDownload(bundles);
            });
        }

        private void startDownload(IList<BundleInfo> bundles)
        {
            long needDownSize = 0;
            // Only bundles not already available locally count toward the size shown to the
            // player.
            foreach (BundleInfo bundle in bundles)
            {
                if (!ResourceManager.IsBundleAvailable(bundle.name))
                {
                    needDownSize += bundle.size;
                }
            }
            // 10485760 bytes is 10 MiB (10 × 1024 × 1024). Above that, on a carrier data
            // connection, the download waits for the player to confirm. The dialog shows whole
            // megabytes, so 15728640 bytes appears as 15.
            if (needDownSize > 10485760 && isMobileNetwork())
            {
                Action act = () =>
                {
                    startDownloadImpl(bundles);
                };
                var strInfo = string.Format(Language.getText(2), needDownSize / 1024 / 1024);

                var _params = new System.Collections.Generic.Dictionary<string, object>();
                _params.Add("info", strInfo);
                _params.Add("affirmCallback", act);
                // The confirmation dialog is created once and reused if startDownload runs again.
                if (_affirmDlg == null)
                {
                    _affirmDlg = new LoadingAffirmDlg();
                    _affirmDlg.init();
                }

                LoadingDialog loadDlg = GameLoading.getLoadDialog();
                // If no loading dialog is found, the confirmation is not shown and
                // startDownloadImpl is not reached on this path.
                if (null != loadDlg)
                {
                    _affirmDlg?.show(_params, loadDlg.getUIRoot());
                }
            }
            else
            {
                startDownloadImpl(bundles);
            }
        }

        private void mergeBundle(ref IList<BundleInfo> bundles, IList<BundleInfo> bundles2)
        {
            foreach (BundleInfo bundInfo in bundles2)
            {
                addBundle(ref bundles, bundInfo);
            }
        }

        private void addBundle(ref IList<BundleInfo> bundles, BundleInfo bundInfo)
        {
            foreach(BundleInfo existing in bundles)
            {
                if(existing.name == bundInfo.name)
                {
                    return;
                }
            }
            bundles.Add(bundInfo);
        }

        private void startDownloadImpl(IList<BundleInfo> bundles)
        {
            // onFinished is handed to ResourceManager as the completion callback; the returned
            // jobs become the tasks whose progress and sizes drive update.
            IList<DownloadWorker.JobInfo> jobs = ResourceManager.EnsureBundles(bundles, onFinished);
            List<ITask> tasks = new List<ITask>();
            tasks.AddRange(jobs);
            foreach (ITask task in tasks)
            {
                Log.Info("download task:" + task.name);
            }

            // Reset so the first speed line appears one second after the download begins.
            _timeRecord = 0.0f;
            _bundlePatchInfo.initPersent(tasks.Count);
            _bundlePatchInfo.setTasks(tasks);
        }

        private void onFinished()
        {
			RensaVoSDK.logEvent("finish_update", string.Empty);

			// The finish callback runs before the download info line is hidden, and it runs even
			// when no dialog exists.
			if (_finishedCb != null)
				_finishedCb();
            if (_loadDialog == null)
                return;
            _loadDialog.setDownloadInfoVisible(false);
        }

        public float getTotalPercent()
        {
            return _bundlePatchInfo.getTotalPercent();
        }

        public float getProgress()
        {
            return _bundlePatchInfo.getProgress();
        }

        public void setOtherProgress(float fProg)
        {
            _otherProgress = fProg;
            if (_otherProgress > 0)
            {
                _downloadingState = ELoadState.ELS_Loading;
            }
        }

        public void update()
        {
            if (!checkCanUpdate())
            {
                return;
            }

            // A once-per-second tick; subtracting 1 instead of zeroing keeps the leftover time, so
            // ticks don't drift.
            _timeRecord += Time.deltaTime;

            if (_timeRecord > 1)
            {
                _timeRecord -= 1.0f;

                if (_bundlePatchInfo != null)
                {
                    long nDownloadSize = _bundlePatchInfo.calcDownloadSize();
                    long downSize = _bundlePatchInfo.calcTotalDownSize();

                    // Bytes gained since the last tick serve as a per-second speed: going from
                    // 1048576 to 1572864 bytes shows 512 KB. nCurrentKb is a whole number, so "F1"
                    // prints it as "512.0".
                    long currentDownSize = nDownloadSize - _downloadSize;

                    _downloadSize = nDownloadSize;
                    long nCurrentKb = (long)(currentDownSize / 1024.0f);

                    string strFile = string.Format(Language.getText(3), nCurrentKb.ToString("F1"), ((float)downSize / 1024.0f / 1024.0f).ToString("F2"));
                    if (_loadDialog != null)
                        _loadDialog.setDownloadInfo(strFile);
                }
            }
            float logoProg = 1.0f;
            float otherProg = 1.0f;
            float downProg = 0.0f;
            // Before startDownloadImpl the overall percent is 0.9, so logoProg is 0.1; afterwards
            // it is 1 and logoProg is 0.
            otherProg = this.getTotalPercent();
            logoProg = 1 - otherProg;
            downProg = getProgress();

            // Simple load shows download progress only. Full load shows download progress and
            // then, once loading starts, _otherProgress.
            if (GameLoading.isSimpleLoad())
            {
                // Zeroing _otherProgress removes the logo term from the final sum.
                _otherProgress = 0;
                otherProg = 1.0f;
            }
            else
            {
                if (_downloadingState == ELoadState.ELS_Loading)
                {
                    otherProg = 1.0f;
                    downProg = _otherProgress;
                }
                logoProg = 0;
            }

            if (_loadDialog == null)
                return;
            // In full load, logoProg is zeroed, so the Loading state with _otherProgress 0.4 gives
            // 0 × 0.4 + 0.4 × 1 = 0.4. In simple load the bar equals the averaged download
            // progress.
            _loadDialog.setProgress(logoProg * _otherProgress + (downProg * otherProg));
        }

        private bool checkCanUpdate()
        {
            // Any positive "force_update_pkg" blocks both starting the download and the per-frame
            // updates.
            int nCanUpdate = GameConfig.s_globalCfg.intParams.getParam("force_update_pkg");
            if (nCanUpdate > 0)
            {
                return false;
            }

            return true;
        }

        protected bool isMobileNetwork()
        {
            // Only a carrier data connection counts as mobile; Wi-Fi, cable and no connection all
            // return false.
            NetworkReachability reach = Application.internetReachability;
            return reach == NetworkReachability.ReachableViaCarrierDataNetwork;
        }

    }
}
