using System.Collections.Generic;

namespace Acme
{
    namespace RFID
    {
        namespace NSB
        {
            namespace Interfaces
            {
                /// <summary>
                /// One tag read, as published on the bus and received by the subscribers.
                /// </summary>
                public interface IRfidMessage : NServiceBus.IMessage
                {
                    string DeviceName { get; set; }

                    string Source { get; set; }

                    byte[] Data { get; set; }

                    byte[] ID { get; set; }

                    Dictionary<string, object> Properties { get; set; }
                }
            }
        }
    }
}
