/*
 * Base class and helper for resource tests. ResourceTest gives each test a new temp project folder
 * as Application.projectRoot, initializes ResourceManager in devMode with list data under
 * "assets", and restores the previous root on Dispose. Its helpers write files into that folder
 * and build a minimal image header. FileServer serves a folder over HTTP on the loopback address
 * from a background task, records every request's path and query, and hands /API/ paths to a
 * callback that can be swapped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityFS;

namespace Tests
{
    /// <summary>Each test gets its own Unity project folder, and the resource manager in devMode over it.</summary>
    public abstract class ResourceTest : EngineTest
    {
        /// <summary>
        /// Captured by the field initializer before the constructor replaces it, so Dispose can
        /// restore it.
        /// </summary>
        private readonly string _root = Application.projectRoot;
        protected readonly string project = Path.Combine(Path.GetTempPath(), "project-" + Guid.NewGuid().ToString("N"));

        protected ResourceTest()
        {
            Application.projectRoot = project;
            ResourceManager.Initialize(new ResourceManagerArgs { devMode = true, listDataPath = "assets" });
        }

        public override void Dispose()
        {
            // The scene is reset before the project root is restored.
            base.Dispose();
            Application.projectRoot = _root;
        }

        /// <summary>Writes a file under the project folder, at an asset path such as "Assets/data/ui/a_fui.bytes".</summary>
        protected string Write(string assetPath, string text)
        {
            return Write(assetPath, System.Text.Encoding.UTF8.GetBytes(text));
        }

        protected string Write(string assetPath, byte[] data)
        {
            string file = Path.Combine(project, assetPath);
            // Creates any missing folders along the asset path before writing.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
            return file;
        }

        /// <summary>The header of a PNG image of the given size, enough to read its size from.</summary>
        protected static byte[] Png(int width, int height)
        {
            // 33 bytes with all unset bytes left zero. Width goes at offset 16 and height at 20,
            // in big-endian order, so a width of 256 is written as 0, 0, 1, 0.
            var b = new byte[33];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(b, 0);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(width)).CopyTo(b, 16);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(height)).CopyTo(b, 20);
            return b;
        }
    }

    /// <summary>A plain HTTP server on 127.0.0.1 serving the files of a folder.</summary>
    public sealed class FileServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly string folder;
        public readonly string url;
        public readonly List<string> requests = new List<string>();

        /// <summary>Answers a request under /API/; null gives a server error.</summary>
        public Func<string, string> api;

        public FileServer(string folder)
        {
            this.folder = folder;
            // Tries ports from 20000 + ProcessId % 20000 upward until Start succeeds, with no
            // upper limit.
            for (int port = 20000 + Environment.ProcessId % 20000; ; port++)
            {
                try
                {
                    url = "http://127.0.0.1:" + port + "/";
                    _listener.Prefixes.Add(url);
                    _listener.Start();
                    break;
                }
                catch (HttpListenerException)
                {
                    // Clearing the prefixes after a failed start means the next attempt registers
                    // only its own URL.
                    _listener.Prefixes.Clear();
                }
            }
            // The constructor returns at once; requests are answered on a background task.
            Task.Run(Serve);
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Dispose closes the listener, which ends the loop.
                    return;
                }
                // Tests read requests from other threads, so additions are made under its lock.
                lock (requests)
                {
                    requests.Add(ctx.Request.Url.PathAndQuery);
                }
                // The file path comes from the URL path with its leading slash trimmed; the query
                // is recorded but not used for lookup.
                string file = Path.Combine(folder, ctx.Request.Url.AbsolutePath.TrimStart('/'));
                if (ctx.Request.Url.AbsolutePath.StartsWith("/API/"))
                {
                    // If no callback is set, or the callback returns null, the request gets a 500.
                    string body = api?.Invoke(ctx.Request.Url.AbsolutePath);
                    if (body == null)
                    {
                        ctx.Response.StatusCode = 500;
                    }
                    else
                    {
                        var data = System.Text.Encoding.UTF8.GetBytes(body);
                        ctx.Response.OutputStream.Write(data, 0, data.Length);
                    }
                }
                else if (File.Exists(file))
                {
                    var data = File.ReadAllBytes(file);
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
                // Closing the response finishes each reply, including error statuses with no body.
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
