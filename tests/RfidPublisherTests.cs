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
            // Redirecting standard input and output needs UseShellExecute off; output is read line
            // by line and closing input ends the subscriber.
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(TestContext.CurrentContext.TestDirectory, program + ".exe"))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process subscriber = Process.Start(start))
            {
                // OutputDataReceived fires on another thread, so lines are queued here and taken
                // with a timeout in NextLine.
                BlockingCollection<string> lines = new BlockingCollection<string>();
                // Data is null when the output stream ends; only real lines are queued.
                subscriber.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
                subscriber.BeginOutputReadLine();
                string data = null;
                // Publishing starts only after the subscriber prints its ready line, which must
                // match exactly.
                Assert.That(NextLine(lines, ready, TimeSpan.FromSeconds(30), ref data), Is.True, "No line " + ready);

                // A fresh id per run keeps "id :" lines left from earlier runs from matching.
                byte[] id = Guid.NewGuid().ToByteArray();
                NSBEventPublisher handler = new NSBEventPublisher();
                handler.Init(Parameters(), new RfidProcessContext("Tests"));

                // A bus that already runs gets the subscriber's subscription in its own time, so the
                // read is published again until the subscriber prints it.
                Stopwatch watch = Stopwatch.StartNew();
                do
                {
                    // Bounds the whole retry loop to 30 s; each pass waits up to 1 s for the id
                    // line.
                    Assert.That(watch.Elapsed, Is.LessThan(TimeSpan.FromSeconds(30)), "No line id :" + HexUtilities.HexEncode(id));
                    handler.ProcessTagReadEvent(new TagReadEvent(id, new byte[] { 0xCA, 0xFE }, "Reader", "Antenna", new Dictionary<string, object> { { "Power", "High" } }));
                }
                while (!NextLine(lines, "id :" + HexUtilities.HexEncode(id), TimeSpan.FromSeconds(1), ref data));

                // data holds the line printed just before the id line, so the subscriber must
                // print the data line first; CA FE hex-encodes to "CAFE".
                Assert.That(data, Is.EqualTo("data :CAFE"));
                subscriber.StandardInput.Close();
                // The subscriber must exit within 10 s of its input closing.
                Assert.That(subscriber.WaitForExit(10000), Is.True);
            }
        }

        [TestCase("TransportQueue", typeof(ApplicationException))]
        public void InitWithoutAParameterFails(string parameter, Type exception)
        {
            Dictionary<string, object> parameters = Parameters();
            parameters.Remove(parameter);

            Assert.Throws(exception, () => new NSBEventPublisher().Init(parameters, new RfidProcessContext("Tests")));
        }

        [Test]
        public void InitWithoutTheOptionalLoggingEnabledSucceeds()
        {
            Dictionary<string, object> parameters = Parameters();
            parameters.Remove("LoggingEnabled");

            Assert.DoesNotThrow(() => new NSBEventPublisher().Init(parameters, new RfidProcessContext("Tests")));
        }

        /// <summary>
        /// A new dictionary on each call, so a test can remove entries without touching the others.
        /// </summary>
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
        /// Skips the subscriber's output up to the line, which must come within the timeout, keeping
        /// the line before it in previous (reads left from earlier runs come first).
        /// </summary>
        private static bool NextLine(BlockingCollection<string> lines, string expected, TimeSpan timeout, ref string previous)
        {
            string line;
            // The timeout restarts for every line taken, so a steady flow of other lines can run
            // past it.
            while (lines.TryTake(out line, timeout))
            {
                if (line == expected)
                    return true;
                previous = line;
            }

            // False once no line arrives within one timeout.
            return false;
        }
    }
}
