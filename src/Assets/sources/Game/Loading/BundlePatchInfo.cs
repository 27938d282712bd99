/*
 * Tracks a list of download tasks and reduces it to numbers for a progress display: an average
 * progress fraction, bytes received so far, and total bytes. A separate overall-percent value
 * starts at 0.9 in the constructor and becomes 1 once initPersent runs.
 */
using System;
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityFS;

namespace Assets.sources.Game.Loading
{
    class BundlePatchInfo
    {
        private List<ITask> _tasks;

        protected int _nTotalCount;
        protected int _nCurrentCount;
        protected float _totalPercent = 1.0f;

        protected string _name = string.Empty;

        public BundlePatchInfo()
        {
            _totalPercent = 0.9f;
        }

        /// <summary>
        /// Ignores nTaskCount; it only sets the overall percent to 1.
        /// </summary>
        public void initPersent(int nTaskCount)
        {
            _totalPercent = 1;
        }

        public void setTasks(List<ITask> tasks)
        {
            _tasks = tasks;
        }

        public float getTotalPercent()
        {
            return _totalPercent;
        }

        public float getProgress()
        {
            // Null means no tasks have been assigned yet, so progress reports 0, while an assigned
            // but empty list counts as complete.
            if (_tasks == null)
            {
                return 0;
            }

            if(_tasks.Count <= 0)
            {
                return 1.0f;
            }

            // Plain mean of per-task progress, not weighted by size: tasks at 0.5 and 1.0 give
            // 0.75 even if one of them is far larger.
            float count = 0;
            float fProg = 0;
            for (int i = 0; i < _tasks.Count; i++)
            {
                ITask task = _tasks[i];
                fProg += task.progress;
                count++;
            }
            return fProg / count;
        }

        public long calcDownloadSize()
        {
            long downloadSize = 0;

            if (_tasks == null)
            {
                return downloadSize;
            }

            for (int i = 0; i < _tasks.Count; i++)
            {
                ITask task = _tasks[i];

                // Estimated bytes received for one task: size 2048 at progress 0.5 gives 1024,
                // truncated to a whole number per task.
                int downSize = (int)(task.size * task.progress);
                downloadSize += downSize;
            }

            return downloadSize;
        }

        public long calcTotalDownSize()
        {
            long downloadSize = 0;

            if (_tasks == null)
            {
                return downloadSize;
            }

            for (int i = 0; i < _tasks.Count; i++)
            {
                ITask task = _tasks[i];

                int downSize = (int)((float)task.size);
                downloadSize += downSize;
            }

            return downloadSize;
        }
    }
}
