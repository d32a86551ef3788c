/*
 * Tests the BizUnit trace steps against a private test queue filled by hand, plus one full test
 * case that runs through the trace monitor's queue. The unit tests build a step's XML
 * configuration, create the step from its type and run it with a one-second timeout. The
 * end-to-end case writes a BizUnit test case file and runs it.
 */
namespace Acme.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Messaging;
    using System.Xml;
    using System.Xml.Linq;
    using BizUnit;
    using BizUnit.BizUnitOM;
    using BTS.Testing.TraceMonitor.BizUnitSteps;
    using NUnit.Framework;

    [TestFixture]
    public class TraceStepTests
    {
        private const string StepAssembly = "BTS.Testing.TraceMonitor.BizUnitSteps.dll";
        private const string Steps = "BTS.Testing.TraceMonitor.BizUnitSteps.";
        private const string QueuePath = @".\private$\AcmeTestsTraceSteps";
        private MessageQueue queue;

        /// <summary>
        /// Each test starts from an empty test queue.
        /// </summary>
        [SetUp]
        public void EmptyQueue()
        {
            this.queue = MessageQueue.Create(QueuePath);
            this.queue.Purge();
        }

        /// <summary>
        /// Needs the trace agent, which the test command starts.
        /// </summary>
        [Test]
        public void TraceCaseFindsTheEventThatItTraced()
        {
            // A new GUID keeps the text distinct from events of earlier runs.
            string message = "Traced by a test " + Guid.NewGuid();

            RunTraceCase(message);
        }

        [TestCase(typeof(PollForEvent))]
        [TestCase(typeof(PollForNextEvent))]
        public void ABodyOnlyMatchIsFoundOnlyWithIncludeBodyCompare(Type step)
        {
            // The regular expression matches the body but not the label, so the match is found
            // only when bodies are compared.
            this.Send("a label", "a body");

            Assert.Throws<ApplicationException>(() => Poll(step, "^a body$", false, false));
            Assert.DoesNotThrow(() => Poll(step, "^a body$", true, false));
        }

        [TestCase(typeof(PollForEvent), "^second$", "first")]
        [TestCase(typeof(PollForNextEvent), "^first$", "second")]
        public void DeleteAfterFoundRemovesTheMatch(Type step, string regEx, string left)
        {
            this.Send("first", "first");
            this.Send("second", "second");

            // PollForEvent finds second anywhere in the queue, and PollForNextEvent matches first
            // at its head; either way, only the matched message is removed.
            Poll(step, regEx, false, true);

            Assert.That(this.Labels(), Is.EqualTo(new[] { left }));
        }

        [Test]
        public void PollForNextEventLooksOnlyAtTheHeadOfTheQueue()
        {
            this.Send("first", "first");
            this.Send("second", "second");

            // The message second sits behind first, so it is not matched within the timeout.
            Assert.Throws<ApplicationException>(() => Poll(typeof(PollForNextEvent), "^second$", false, false));
        }

        [Test]
        public void CleanTraceQueueOnAMissingQueueFailsNamingIt()
        {
            // A fresh GUID gives a queue name that the test never creates.
            string missing = @".\private$\NoSuchQueue" + Guid.NewGuid().ToString("N");

            ApplicationException exception = Assert.Throws<ApplicationException>(() => Run(typeof(CleanTraceQueue), new XElement("QueuePath", missing)));

            Assert.That(exception.Message, Does.Contain(missing));
        }

        /// <summary>
        /// A test case file as the scenarios write them: start the trace and clean its queue, trace a
        /// message, look for it anywhere and then at the head of the queue, stop the trace.
        /// </summary>
        private static void RunTraceCase(string message)
        {
            // Both polls share these settings; with DeleteAfterFound false, PollForEvent leaves
            // the match in the queue for PollForNextEvent to look at.
            XElement[] poll =
            {
                new XElement("RegEx", "^" + message + "$"), new XElement("IncludeBodyCompare", false), new XElement("TimeoutSeconds", 30),
                new XElement("DeleteAfterFound", false), new XElement("QueuePath", @".\private$\TraceMonitorQueue"),
            };
            XElement testCase = new XElement("TestCase", new XAttribute("testName", "TraceSteps"),
                new XElement("TestSetup",
                    Step("StartRealtimeEventTrace", new XElement("TraceToolPath", "BTS.Testing.TraceMonitor.exe")),
                    Step("CleanTraceQueue", new XElement("QueuePath", @".\private$\TraceMonitorQueue"))),
                new XElement("TestExecution",
                    Step("ExampleTraceStep", new XElement("TraceMessage", message)),
                    Step("PollForEvent", poll),
                    Step("PollForNextEvent", poll)),
                new XElement("TestCleanup", Step("StopRealtimeEventTrace")));
            // The BizUnit runner takes a file path, so the case is saved under a unique temporary
            // name and deleted afterwards, whether it passes or fails.
            string path = Path.Combine(Path.GetTempPath(), "TraceSteps" + Guid.NewGuid().ToString("N") + ".xml");
            testCase.Save(path);
            try
            {
                new BizUnit(path).RunTest();
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static XElement Step(string name, params XElement[] settings)
        {
            // For example, PollForEvent becomes the type name
            // BTS.Testing.TraceMonitor.BizUnitSteps.PollForEvent, loaded from the step assembly.
            return new XElement("TestStep", new XAttribute("assemblyPath", StepAssembly), new XAttribute("typeName", Steps + name), settings);
        }

        private static void Poll(Type step, string regEx, bool includeBodyCompare, bool deleteAfterFound)
        {
            Run(step, new XElement("RegEx", regEx), new XElement("IncludeBodyCompare", includeBodyCompare), new XElement("TimeoutSeconds", 1),
                new XElement("DeleteAfterFound", deleteAfterFound), new XElement("QueuePath", QueuePath));
        }

        private static void Run(Type step, params XElement[] settings)
        {
            // The step reads its settings from an XmlNode, so the XElement is reloaded into an
            // XmlDocument; the step is created by reflection and run with a fresh BizUnit context.
            XmlDocument config = new XmlDocument();
            config.LoadXml(new XElement("TestStep", settings).ToString());
            ((ITestStepOM)Activator.CreateInstance(step)).Execute(config.DocumentElement, new Context());
        }

        private void Send(string label, string body)
        {
            // This is the same formatter the monitor uses when it forwards events; label and body
            // are set apart so tests can tell which one a step matched.
            this.queue.Send(new Message(body, new ActiveXMessageFormatter()) { Label = label });
        }

        private List<string> Labels()
        {
            List<string> labels = new List<string>();
            // The enumerator reads messages in queue order without removing them.
            MessageEnumerator messages = this.queue.GetMessageEnumerator2();
            while (messages.MoveNext())
                labels.Add(messages.Current.Label);
            return labels;
        }
    }
}
