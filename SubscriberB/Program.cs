/*
 * Starts an NServiceBus endpoint that receives RFID messages and prints each message's data and ID
 * to the console. Main builds the bus from scanned assemblies, loads the handlers it finds and
 * then blocks on console input while the bus delivers messages to RFIDMessageHandler.
 */
namespace SubscriberB
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using NServiceBus;
    using NServiceBus.Saga;
    using NServiceBus.Unicast.Subscriptions.Msmq;
    using NServiceBus.Unicast.Subscriptions;
    using System.Reflection;
    using Acme.RFID.NSB.Interfaces;
    using NServiceBus.Unicast.Transport;

    class Program
    {
        /// <summary>
        /// Assigned only in Main, once the bus has started.
        /// </summary>
        internal static IBus Bus;

        static void Main(string[] args)
        {
            // These assemblies are scanned for message types and handlers; including this assembly
            // is what lets LoadMessageHandlers find RFIDMessageHandler.
            var assemblies = new List<Assembly>();
            assemblies.Add(typeof(Program).Assembly);    
            assemblies.Add(typeof(IRfidMessage).Assembly);
            assemblies.Add(typeof(IMessage).Assembly);
            assemblies.Add(typeof(CompletionMessage).Assembly);
      
            // PurgeOnStartup(false) leaves messages already in the queue at startup so they are
            // still processed.
            Bus = Configure.With(assemblies)
                .DefaultBuilder()
                .XmlSerializer()
                .MsmqSubscriptionStorage()
                .MsmqTransport().IsTransactional(false).PurgeOnStartup(false)
                .UnicastBus()
                .ImpersonateSender(false)
                .LoadMessageHandlers()
                .CreateBus()
                .Start();

            Console.WriteLine("Application waiting to recieve messages");
            // Blocks the main thread so the process keeps receiving messages until a key is read.
            Console.Read();
        }
    }


    public class RFIDMessageHandler : IMessageHandler<IRfidMessage>
    {
        /// <summary>
        /// Each line is hex-encoded so the raw Data and ID bytes print as readable text.
        /// </summary>
        public void Handle(IRfidMessage message)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("data :{0}\r\n", Microsoft.SensorServices.Rfid.Utilities.HexUtilities.HexEncode(message.Data));
            builder.AppendFormat("id :{0}\r\n", Microsoft.SensorServices.Rfid.Utilities.HexUtilities.HexEncode(message.ID));

            Console.WriteLine(builder.ToString());
        }
    }
}
