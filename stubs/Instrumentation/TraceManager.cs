// Stand-in for the BizTalk CAT instrumentation framework's TraceManager: each trace call is an
// event of the current realtime trace session, and is dropped when no session is started.
namespace Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation
{
    using System;

    public static class TraceManager
    {
        public static ComponentTracer WorkflowComponent { get; } = new ComponentTracer();

        public static ComponentTracer CustomComponent { get; } = new ComponentTracer();
    }

    public class ComponentTracer
    {
        /// <summary>
        /// Returns the token that marks this entry.
        /// </summary>
        public Guid TraceIn()
        {
            Guid token = Guid.NewGuid();
            RealtimeTraceSession.Write("TraceIn " + token);
            return token;
        }

        public void TraceInfo(string message)
        {
            RealtimeTraceSession.Write(message);
        }

        public void TraceOut()
        {
            RealtimeTraceSession.Write("TraceOut");
        }
    }
}
