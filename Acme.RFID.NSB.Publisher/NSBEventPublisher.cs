/*
 * Publishes each RFID tag read event as a message on an NServiceBus bus. Init logs the parameters
 * it gets, reads the three queue names and calls ServiceBusSingleton.Configure, which builds and
 * starts one process-wide bus. PublishConfiguration supplies that bus with its MSMQ subscription,
 * transport and error queue settings. ProcessTagReadEvent then wraps each TagReadEvent in an
 * RFIDMessage, publishes it through ServiceBusSingleton.Instance and returns the event unchanged.
 * The bus and the logger are static, so the first handler instance to initialize sets the queues
 * and log level for all later instances.
 */
using System;
using System.Collections.Generic;
using Microsoft.SensorServices.Rfid;
using Microsoft.SensorServices.Rfid.Utilities;

namespace Acme
{
    namespace RFID
    {
        namespace NSB
        {
            namespace Publisher
            {
                public class ServiceBusSingleton
                {
                    /// <summary>
                    /// Guards bus creation so that two handlers initializing at once cannot both
                    /// build a bus.
                    /// </summary>
                    private static object _MyLock = new object();
                    private static NServiceBus.IBus _Bus = null;

                    public static void Configure(string subscriptionQueue, string transportQueue, string errorQueue)
                    {
                        // The check outside the lock skips locking once the bus exists, and the
                        // second check inside the lock catches a thread that finished building
                        // while this one waited. Because of this, later calls with different queue
                        // names are ignored and the first names stay in force.
                        if (_Bus != null)
                            return;

                        lock (_MyLock)
                        {
                            if (_Bus != null)
                                return;

                            // These assemblies are scanned for message types, so the bus knows
                            // IRfidMessage and RFIDMessage as well as its own internal messages.
                            List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>();
                            assemblies.Add(typeof(Acme.RFID.NSB.Interfaces.IRfidMessage).Assembly);
                            assemblies.Add(typeof(RFIDMessage).Assembly);
                            assemblies.Add(typeof(NServiceBus.IMessage).Assembly);
                            assemblies.Add(typeof(NServiceBus.Unicast.Transport.CompletionMessage).Assembly);

                            // Settings come from PublishConfiguration instead of the application
                            // config file, with transactional MSMQ transport and XML serialization
                            // of the published message.
                            NServiceBus.Configure c = NServiceBus.Configure.With(assemblies.ToArray())
                                .CustomConfigurationSource(new PublishConfiguration(subscriptionQueue, transportQueue, errorQueue))
                                .DefaultBuilder()
                                .XmlSerializer()
                                .MsmqSubscriptionStorage()
                                .MsmqTransport()
                                                .IsTransactional(true)
                                                .PurgeOnStartup(false)
                                .UnicastBus()
                                .ImpersonateSender(false);

                            _Bus = c.CreateBus().Start();
                        }
                    }

                    /// <summary>
                    /// Stays null until Configure has run, so Init must run before
                    /// ProcessTagReadEvent publishes anything.
                    /// </summary>
                    public static NServiceBus.IBus Instance { get { return _Bus; } }
                }

                public class NSBEventPublisher : RfidEventHandlerBase
                {
                    private bool _LogRequired;
                    private Level _LogLevel;
                    /// <summary>
                    /// Static and shared by all instances, so InitializeLog sets it up only once.
                    /// </summary>
                    private static ILogger _Logger;

                    [RfidEventHandlerMethod]
                    public TagReadEvent ProcessTagReadEvent(TagReadEvent tagReadEvent)
                    {
                        RFIDMessage message = new RFIDMessage(tagReadEvent);
                        // Publishing under the IRfidMessage interface type lets subscribers to
                        // that interface receive the message. The XML serializer reads its values
                        // through the RFIDMessage getters.
                        ServiceBusSingleton.Instance.Publish<Acme.RFID.NSB.Interfaces.IRfidMessage>(message);
                        // The event is returned unchanged so that it continues down the process
                        // pipeline.
                        return tagReadEvent;
                    }

                    public override void Init(Dictionary<string, object> parameters, RfidProcessContext container)
                    {
                        InitializeLog(container);
                        _Logger.Info(string.Format("No parameters: {0}", parameters.Count.ToString()));
                        foreach (KeyValuePair<string, object> parameter in parameters)
                        {
                            _Logger.Info(string.Format("Key={0}", parameter.Key));
                        }

                        // Optional: if LoggingEnabled is absent it takes the metadata's default of
                        // false. A non-bool value throws InvalidCastException.
                        _LogRequired = parameters.ContainsKey("LoggingEnabled") && (bool)parameters["LoggingEnabled"];
                        // Each queue name is required: a missing key throws ApplicationException
                        // before the bus is configured.
                        string subscriptionQueue = GetProperty<string>("SubscriptionQueue", parameters);
                        string transportQueue = GetProperty<string>("TransportQueue", parameters);
                        string errorQueue = GetProperty<string>("ErrorQueue", parameters);

                        ServiceBusSingleton.Configure(subscriptionQueue, transportQueue, errorQueue);
                    }

                    public static RfidEventHandlerMetadata GetEventHandlerMetadata(bool vendorextensionalso)
                    {
                        Dictionary<string, RfidEventHandlerParameterMetadata> parameters = new Dictionary<string, RfidEventHandlerParameterMetadata>();
                        parameters.Add("SubscriptionQueue", new RfidEventHandlerParameterMetadata(typeof(string), "The queue for NSB subscriptions", null, true));
                        parameters.Add("TransportQueue", new RfidEventHandlerParameterMetadata(typeof(string), "The NSB transport queue", null, true));
                        parameters.Add("ErrorQueue", new RfidEventHandlerParameterMetadata(typeof(string), "The NSB error queue", null, true));
                        // The first three parameters are required strings with no default, while
                        // LoggingEnabled is an optional bool whose default is false.
                        parameters.Add("LoggingEnabled", new RfidEventHandlerParameterMetadata(typeof(bool), "Is logging turned on", false, false));
                        RfidEventHandlerMetadata metadata = new RfidEventHandlerMetadata("NSBEventPublisher", parameters);
                        return metadata;
                    }

                    private void InitializeLog(RfidProcessContext container)
                    {
                        if (_Logger != null)
                            return;

                        string className = this.GetType().Name;
                        _Logger = RfidProcessContext.GetLogger(className);
                        // The log level is copied from the logger of the hosting process, so it
                        // follows that process's setting as it stood at first initialization.
                        _Logger.CurrentLevel = RfidProcessContext.GetLogger(container.ProcessName).CurrentLevel;
                        _LogLevel = _Logger.CurrentLevel;
                        _Logger.Info("starting logging for {0}", className);
                    }

                    /// <summary>
                    /// Missing keys throw ApplicationException, a value of another type throws
                    /// InvalidCastException, and a null value comes back as null when T is string.
                    /// </summary>
                    private T GetProperty<T>(string key, Dictionary<string, object> properties)
                    {
                        if (!properties.ContainsKey(key))
                            throw new System.ApplicationException("The property " + key + " does not exist");
                        return (T)properties[key];
                    }

                }

                public class PublishConfiguration : NServiceBus.Config.ConfigurationSource.IConfigurationSource
                {
                    private string _SubscriptionQueue;
                    private string _TransportQueue;
                    private string _ErrorQueue;

                    public PublishConfiguration(string subscriptionQueue, string transportQueue, string errorQueue)
                    {
                        _SubscriptionQueue = subscriptionQueue;
                        _TransportQueue = transportQueue;
                        _ErrorQueue = errorQueue;
                    }

                    #region IConfigurationSource Members

                    /// <summary>
                    /// Builds a fresh settings object for each section that the bus asks for, and
                    /// returns null for any other section type.
                    /// </summary>
                    public T GetConfiguration<T>() where T : class
                    {
                        if (typeof(T) == typeof(NServiceBus.Config.MsmqSubscriptionStorageConfig))
                        {
                            NServiceBus.Config.MsmqSubscriptionStorageConfig config = new NServiceBus.Config.MsmqSubscriptionStorageConfig();
                            config.Queue = _SubscriptionQueue;
                            return config as T;
                        }
                        else if (typeof(T) == typeof(NServiceBus.Config.MsmqTransportConfig))
                        {
                            NServiceBus.Config.MsmqTransportConfig config = new NServiceBus.Config.MsmqTransportConfig();
                            config.InputQueue = _TransportQueue;
                            // A single worker thread handles input, and a message that keeps
                            // failing is retried up to five times before it moves to the error
                            // queue.
                            config.NumberOfWorkerThreads = 1;
                            config.MaxRetries = 5;
                            config.ErrorQueue = _ErrorQueue;
                            return config as T;
                        }
                        else if (typeof(T) == typeof(NServiceBus.Config.UnicastBusConfig))
                        {
                            NServiceBus.Config.UnicastBusConfig config = new NServiceBus.Config.UnicastBusConfig();
                            // The endpoint mapping list is empty because this endpoint only
                            // publishes. Subscribers are found through the subscription storage
                            // queue, not through these mappings.
                            config.MessageEndpointMappings = new NServiceBus.Config.MessageEndpointMappingCollection();
                            return config as T;
                        }

                        return null;
                    }

                    #endregion
                }

            }
        }
    }
}
