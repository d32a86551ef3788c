/*
 * Adapts a TagReadEvent to IRfidMessage so that it can be published as an NServiceBus message.
 * Each getter reads straight from the wrapped event on every access, so the message reflects the
 * event's current state when it is serialized.
 */
using System;
using System.Collections.Generic;
using Acme.RFID.NSB.Interfaces;
using Microsoft.SensorServices.Rfid;

namespace Acme
{
    namespace RFID
    {
        namespace NSB
        {
            namespace Publisher
            {
                public class RFIDMessage : IRfidMessage, NServiceBus.IMessage
                {
                    /// <summary>
                    /// Holds a reference to the event rather than a copy of its values.
                    /// </summary>
                    private TagReadEvent _TagReadEvent;

                    public RFIDMessage(TagReadEvent tagReadEvent)
                    {
                        this._TagReadEvent = tagReadEvent;
                    }

                    #region IRfidMessage Members

                    public string DeviceName
                    {
                        get { return _TagReadEvent.DeviceName; }
                        set { throw new NotImplementedException(); }
                    }

                    public string Source
                    {
                        get { return _TagReadEvent.Source; }
                        set { throw new NotImplementedException(); }
                    }

                    public byte[] Data
                    {
                        // The tag data and ID come from the event's GetData and GetId calls each
                        // time they are read.
                        get { return _TagReadEvent.GetData(); }
                        set { throw new NotImplementedException(); }
                    }

                    public byte[] ID
                    {
                        get { return _TagReadEvent.GetId(); }
                        set { throw new NotImplementedException(); }
                    }

                    public Dictionary<string, object> Properties
                    {
                        get
                        {
                            // Each read builds a new dictionary from the event's vendor-specific
                            // data, so changing the returned dictionary does not change the event.
                            Dictionary<string, object> dict = new Dictionary<string, object>();
                            foreach (KeyValuePair<string, object> item in _TagReadEvent.VendorSpecificData)
                            {
                                dict.Add(item.Key, item.Value);
                            }
                            return dict;
                        }
                        set
                        {
                            throw new NotImplementedException();
                        }
                    }

                    #endregion
                }
            }
        }
    }
}
