using System;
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
}
