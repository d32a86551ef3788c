/*
 * Queues callbacks with their state objects for background work and lets the caller wait for the
 * queued work, with or without a timeout.
 */
namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Threading;

    interface IVirtualThreadPool
    {
        bool QueueWorkItem(WaitCallback callback, object state);
        void Wait();
        bool Wait(TimeSpan timeout);
    }
}
