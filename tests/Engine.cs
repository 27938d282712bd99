/*
 * Shared scaffolding for the test classes. EngineTest calls EngineLoop.Reset before and after each
 * test, so scene state does not carry over. Until drives frames until a condition holds.
 * LoggedLines hooks Application.logMessageReceived while it lives and collects message text under
 * a lock. Parallel test runs are turned off because the engine loop and the log event are static
 * and shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test starts from an empty scene of the engine stand-in.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineLoop.Reset();
        }

        /// <summary>Runs frames, a millisecond apart, until the condition holds or five seconds pass.</summary>
        protected static bool Until(Func<bool> done)
        {
            // Allows up to 5000 one-frame steps, each followed by a 1 ms sleep. done is checked
            // before every frame and once more for the result, so a condition that is already true
            // returns true without running a frame.
            for (int i = 0; i < 5000 && !done(); i++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(1);
            }
            return done();
        }

        public virtual void Dispose()
        {
            EngineLoop.Reset();
        }
    }

    /// <summary>Keeps the lines the engine logs while it lives.</summary>
    public sealed class LoggedLines : IDisposable
    {
        private readonly List<string> _lines = new List<string>();

        public LoggedLines()
        {
            Application.logMessageReceived += Record;
        }

        private void Record(string condition, string stackTrace, LogType type)
        {
            // Log events can arrive on other threads, so Add, ToArray and Clear all lock the same
            // list.
            lock (_lines)
            {
                _lines.Add(condition);
            }
        }

        public string[] lines
        {
            get
            {
                lock (_lines)
                {
                    return _lines.ToArray();
                }
            }
        }

        public bool Has(string part)
        {
            return lines.Any(l => l.Contains(part));
        }

        public void Clear()
        {
            lock (_lines)
            {
                _lines.Clear();
            }
        }

        public void Dispose()
        {
            Application.logMessageReceived -= Record;
        }
    }
}
