// Stand-in for the old NServiceBus API: the fluent configuration, the message and handler
// contracts, and the configuration sections (from the app's config file unless a source is given).
namespace NServiceBus
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using NServiceBus.Config.ConfigurationSource;

    public interface IMessage
    {
    }

    public interface IMessageHandler<T> where T : IMessage
    {
        void Handle(T message);
    }

    public interface IBus
    {
        void Publish<T>(params T[] messages) where T : IMessage;
    }

    public class Configure
    {
        private Configure(IEnumerable<Assembly> assemblies)
        {
            this.Assemblies = assemblies.ToList();
        }

        internal List<Assembly> Assemblies { get; private set; }

        internal IConfigurationSource Source { get; private set; } = new DefaultConfigurationSource();

        internal bool Transactional { get; private set; }

        internal bool Handlers { get; private set; }

        /// <summary>
        /// Message types and handlers are looked for in these assemblies only.
        /// </summary>
        public static Configure With(IEnumerable<Assembly> assemblies)
        {
            return new Configure(assemblies);
        }

        public Configure CustomConfigurationSource(IConfigurationSource source)
        {
            this.Source = source;
            return this;
        }

        /// <summary>
        /// The bus builds its parts itself.
        /// </summary>
        public Configure DefaultBuilder()
        {
            return this;
        }

        /// <summary>
        /// XML is the only serialization here.
        /// </summary>
        public Configure XmlSerializer()
        {
            return this;
        }

        /// <summary>
        /// The subscription storage section, where the source has one, decides.
        /// </summary>
        public Configure MsmqSubscriptionStorage()
        {
            return this;
        }

        /// <summary>
        /// MSMQ is the only transport here.
        /// </summary>
        public Configure MsmqTransport()
        {
            return this;
        }

        public Configure IsTransactional(bool transactional)
        {
            this.Transactional = transactional;
            return this;
        }

        /// <summary>
        /// Every caller keeps what waits in its input queue.
        /// </summary>
        public Configure PurgeOnStartup(bool purge)
        {
            return this;
        }

        public Configure UnicastBus()
        {
            return this;
        }

        /// <summary>
        /// Messages are handled under the process's own identity here.
        /// </summary>
        public Configure ImpersonateSender(bool impersonate)
        {
            return this;
        }

        public Configure LoadMessageHandlers()
        {
            this.Handlers = true;
            return this;
        }

        public Unicast.UnicastBus CreateBus()
        {
            return new Unicast.UnicastBus(this);
        }
    }
}

namespace NServiceBus.Config.ConfigurationSource
{
    using System.Configuration;

    public interface IConfigurationSource
    {
        T GetConfiguration<T>() where T : class;
    }

    /// <summary>
    /// Each section under its type's name in the app's config file.
    /// </summary>
    public class DefaultConfigurationSource : IConfigurationSource
    {
        public T GetConfiguration<T>() where T : class
        {
            return ConfigurationManager.GetSection(typeof(T).Name) as T;
        }
    }
}

namespace NServiceBus.Config
{
    using System.Configuration;

    public class MsmqTransportConfig : ConfigurationSection
    {
        [ConfigurationProperty("InputQueue", IsRequired = true)]
        public string InputQueue
        {
            get { return (string)this["InputQueue"]; }
            set { this["InputQueue"] = value; }
        }

        [ConfigurationProperty("ErrorQueue", IsRequired = true)]
        public string ErrorQueue
        {
            get { return (string)this["ErrorQueue"]; }
            set { this["ErrorQueue"] = value; }
        }

        [ConfigurationProperty("NumberOfWorkerThreads", DefaultValue = 1)]
        public int NumberOfWorkerThreads
        {
            get { return (int)this["NumberOfWorkerThreads"]; }
            set { this["NumberOfWorkerThreads"] = value; }
        }

        [ConfigurationProperty("MaxRetries", DefaultValue = 5)]
        public int MaxRetries
        {
            get { return (int)this["MaxRetries"]; }
            set { this["MaxRetries"] = value; }
        }
    }

    public class MsmqSubscriptionStorageConfig : ConfigurationSection
    {
        [ConfigurationProperty("Queue", IsRequired = true)]
        public string Queue
        {
            get { return (string)this["Queue"]; }
            set { this["Queue"] = value; }
        }
    }

    public class UnicastBusConfig : ConfigurationSection
    {
        [ConfigurationProperty("MessageEndpointMappings")]
        public MessageEndpointMappingCollection MessageEndpointMappings
        {
            get { return (MessageEndpointMappingCollection)this["MessageEndpointMappings"]; }
            set { this["MessageEndpointMappings"] = value; }
        }
    }

    public class MessageEndpointMappingCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new MessageEndpointMapping();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((MessageEndpointMapping)element).Messages;
        }
    }

    /// <summary>
    /// The endpoint (queue) that owns the messages of an assembly.
    /// </summary>
    public class MessageEndpointMapping : ConfigurationElement
    {
        [ConfigurationProperty("Messages", IsRequired = true, IsKey = true)]
        public string Messages
        {
            get { return (string)this["Messages"]; }
        }

        [ConfigurationProperty("Endpoint", IsRequired = true)]
        public string Endpoint
        {
            get { return (string)this["Endpoint"]; }
        }
    }
}

namespace NServiceBus.Unicast.Transport
{
    /// <summary>
    /// The bus's own message type.
    /// </summary>
    public class CompletionMessage : IMessage
    {
    }
}

namespace NServiceBus.Saga
{
    /// <summary>
    /// The state of a saga. No saga runs on this stand-in; the namespace is imported by callers.
    /// </summary>
    public interface ISagaEntity
    {
    }
}
