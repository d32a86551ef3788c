namespace Acme.Tests
{
    using System.Linq;
    using Acme.SimpleBizTalkProject;
    using Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation;
    using Microsoft.BizTalk.XLANGs.BTXEngine;
    using Microsoft.XLANGs.Core;
    using NUnit.Framework;

    [TestFixture]
    public class OrchestrationTests
    {
        /// <summary>
        /// Stops the session after each test, even when an assertion has failed.
        /// </summary>
        [TearDown]
        public void StopTrace()
        {
            RealtimeTraceSession.Stop();
        }

        [TestCase("1")]
        [TestCase("2")]
        [TestCase("3")]
        [TestCase("7")]
        public void SimpleOrchestrationTracesTheBranchItTakes(string branch)
        {
            RealtimeTraceSession.Start();

            Run(branch);

            string last;
            // An empty last reads the session from its first event.
            string[] events = RealtimeTraceSession.EventsAfter(RealtimeTraceSession.Current, string.Empty, out last);
            Assert.That(events.First(), Does.StartWith("TraceIn "));
            Assert.That(events.Skip(1), Is.EqualTo(new[] { "Chose branch " + branch, "TraceOut" }));
        }

        /// <summary>
        /// As the BizTalk host does: every orchestration whose activating receive takes the
        /// message's type, run to its end.
        /// </summary>
        private static void Run(string branch)
        {
            Envelope envelope = new Envelope("<ns0:Root xmlns:ns0='http://Acme.SimpleBizTalkProject.VerySimpleMessage'><BranchToTake>" + branch + "</BranchToTake></ns0:Root>");
            // Single fails the test unless exactly one orchestration in the assembly subscribes to
            // that type.
            BTXService.Activate(BTXService.Subscribers(typeof(VerySimpleMessage).Assembly, envelope.MessageType).Single(), envelope);
        }
    }
}
