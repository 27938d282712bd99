/*
 * Queues formatted Unity log entries from any thread and writes them to a text file in the
 * persistent data directory on one low-priority background thread. init starts that worker and
 * recreates the file. log adds an entry under a lock and signals the shared AutoResetEvent, and
 * the worker loop takes one entry per pass and writes it. sumbLogFile sets a flag and signals, so
 * the worker closes the writer, reads the whole file, starts an asynchronous upload and reopens
 * the file for appending. destroy stops the loop and closes the writer.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using System.Security.Cryptography;

namespace Assets.sources.Framework.Helper.FileLog
{
    class ThreadLog
    {
        /// <summary>
        /// Pending entries, oldest first, guarded by locking the list itself because log runs on
        /// caller threads while getLogContent runs on the worker.
        /// </summary>
        private LinkedList<string> _lstLogs = new LinkedList<string>();
        private Thread _thread;
        private string _filepath;
        /// <summary>
        /// Wakes the worker for new entries, upload requests and shutdown; being auto-reset, each
        /// Set releases at most one wait.
        /// </summary>
        private AutoResetEvent _event = new AutoResetEvent(false);
        private bool _destroy;
        private static StreamWriter m_writer;
        private bool _sumbLogFile;
        private FileInfo _file;
        public const string S_ReportUploadUrlBase = "https://api.logupload.example/V1/API/Upload/battle?appid=YOUR_APP_ID&platform=3&channel=1&custom=testlog";
        /// <summary>
        /// Where sumbLogFile uploads to; S_ReportUploadUrlBase unless a setting points it elsewhere.
        /// </summary>
        public static string s_reportUploadUrl = S_ReportUploadUrlBase;
        public void init()
        {
            _destroy = false;
            if (_thread == null)
            {
                // IsBackground lets the process exit without waiting on this loop, and the lowest
                // priority keeps it behind other threads.
                _thread = new Thread(_Run) { Name = "FileLogWorker", Priority = System.Threading.ThreadPriority.Lowest, IsBackground = true };
                _thread.Start();
            }
            initFile();
        }
        private void initFile()
        {
            string strDir = Application.persistentDataPath;

            if (!Directory.Exists(strDir))
            {
                Directory.CreateDirectory(strDir);
            }
            strDir += "/log.txt";
            // Any log from an earlier run is deleted, so the file holds only entries written since
            // the latest init.
            if (File.Exists(strDir))
            {
                File.Delete(strDir);
            }
            _filepath = strDir;
            _file = new FileInfo(strDir);
            m_writer = _file.CreateText();
        }
        public void destroy()
        {
            _destroy = true;
            _event.Set();
            try
            {
                if (_thread != null)
                {
                    // Waits at most one second for the worker to leave its loop before the writer
                    // is closed below.
                    _thread.Join(1000);
                }
                _thread = null;
            }
            catch (Exception e)
            {
            }

            if (m_writer != null)
            {
                m_writer.Close();
                m_writer = null;
            }

        }
        public void log(string condition, string stackTrace, LogType type)
        {
            string strLog = String.Empty;
            // Each entry is a timestamp and type header, then the condition and stack trace on
            // their own lines, then a dashed separator, all with CRLF endings.
            strLog += DateTime.Now + ":" + type.ToString() + ": \r\n" + "condition: " + condition + "\r\n" + "stackTrace: " + stackTrace + "\r\n" + "--------------------------------------" + "\r\n";
            lock (_lstLogs)
            {
                _lstLogs.AddLast(strLog);
            }
            _event.Set();

        }
        private void logImpl(string strLog)
        {
            if (m_writer != null)
            {
                m_writer.Write(strLog);
            }

        }
        private string getLogContent()
        {
            if (_lstLogs.Count == 0)
            {
                // Blocks until log, sumbLogFile or destroy signals. The count is checked again
                // under the lock because a signal can arrive with no entry queued, such as an
                // upload request, and then null is returned.
                _event.WaitOne();

            }
            lock (_lstLogs)
            {
                if (_lstLogs.Count == 0)
                {
                    return null;
                }
                String strLog = _lstLogs.First.Value;
                _lstLogs.RemoveFirst();
                return strLog;
            }
        }
        private void _Run()
        {
            while (!_destroy)
            {
                try
                {
                    // Handles at most one entry per pass, so a backlog of five entries takes five
                    // passes, each followed by the 10 ms sleep.
                    string strLog = getLogContent();
                    if (!String.IsNullOrEmpty(strLog))
                    {
                        logImpl(strLog);
                    }
                    // The upload runs after this pass's entry is written, so that entry is in the
                    // file before it is read.
                    if (_sumbLogFile)
                    {
                        try
                        {
                            sumbLogFileImpl();
                        }
                        catch (Exception)
                        {
                        }
                        // Cleared even when the upload throws, so nothing is retried until
                        // sumbLogFile is called again.
                        _sumbLogFile = false;
                    }
                    Thread.Sleep(10);
                }
                catch (ThreadAbortException e)
                {
                }
                catch (Exception ex)
                {
                }
            }

        }
        static Action<string> hcg;
        public void sumbLogFile()
        {
            _sumbLogFile = true;
            _event.Set();
        }
        private void sumbLogFileImpl()
        {
            if (m_writer != null)
            {
                // Flushing then closing puts all buffered text in the file and releases it for
                // reading.
                m_writer.Flush();
                m_writer.Close();
            }
            if (_file != null)
            {
                try
                {
                    byte[] fileBytes;

                    using (var memoryStream = new MemoryStream())
                    {
                        using (FileStream fileStream = _file.OpenRead())
                        {
                            // Copies in 128 KB chunks until Read returns 0, then moves the
                            // collected bytes into one array sized to the stream length.
                            byte[] buffer = new byte[128 * 1024];
                            while (true)
                            {
                                int read = fileStream.Read(buffer, 0, buffer.Length);
                                if (read <= 0)
                                {
                                    break;
                                }
                                memoryStream.Write(buffer, 0, read);
                            }
                        }
                        fileBytes = new byte[memoryStream.Length];

                        memoryStream.Seek(0, SeekOrigin.Begin);
                        memoryStream.Read(fileBytes, 0, fileBytes.Length);
                    }

                    string fileName = DateTime.UtcNow.ToLongTimeString();
                    // Appends a random number from 100000 to 999999, always six digits, so a name
                    // looks like the time string followed by _482913.log.
                    fileName = fileName + "_" + new System.Random().Next(100000, 1000000);
                    fileName += ".log";
                    UploadFileHelper.UploadDataAsync(s_reportUploadUrl, fileName, fileBytes, (string ret) =>
                    {
                    });
                }
                catch (Exception ex)
                {
                    Debug.LogError("excetption:" + ex);
                }
                finally
                {
                    // Runs whether or not reading or starting the upload succeeded, so later
                    // entries keep going to the same file after the uploaded content.
                    m_writer = _file.AppendText();
                }
            }
        }
    }
}
