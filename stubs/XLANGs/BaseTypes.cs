// Stand-in for the BizTalk orchestration engine: the attributes and enums that compiled
// orchestrations, messages and schemas carry. Only the values the engine reads are kept.
namespace Microsoft.XLANGs.BaseTypes
{
    using System;

    public enum EXLangSAccess { ePublic, eInternal }

    public enum EXLangSMessageInfo { eThirdKind }

    public enum EXLangSServiceInfo { eNone }

    [Flags]
    public enum EXLangSParameter { ePM_1 = 1, eImplements = 2 }

    public enum EXLangSCallCompensationInfo { UNKNOWN }

    public enum Polarity { implements }

    public abstract class XLANGPart
    {
        internal abstract void Load(string xml);
    }

    /// <summary>
    /// The schema type of each part, and the message type (namespace#root) that it takes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MessageTypeAttribute : Attribute
    {
        public MessageTypeAttribute(EXLangSAccess access, EXLangSMessageInfo info, string name, Type[] schemaTypes, string[] partNames, Type[] partTypes, int bodyPartIndex, string messageType)
        {
            this.SchemaTypes = schemaTypes;
            this.MessageType = messageType;
        }

        public Type[] SchemaTypes { get; private set; }

        public string MessageType { get; private set; }
    }

    /// <summary>
    /// A promoted field of a schema: its name, type and XPath in the document.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class DistinguishedFieldAttribute : Attribute
    {
        public DistinguishedFieldAttribute(Type type, string name, string xpath)
        {
            this.Type = type;
            this.Name = name;
            this.XPath = xpath;
        }

        public Type Type { get; private set; }

        public string Name { get; private set; }

        public string XPath { get; private set; }
    }

    /// <summary>
    /// The receive of an orchestration; with activation set, a message on it starts an instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class StaticSubscriptionAttribute : Attribute
    {
        public StaticSubscriptionAttribute(int portIndex, string portName, string operationName, int correlationIndex, int convoyIndex, bool activation)
        {
            this.PortName = portName;
            this.OperationName = operationName;
            this.Activation = activation;
        }

        public string PortName { get; private set; }

        public string OperationName { get; private set; }

        public bool Activation { get; private set; }
    }

    public sealed class BPELExportableAttribute : Attribute
    {
        public BPELExportableAttribute(bool exportable) { }
    }

    public sealed class ServiceAttribute : Attribute
    {
        public ServiceAttribute(EXLangSAccess access, EXLangSServiceInfo info) { }
    }

    public sealed class ServiceCallTreeAttribute : Attribute
    {
        public ServiceCallTreeAttribute(Type[] invoked, Type[] called, Type[] execed) { }
    }

    public sealed class ServicePortsAttribute : Attribute
    {
        public ServicePortsAttribute(EXLangSParameter[] flags, Type[] portTypes, string[] names, Type[] callbacks) { }
    }

    public sealed class PortAttribute : Attribute
    {
        public PortAttribute(EXLangSParameter flags) { }
    }

    public sealed class DirectBindingAttribute : Attribute
    {
    }

    public sealed class CallCompensationAttribute : Attribute
    {
        public CallCompensationAttribute(EXLangSCallCompensationInfo info, string[] calledScopes, string[] calledServices) { }
    }
}

namespace Microsoft.XLANGs.RuntimeTypes
{
    using System;
    using System.Collections.Generic;

    [Flags]
    public enum Operation { Start = 1, End = 2, Body = 4, Receive = 8, Expression = 16, If = 32 }

    /// <summary>
    /// A tracking location; tracking is not kept here.
    /// </summary>
    public class Location
    {
        public Location(int index, string shapeId, int segment, bool start) { }
    }

    public class EventData
    {
        public EventData(Operation operation) { }

        public IList<object> Messages { get; } = new List<object>();

        public string PortName { get; set; }
    }
}
