/*
 * Sets up an NServiceBus unicast bus over MSMQ with XML serialization and scans the listed
 * assemblies so LoadMessageHandlers registers RFIDMessageHandler. The process then stays alive,
 * and each IRfidMessage it receives has its Data and ID printed as hex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using Acme.RFID.NSB.Interfaces;

using NServiceBus;
using NServiceBus.Unicast.Transport;
using Microsoft.SensorServices.Rfid.Utilities;

namespace SubscriberA
{
    public class RFIDMessageHandler : IMessageHandler<IRfidMessage>
    {
        #region IMessageHandler<IRfidMessage> Members

        public void Handle(IRfidMessage message)
        {
            StringBuilder sb = new StringBuilder();
            // Data and ID are binary, so they are hex-encoded to print as readable text.
            sb.AppendFormat("data :{0}\r\n",HexUtilities.HexEncode(message.Data));
            sb.AppendFormat("id :{0}\r\n",HexUtilities.HexEncode(message.ID));
            Console.WriteLine(sb.ToString());
        }

        #endregion
    }


    class Program
    {
        internal static IBus Bus;
        static void Main(string[] args)
        {
            // Only types in these assemblies are scanned, so a message or handler type outside
            // them is not registered.
            List<Assembly> assemblies = new List<Assembly>();
            assemblies.Add(typeof(Program).Assembly);
            assemblies.Add(typeof(IRfidMessage).Assembly);
            assemblies.Add(typeof(IMessage).Assembly);
            assemblies.Add(typeof(CompletionMessage).Assembly);

            // PurgeOnStartup(false) keeps messages that were queued while this subscriber was not
            // running.
            Configure config = Configure.With(assemblies)
                .DefaultBuilder()
                .XmlSerializer()
                .MsmqSubscriptionStorage()
                .MsmqTransport()                    
                    .IsTransactional(false)
                    .PurgeOnStartup(false)
                .UnicastBus()
                    .ImpersonateSender(false)
                    .LoadMessageHandlers();
            // The started bus is kept in the static Bus field.
            Bus = config.CreateBus().Start();
            Console.WriteLine("Application A waiting to recieve messages");
            // Blocks on console input so the process, and with it the bus, keeps running.
            Console.Read();
        }
    }
}
