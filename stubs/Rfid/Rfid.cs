// Stand-in for BizTalk RFID: the event handler base and attribute, the tag read event, the process
// context with its loggers, the handler metadata, and hex encoding.
namespace Microsoft.SensorServices.Rfid
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An event handler of an RFID process: the process calls Init, then each method marked
    /// [RfidEventHandlerMethod] for every event.
    /// </summary>
    public abstract class RfidEventHandlerBase
    {
        public abstract void Init(Dictionary<string, object> parameters, RfidProcessContext container);
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RfidEventHandlerMethodAttribute : Attribute
    {
    }

    public class TagReadEvent
    {
        private readonly byte[] id;
        private readonly byte[] data;

        public TagReadEvent(byte[] id, byte[] data, string deviceName, string source, Dictionary<string, object> vendorSpecificData)
        {
            this.id = id;
            this.data = data;
            this.DeviceName = deviceName;
            this.Source = source;
            this.VendorSpecificData = vendorSpecificData;
        }

        public string DeviceName { get; private set; }

        public string Source { get; private set; }

        public Dictionary<string, object> VendorSpecificData { get; private set; }

        public byte[] GetId()
        {
            return this.id;
        }

        public byte[] GetData()
        {
            return this.data;
        }
    }

    public class RfidProcessContext
    {
        private static readonly Dictionary<string, ILogger> loggers = new Dictionary<string, ILogger>();

        public RfidProcessContext(string processName)
        {
            this.ProcessName = processName;
        }

        public string ProcessName { get; private set; }

        /// <summary>
        /// One logger per name, writing to the console.
        /// </summary>
        public static ILogger GetLogger(string name)
        {
            lock (loggers)
            {
                ILogger logger;
                if (!loggers.TryGetValue(name, out logger))
                    loggers.Add(name, logger = new ConsoleLogger(name));
                return logger;
            }
        }

        private class ConsoleLogger : ILogger
        {
            private readonly string name;

            public ConsoleLogger(string name)
            {
                this.name = name;
            }

            public Level CurrentLevel { get; set; } = Level.Info;

            /// <summary>
            /// This stub writes every message whatever CurrentLevel is set to. The BizTalk RFID
            /// logger filters its output by the current level.
            /// </summary>
            public void Info(string message)
            {
                Console.WriteLine("[{0}] {1}", this.name, message);
            }

            public void Info(string format, params object[] args)
            {
                this.Info(string.Format(format, args));
            }
        }
    }

    public interface ILogger
    {
        Level CurrentLevel { get; set; }

        void Info(string message);

        void Info(string format, params object[] args);
    }

    public enum Level
    {
        Info
    }

    public class RfidEventHandlerMetadata
    {
        public RfidEventHandlerMetadata(string name, Dictionary<string, RfidEventHandlerParameterMetadata> parameters)
        {
            this.Parameters = parameters;
        }

        public Dictionary<string, RfidEventHandlerParameterMetadata> Parameters { get; private set; }
    }

    public class RfidEventHandlerParameterMetadata
    {
        /// <summary>
        /// The description and isMandatory arguments are dropped in this stub, so only Type and
        /// DefaultValue can be read back. BizTalk RFID's parameter metadata also keeps the
        /// description and whether the parameter is mandatory.
        /// </summary>
        public RfidEventHandlerParameterMetadata(Type type, string description, object defaultValue, bool isMandatory)
        {
            this.Type = type;
            this.DefaultValue = defaultValue;
        }

        public Type Type { get; private set; }

        public object DefaultValue { get; private set; }
    }
}

namespace Microsoft.SensorServices.Rfid.Utilities
{
    using System.Text;

    public static class HexUtilities
    {
        /// <summary>
        /// Two upper-case hex digits per byte.
        /// </summary>
        public static string HexEncode(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                hex.Append(b.ToString("X2"));
            return hex.ToString();
        }
    }
}
