// Stand-in for the BizTalk orchestration engine (Microsoft.BizTalk.XLANGs.BTXEngine): services,
// sessions, messages and ports, and the activation of the services that take a message.
namespace Microsoft.BizTalk.XLANGs.BTXEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.Core;

    public abstract class BTXService : Service
    {
        protected BTXService(Guid instanceId, BTXSession session, string name, BTXEvents tracker)
        {
            this.Session = session;
            this.Tracker = tracker;
        }

        protected BTXService(int callIndex, Guid instanceId, BTXService parent, string name)
            : this(instanceId, parent.Session, name, parent.Tracker)
        {
        }

        public BTXSession Session { get; private set; }

        protected BTXEvents Tracker { get; private set; }

        /// <summary>
        /// Static state is not kept across hosts here.
        /// </summary>
        public static void CacheStaticState(Guid serviceId)
        {
        }

        /// <summary>
        /// The services of the assembly whose activating receive takes the message type.
        /// </summary>
        public static IEnumerable<Type> Subscribers(Assembly assembly, string messageType)
        {
            return assembly.GetTypes().Where(t => typeof(BTXService).IsAssignableFrom(t) && ActivatingMessageType(t) == messageType);
        }

        /// <summary>
        /// Creates an instance of the service for the message and runs it to its end.
        /// </summary>
        public static void Activate(Type serviceType, Envelope envelope)
        {
            object[] arguments = { Guid.NewGuid(), new BTXSession(envelope), new BTXEvents() };
            BTXService service = (BTXService)Activator.CreateInstance(serviceType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, arguments, null);
            service.Run();
        }

        private static string ActivatingMessageType(Type serviceType)
        {
            StaticSubscriptionAttribute subscription = serviceType.GetCustomAttributes<StaticSubscriptionAttribute>().FirstOrDefault(s => s.Activation);
            if (subscription == null)
                return null;
            Hashtable ports = (Hashtable)serviceType.GetProperty("PortsInformation").GetValue(null);
            OperationInfo operation = ((PortInfo)ports[subscription.PortName]).Operations.First(o => o.Name == subscription.OperationName);
            return operation.MessageType.GetCustomAttribute<MessageTypeAttribute>().MessageType;
        }
    }

    /// <summary>
    /// The messages delivered to one service instance.
    /// </summary>
    public class BTXSession
    {
        public BTXSession(Envelope activation)
        {
            this.Messages.Enqueue(activation);
        }

        public Queue<Envelope> Messages { get; } = new Queue<Envelope>();
    }

    /// <summary>
    /// Tracking; events are not kept here.
    /// </summary>
    public class BTXEvents
    {
        public void FireEvent(Microsoft.XLANGs.RuntimeTypes.Location location, Microsoft.XLANGs.RuntimeTypes.EventData data, object trackDataStream)
        {
        }
    }

    public class BTXMessage
    {
        private readonly List<XLANGPart> parts = new List<XLANGPart>();

        public BTXMessage(string name, Context context)
        {
        }

        public void AddPart(string name, int index, XLANGPart part)
        {
            this.parts.Insert(index, part);
        }

        internal void Load(Envelope envelope)
        {
            this.parts[0].Load(envelope.Body);
        }
    }

    /// <summary>
    /// A receive port: it takes the messages of its subscription.
    /// </summary>
    public abstract class BTXPortBase
    {
        public bool GetMessageId(SubscriptionWrapper subscription, Segment segment, Context context, out Envelope envelope)
        {
            envelope = subscription.Next();
            return envelope != null;
        }

        public void ReceiveMessage(int operation, Envelope envelope, BTXMessage message, object correlations, Context context, Segment segment)
        {
            message.Load(envelope);
        }

        public void Close(Context context, Segment segment)
        {
        }
    }
}
