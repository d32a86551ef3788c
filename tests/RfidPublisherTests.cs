namespace Acme.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using Acme.RFID.NSB.Publisher;
    using Microsoft.SensorServices.Rfid;
    using Microsoft.SensorServices.Rfid.Utilities;
    using NUnit.Framework;

    [TestFixture]
    public class RfidPublisherTests
    {
        [TestCase("SubscriberA", "Application A waiting to recieve messages")]
        [TestCase("SubscriberB", "Application waiting to recieve messages")]
        public void ATagReadPublishedByTheHandlerIsPrintedByTheSubscriber(string program, string ready)
        {
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(TestContext.CurrentContext.TestDirectory, program + ".exe"))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process subscriber = Process.Start(start))
            {
                BlockingCollection<string> lines = new BlockingCollection<string>();
                subscriber.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
                subscriber.BeginOutputReadLine();
                NextLine(lines, ready);

                byte[] id = Guid.NewGuid().ToByteArray();
                NSBEventPublisher handler = new NSBEventPublisher();
                handler.Init(Parameters(), new RfidProcessContext("Tests"));
                handler.ProcessTagReadEvent(new TagReadEvent(id, new byte[] { 0xCA, 0xFE }, "Reader", "Antenna", new Dictionary<string, object> { { "Power", "High" } }));

                Assert.That(NextLine(lines, "id :" + HexUtilities.HexEncode(id)), Is.EqualTo("data :CAFE"));
                subscriber.StandardInput.Close();
                Assert.That(subscriber.WaitForExit(10000), Is.True);
            }
        }

        [TestCase("LoggingEnabled", typeof(KeyNotFoundException))]
        [TestCase("TransportQueue", typeof(ApplicationException))]
        public void InitWithoutAParameterFails(string parameter, Type exception)
        {
            Dictionary<string, object> parameters = Parameters();
            parameters.Remove(parameter);

            Assert.Throws(exception, () => new NSBEventPublisher().Init(parameters, new RfidProcessContext("Tests")));
        }

        private static Dictionary<string, object> Parameters()
        {
            return new Dictionary<string, object>
            {
                { "SubscriptionQueue", "AcmeRfidSubscriptions" },
                { "TransportQueue", "AcmeRfidPublisher" },
                { "ErrorQueue", "AcmeRfidErrors" },
                { "LoggingEnabled", false },
            };
        }

        /// <summary>
        /// Skips the subscriber's output up to the line, which must come within 30 seconds, and
        /// returns the line before it (reads left from earlier runs come first).
        /// </summary>
        private static string NextLine(BlockingCollection<string> lines, string expected)
        {
            string previous = null;
            string line = null;
            do
            {
                previous = line;
                Assert.That(lines.TryTake(out line, TimeSpan.FromSeconds(30)), Is.True, "No line " + expected);
            }
            while (line != expected);
            return previous;
        }
    }
}
