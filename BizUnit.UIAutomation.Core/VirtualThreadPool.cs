/*
 * Queues callbacks on the .NET thread pool and lets a caller block until all queued ones have
 * returned, using a pending count and a manual-reset event changed together under one lock.
 */
namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Threading;

    /// <summary>
    /// Runs work items on the thread pool and counts those not yet finished.
    /// </summary>
    internal class VirtualThreadPool : IVirtualThreadPool
    {
        #region private members
        private readonly object sync = new object();
        /// <summary>
        /// Starts signaled, so Wait returns at once while nothing is pending.
        /// </summary>
        private readonly ManualResetEvent allDone = new ManualResetEvent(true);
        private int pending;
        #endregion private members

        #region IVirtualThreadPool Members
        public bool QueueWorkItem(WaitCallback callback, object state)
        {
            lock (this.sync)
            {
                // Counted before queuing, so a Wait right after this cannot miss an item that has
                // not started yet.
                this.pending++;
                this.allDone.Reset();
            }

            return ThreadPool.QueueUserWorkItem(
                (itemState) =>
                {
                    try
                    {
                        callback(itemState);
                    }
                    finally
                    {
                        // In finally, so a throwing callback still counts as done; two items give
                        // pending 2, then 1, then 0, which sets the event.
                        lock (this.sync)
                        {
                            if (--this.pending == 0)
                            {
                                this.allDone.Set();
                            }
                        }
                    }
                },
                state);
        }

        public void Wait()
        {
            this.allDone.WaitOne();
        }

        public bool Wait(TimeSpan timeout)
        {
            return this.allDone.WaitOne(timeout);
        }
        #endregion
    }
}
