// Example: does the RFID process's part for the NSBEventPublisher event handler. It takes the
// handler's parameters (settings, else the metadata's defaults), calls Init, then turns each tag
// given as ID:DATA[:key=value...] (ID and DATA in hex) into a TagReadEvent for the handler's
// [RfidEventHandlerMethod] method, which publishes it on the bus.
namespace RfidHost
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Remoting.Metadata.W3cXsd2001;
    using Acme.RFID.NSB.Publisher;
    using Microsoft.SensorServices.Rfid;

    public class Program
    {
        public static void Main(string[] args)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            foreach (KeyValuePair<string, RfidEventHandlerParameterMetadata> parameter in NSBEventPublisher.GetEventHandlerMetadata(false).Parameters)
            {
                string setting = ConfigurationManager.AppSettings[parameter.Key];
                object value = setting != null ? Convert.ChangeType(setting, parameter.Value.Type) : parameter.Value.DefaultValue;
                if (value != null)
                    parameters.Add(parameter.Key, value);
            }

            NSBEventPublisher handler = new NSBEventPublisher();
            handler.Init(parameters, new RfidProcessContext("RfidHost"));
            MethodInfo handlerMethod = typeof(NSBEventPublisher).GetMethods().Single(m => m.IsDefined(typeof(RfidEventHandlerMethodAttribute)));

            foreach (string tag in args)
            {
                string[] parts = tag.Split(':');
                Dictionary<string, object> vendorData = parts.Skip(2).Select(p => p.Split('=')).ToDictionary(p => p[0], p => (object)p[1]);
                TagReadEvent tagRead = new TagReadEvent(SoapHexBinary.Parse(parts[0]).Value, SoapHexBinary.Parse(parts[1]).Value, "RfidHost", "Antenna1", vendorData);
                handlerMethod.Invoke(handler, new object[] { tagRead });
                Console.WriteLine("Published tag {0}", parts[0]);
            }
        }
    }
}
