// Stand-in for the BizTalk orchestration engine (Microsoft.XLANGs.Core): segments, contexts,
// ports, subscriptions and message parts, enough to run a compiled orchestration to its end.
namespace Microsoft.XLANGs.Core
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;
    using Microsoft.BizTalk.XLANGs.BTXEngine;
    using Microsoft.XLANGs.BaseTypes;

    [Flags]
    public enum StopConditions { Completed = 1, Paused = 2, Blocked = 4, InBreakpoint = 8 }

    /// <summary>
    /// One resumable piece of a service: its code is called again until it completes, and
    /// carries on from Progress.
    /// </summary>
    public class Segment
    {
        public delegate StopConditions SegmentCode(StopConditions stopOn);

        public Segment(SegmentCode code, int index, int contextIndex, int progressIndex)
        {
            this.Code = code;
            this.ContextIndex = contextIndex;
        }

        public SegmentCode Code { get; private set; }

        public int ContextIndex { get; private set; }

        public int Progress { get; set; }

        public bool Started { get; private set; }

        public bool Done { get; private set; }

        /// <summary>
        /// Set once a segment that this one started has finished.
        /// </summary>
        public bool PredecessorsDone { get; private set; }

        public void Start()
        {
            this.Started = true;
        }

        public void SegmentDone()
        {
            this.Done = true;
        }

        public void PredecessorDone(Service service)
        {
            this.PredecessorsDone = true;
        }
    }

    public interface IStateManager
    {
        object TrackDataStream { get; }
    }

    /// <summary>
    /// A scope's state and its error handling. The messages it holds need no releasing here.
    /// </summary>
    public abstract class Context : IStateManager
    {
        protected Service _service;

        protected Context(Service service, string name)
        {
            this._service = service;
        }

        public abstract int Index { get; }

        public virtual bool CombineParentCommit
        {
            get { return false; }
        }

        public abstract Segment InitialSegment { get; }

        public abstract Segment FinalSegment { get; }

        public abstract int CompensationSegment { get; }

        public bool PrologueCompleted { get; set; }

        public object TrackDataStream
        {
            get { return null; }
        }

        /// <summary>
        /// Called when the scope's code throws; true when the error is handled here.
        /// </summary>
        public abstract bool OnError();

        public void RefMessage(BTXMessage message)
        {
        }

        public void UnrefMessage(BTXMessage message)
        {
        }

        public void Finally()
        {
        }

        public bool CleanupAndPrepareToCommit(Segment segment)
        {
            return true;
        }

        public void OnCommit()
        {
        }
    }

    public abstract class ServiceContext : Context
    {
        protected ServiceContext(Service service, string name) : base(service, name) { }
    }

    public abstract class ExceptionHandlingContext : Context
    {
        protected ExceptionHandlingContext(Service service, string name) : base(service, name) { }
    }

    /// <summary>
    /// A service instance: its segments and scopes, stepped until its first segment is done.
    /// </summary>
    public abstract class Service
    {
        public Segment[] _segments;
        public IStateManager[] _stateMgrs;
        public ServiceContext _rootContext;
        public long _Locks;

        public abstract Guid ServiceId { get; }

        protected abstract Guid[] ActivationSubGuids { get; set; }

        protected abstract object StaleStateLock { get; }

        protected abstract bool HasActivation { get; }

        public abstract string odXml { get; }

        public abstract CorrelationType[] CorrelationTypes { get; }

        public abstract Guid[] ConvoySetGuids { get; set; }

        public abstract PortInfo[] PortInformation { get; }

        public abstract RuntimeTypes.Location[] EventLocations { get; }

        public abstract int[][] ProgressLocations { get; }

        protected bool IsDebugged
        {
            get { return false; }
        }

        /// <summary>
        /// Gives the type its activation subscription once the segments and scopes are in place.
        /// </summary>
        protected void FinalConstruct()
        {
            lock (this.StaleStateLock)
            {
                if (this.HasActivation && this.ActivationSubGuids == null)
                    this.ActivationSubGuids = new Guid[] { HashHelper.HashPort(this.GetType(), "activation") };
            }
        }

        protected bool PreProgressInc(Segment segment, Context context, int progress)
        {
            segment.Progress = progress;
            return true;
        }

        protected bool PostProgressInc(Segment segment, Context context, int progress)
        {
            segment.Progress = progress;
            return true;
        }

        /// <summary>
        /// Steps every started segment in turn until the first one is done. A segment that throws
        /// gets its scope's OnError, and the exception ends the run unless that handles it.
        /// </summary>
        public void Run()
        {
            this._segments[0].Start();
            while (!this._segments[0].Done)
            {
                bool moved = false;
                foreach (Segment segment in this._segments.Where(s => s.Started && !s.Done))
                {
                    int progress = segment.Progress;
                    try
                    {
                        segment.Code(StopConditions.Paused);
                    }
                    catch (Exception) when (!((Context)this._stateMgrs[segment.ContextIndex]).OnError())
                    {
                        throw;
                    }
                    moved |= segment.Done || segment.Progress != progress;
                }
                if (!moved)
                    throw new InvalidOperationException("The service instance is blocked");
            }
        }
    }

    public class CorrelationType
    {
    }

    public sealed class UserVariableAttribute : Attribute
    {
        public UserVariableAttribute(string name) { }
    }

    public class OperationInfo
    {
        public OperationInfo(string name, Type messageType)
        {
            this.Name = name;
            this.MessageType = messageType;
        }

        public string Name { get; private set; }

        public Type MessageType { get; private set; }
    }

    public class PortInfo
    {
        public PortInfo(OperationInfo[] operations, FieldInfo field, Polarity polarity, bool isWebPort, Guid portId, Type callback)
        {
            this.Operations = operations;
            this.Name = field.Name;
        }

        public OperationInfo[] Operations { get; private set; }

        public string Name { get; private set; }
    }

    public static class HashHelper
    {
        public static Guid HashServiceType(Type type)
        {
            return Hash(type.AssemblyQualifiedName);
        }

        public static Guid HashPort(Type type, string portName)
        {
            return Hash(type.AssemblyQualifiedName + "/" + portName);
        }

        private static Guid Hash(string text)
        {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }
    }

    /// <summary>
    /// A received message: its type (namespace#root) and its XML.
    /// </summary>
    public class Envelope
    {
        public Envelope(string body)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(body);
            this.MessageType = document.DocumentElement.NamespaceURI + "#" + document.DocumentElement.LocalName;
            this.Body = body;
        }

        public string MessageType { get; private set; }

        public string Body { get; private set; }
    }

    /// <summary>
    /// The activation subscription of a service: it hands the service the messages of its session.
    /// </summary>
    public class SubscriptionWrapper
    {
        private readonly BTXService service;

        public SubscriptionWrapper(Guid subscriptionId, BTXPortBase port, Service service)
        {
            this.service = (BTXService)service;
        }

        public SubscriptionWrapper getSubscription(Service service)
        {
            return this;
        }

        internal Envelope Next()
        {
            return this.service.Session.Messages.Count > 0 ? this.service.Session.Messages.Dequeue() : null;
        }
    }

    /// <summary>
    /// A message part: an XML document, read through its schema's distinguished fields.
    /// </summary>
    public abstract class Part : XLANGPart
    {
        private readonly BTXMessage message;
        private readonly int index;
        private XmlDocument document;

        protected Part(BTXMessage message, string name, int index)
        {
            this.message = message;
            this.index = index;
        }

        internal override void Load(string xml)
        {
            this.document = new XmlDocument();
            this.document.LoadXml(xml);
        }

        /// <summary>
        /// The field's value converted to its declared type, or null when the document lacks it.
        /// </summary>
        public object GetDistinguishedField(string name)
        {
            Type schema = this.message.GetType().GetCustomAttribute<MessageTypeAttribute>().SchemaTypes[this.index];
            DistinguishedFieldAttribute field = schema.GetCustomAttributes<DistinguishedFieldAttribute>().First(f => f.Name == name);
            XmlNode node = this.document.SelectSingleNode(field.XPath);
            return node == null ? null : Convert.ChangeType(node.InnerText, field.Type, CultureInfo.InvariantCulture);
        }
    }
}
