// Stand-in for the old NServiceBus API: the unicast bus. Subscribers send a subscription for each
// message type they handle to the endpoint that owns it; a publisher keeps the subscriptions in its
// subscription queue and sends each published message to every subscriber's input queue.
namespace NServiceBus.Unicast
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Messaging;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using NServiceBus.Config;
    using NServiceBus.Unicast.Subscriptions;
    using NServiceBus.Unicast.Subscriptions.Msmq;

    public class UnicastBus : IBus
    {
        private const string SubscribeLabel = "Subscribe:";
        private readonly Configure configure;
        private readonly MsmqTransportConfig transport;
        private readonly UnicastBusConfig routing;
        private readonly XmlMessageSerializer serializer;
        private readonly ISubscriptionStorage subscriptions;
        private readonly Dictionary<Type, Type> handlers = new Dictionary<Type, Type>();
        private MessageQueue input;

        internal UnicastBus(Configure configure)
        {
            this.configure = configure;
            this.transport = configure.Source.GetConfiguration<MsmqTransportConfig>();
            this.routing = configure.Source.GetConfiguration<UnicastBusConfig>();
            MsmqSubscriptionStorageConfig storage = configure.Source.GetConfiguration<MsmqSubscriptionStorageConfig>();
            if (storage != null)
                this.subscriptions = new MsmqSubscriptionStorage(storage.Queue);
            Type[] types = configure.Assemblies.SelectMany(a => a.GetTypes()).ToArray();
            this.serializer = new XmlMessageSerializer(types);
            if (configure.Handlers)
            {
                foreach (Type type in types.Where(t => !t.IsAbstract && !t.IsInterface))
                {
                    foreach (Type handled in type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMessageHandler<>)))
                        this.handlers[handled] = type;
                }
            }
        }

        /// <summary>
        /// Subscribes, handles what already waits in the input queue (so subscriptions sent while
        /// this endpoint was down count before the first publish), then starts the worker threads.
        /// </summary>
        public IBus Start()
        {
            this.input = OpenQueue(this.transport.InputQueue);
            if (this.subscriptions != null)
                this.subscriptions.Init();
            this.Subscribe();
            while (this.ReceiveOne(TimeSpan.Zero))
            {
            }
            for (int i = 0; i < this.transport.NumberOfWorkerThreads; i++)
                new Thread(() => { while (true) this.ReceiveOne(TimeSpan.FromSeconds(1)); }) { IsBackground = true }.Start();
            return this;
        }

        public void Publish<T>(params T[] messages) where T : IMessage
        {
            byte[] body = this.serializer.Serialize(typeof(T), messages.Cast<object>());
            foreach (string subscriber in this.subscriptions.GetSubscribersForMessage(typeof(T).FullName))
                OpenQueue(subscriber).Send(new Message { Label = typeof(T).FullName, BodyStream = new MemoryStream(body) });
        }

        private void Subscribe()
        {
            if (this.routing == null || this.routing.MessageEndpointMappings == null)
                return;
            foreach (Type messageType in this.handlers.Keys.Select(h => h.GetGenericArguments()[0]))
            {
                foreach (MessageEndpointMapping mapping in this.routing.MessageEndpointMappings)
                {
                    if (mapping.Messages == messageType.Assembly.GetName().Name)
                    {
                        byte[] address = Encoding.UTF8.GetBytes(this.transport.InputQueue);
                        OpenQueue(mapping.Endpoint).Send(new Message { Label = SubscribeLabel + messageType.FullName, BodyStream = new MemoryStream(address) });
                    }
                }
            }
        }

        /// <summary>
        /// False when no message came within the timeout.
        /// </summary>
        private bool ReceiveOne(TimeSpan timeout)
        {
            Message message;
            try
            {
                message = this.input.Receive(timeout);
            }
            catch (MessageQueueException exception) when (exception.MessageQueueErrorCode == MessageQueueErrorCode.IOTimeout)
            {
                return false;
            }
            int attempts = this.configure.Transactional ? this.transport.MaxRetries + 1 : 1;
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    this.Dispatch(message);
                    return true;
                }
                catch (Exception exception)
                {
                    Exception cause = exception is TargetInvocationException ? exception.InnerException : exception;
                    Console.Error.WriteLine("Handling message {0} failed ({1} of {2}): {3}", message.Id, attempt, attempts, cause.Message);
                    if (attempt < attempts)
                        continue;
                    if (this.configure.Transactional)
                        OpenQueue(this.transport.ErrorQueue).Send(message);
                    return true;
                }
            }
        }

        private void Dispatch(Message message)
        {
            message.BodyStream.Position = 0;
            byte[] body = new BinaryReader(message.BodyStream).ReadBytes((int)message.BodyStream.Length);
            if (message.Label.StartsWith(SubscribeLabel, StringComparison.Ordinal))
            {
                if (this.subscriptions == null)
                    throw new InvalidOperationException("This endpoint keeps no subscriptions");
                this.subscriptions.Subscribe(Encoding.UTF8.GetString(body), message.Label.Substring(SubscribeLabel.Length));
                return;
            }
            foreach (object received in this.serializer.Deserialize(body))
            {
                // Each matching handler runs as a fresh instance made with its parameterless
                // constructor, and nothing is injected into it. NServiceBus builds handlers
                // through its container, which can fill properties such as the bus.
                foreach (KeyValuePair<Type, Type> handler in this.handlers.Where(h => h.Key.GetGenericArguments()[0].IsInstanceOfType(received)))
                    handler.Key.GetMethod("Handle").Invoke(Activator.CreateInstance(handler.Value), new[] { received });
            }
        }

        /// <summary>
        /// A queue that does not exist yet is created, as a remote one would hold the message until read.
        /// </summary>
        internal static MessageQueue OpenQueue(string path)
        {
            return MessageQueue.Exists(path) ? new MessageQueue(path) : MessageQueue.Create(path);
        }
    }
}

namespace NServiceBus.Unicast.Subscriptions
{
    using System.Collections.Generic;

    public interface ISubscriptionStorage
    {
        void Init();

        void Subscribe(string address, string messageType);

        IList<string> GetSubscribersForMessage(string messageType);
    }
}

namespace NServiceBus.Unicast.Subscriptions.Msmq
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Messaging;
    using System.Text;

    /// <summary>
    /// Subscriptions as messages in a queue (label: message type, body: subscriber address), so
    /// they are kept across runs.
    /// </summary>
    public class MsmqSubscriptionStorage : ISubscriptionStorage
    {
        private readonly string queuePath;
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
        private MessageQueue queue;

        public MsmqSubscriptionStorage(string queuePath)
        {
            this.queuePath = queuePath;
        }

        public void Init()
        {
            this.queue = UnicastBus.OpenQueue(this.queuePath);
            MessageEnumerator stored = this.queue.GetMessageEnumerator2();
            while (stored.MoveNext())
            {
                if (stored.Current != null)
                    this.entries.Add(new KeyValuePair<string, string>(stored.Current.Label, new StreamReader(stored.Current.BodyStream, Encoding.UTF8).ReadToEnd()));
            }
        }

        public void Subscribe(string address, string messageType)
        {
            lock (this.entries)
            {
                KeyValuePair<string, string> entry = new KeyValuePair<string, string>(messageType, address);
                if (this.entries.Contains(entry))
                    return;
                this.entries.Add(entry);
                this.queue.Send(new Message { Label = messageType, BodyStream = new MemoryStream(Encoding.UTF8.GetBytes(address)) });
            }
        }

        public IList<string> GetSubscribersForMessage(string messageType)
        {
            lock (this.entries)
                return this.entries.Where(e => e.Key == messageType).Select(e => e.Value).ToList();
        }
    }
}
