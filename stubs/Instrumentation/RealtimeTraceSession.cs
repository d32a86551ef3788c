// Stand-in for an ETW realtime trace session, shared by every process on the machine: a folder
// (appSetting TraceSessionFolder, default <temp>/BTS.Trace) whose file "current" names the started
// session; each event is a file in that session's folder, named in the order written.
namespace Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Threading;

    public static class RealtimeTraceSession
    {
        private static readonly string root = ConfigurationManager.AppSettings["TraceSessionFolder"] ?? Path.Combine(Path.GetTempPath(), "BTS.Trace");
        private static readonly string currentFile = Path.Combine(root, "current");
        private static long sequence;

        /// <summary>
        /// The started session's name, or null when none is started.
        /// </summary>
        public static string Current
        {
            get { return File.Exists(currentFile) ? File.ReadAllText(currentFile).Trim() : null; }
        }

        /// <summary>
        /// Begins a new, empty session; earlier sessions' events are deleted.
        /// </summary>
        public static void Start()
        {
            string session = DateTime.UtcNow.Ticks.ToString("D19");
            Directory.CreateDirectory(Path.Combine(root, session));
            foreach (string old in Directory.GetDirectories(root).Where(d => Path.GetFileName(d) != session))
                Directory.Delete(old, true);
            File.WriteAllText(currentFile, session);
        }

        public static void Stop()
        {
            File.Delete(currentFile);
        }

        public static void Write(string text)
        {
            string session = Current;
            if (session == null)
                return;
            string name = DateTime.UtcNow.Ticks.ToString("D19") + "-" + Interlocked.Increment(ref sequence).ToString("D9") + "-" + Guid.NewGuid().ToString("N");
            string temporary = Path.Combine(root, name + ".tmp");
            File.WriteAllText(temporary, text);
            try
            {
                File.Move(temporary, Path.Combine(root, session, name + ".evt"));
            }
            catch (IOException)
            {
                // The session ended meanwhile.
                File.Delete(temporary);
            }
        }

        /// <summary>
        /// The session's events in the order written, from the one after the event named
        /// <paramref name="after"/> (empty for the first); none once the session is gone.
        /// </summary>
        public static string[] EventsAfter(string session, string after, out string last)
        {
            string folder = Path.Combine(root, session);
            string[] names = Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*.evt").Select(Path.GetFileName).Where(n => string.CompareOrdinal(n, after) > 0).OrderBy(n => n, StringComparer.Ordinal).ToArray()
                : new string[0];
            last = names.Length > 0 ? names[names.Length - 1] : after;
            return names.Select(n => File.ReadAllText(Path.Combine(folder, n))).ToArray();
        }
    }
}
