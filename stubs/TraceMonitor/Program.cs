// Stand-in for the BTS trace monitor tool. "/agent": hosts the trace control service (Start begins a
// new realtime session, Stop ends it). No arguments: forwards every event of the current session,
// from its first, to the trace queue, and exits when the session ends.
namespace BTS.Testing.TraceMonitor
{
    using System;
    using System.Configuration;
    using System.Messaging;
    using System.ServiceModel;
    using System.Threading;
    using BTS.Testing.TraceMonitor.BizUnitSteps.TraceControlAgent;
    using Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation;

    public class Program
    {
        private static readonly string queuePath = ConfigurationManager.AppSettings["TraceQueuePath"];

        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/agent")
                RunAgent();
            else
                Forward();
        }

        private static void RunAgent()
        {
            if (!MessageQueue.Exists(queuePath))
                MessageQueue.Create(queuePath);
            ServiceHost host = new ServiceHost(typeof(TraceControlService));
            host.Open();
            Console.WriteLine("Trace control agent listening on {0}", host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Launched just before the session is started, so it waits up to a minute for one; a newer
        /// session replaces the one it follows.
        /// </summary>
        private static void Forward()
        {
            MessageQueue queue = new MessageQueue(queuePath);
            DateTime deadline = DateTime.UtcNow.AddMinutes(1);
            string session = null;
            string last = string.Empty;
            while (true)
            {
                string current = RealtimeTraceSession.Current;
                if (current != null && current != session)
                {
                    session = current;
                    last = string.Empty;
                    Console.WriteLine("Forwarding trace session {0} to {1}", session, queuePath);
                }
                if (session == null)
                {
                    if (DateTime.UtcNow > deadline)
                        return;
                }
                else
                {
                    foreach (string text in RealtimeTraceSession.EventsAfter(session, last, out last))
                        queue.Send(new Message(text, new ActiveXMessageFormatter()) { Label = text });
                    if (current == null)
                    {
                        Console.WriteLine("Trace session {0} ended", session);
                        return;
                    }
                }
                Thread.Sleep(50);
            }
        }
    }

    public class TraceControlService : ITraceControlService
    {
        public void Start()
        {
            RealtimeTraceSession.Start();
        }

        public void Stop()
        {
            RealtimeTraceSession.Stop();
        }
    }
}
