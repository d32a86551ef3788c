/*
 * Fails a BizUnit test unless the message at the head of the queue matches RegEx. Properties come
 * from the step XML or are set directly, and pass through the Execute overloads into
 * EventTraceManager.PeekForNextEvent. A false result becomes an exception.
 */
using System;
using BizUnit;
using BizUnit.BizUnitOM;
using System.Xml;
using BTS.Testing.TraceMonitor.BizUnitSteps;
using BTS.Testing.TraceMonitor.BizUnitSteps.Helpers;

namespace BTS.Testing.TraceMonitor.BizUnitSteps
{
    public class PollForNextEvent : ITestStepOM
    {
        #region Properties

        public string RegEx { get; set; }
        public bool IncludeBodyCompare { get; set; }
        public int TimeoutSeconds { get; set; }
        public bool DeleteAfterFound { get; set; }
        public string QueuePath { get; set; }

        #endregion

        #region ITestStepOM Members

        public void Execute(XmlNode testConfig, Context context)
        {
            this.RegEx = context.ReadConfigAsString(testConfig, "RegEx");
            this.IncludeBodyCompare = context.ReadConfigAsBool(testConfig, "IncludeBodyCompare");
            this.TimeoutSeconds = context.ReadConfigAsInt32(testConfig, "TimeoutSeconds");
            this.DeleteAfterFound = context.ReadConfigAsBool(testConfig, "DeleteAfterFound");
            this.QueuePath = context.ReadConfigAsString(testConfig, "QueuePath");

            this.Execute(context);
        }

        public void Execute(Context context)
        {
            this.Execute();
        }

        public void Execute()
        {
            // Only the head message is checked. PeekForNextEvent waits up to TimeoutSeconds for it
            // and reports an IOTimeout as not found. It removes the message only if it matched and
            // DeleteAfterFound is set. A non-matching head fails the step even when a later
            // message would match.
            bool found = EventTraceManager.PeekForNextEvent(this.RegEx, this.IncludeBodyCompare, this.TimeoutSeconds, this.DeleteAfterFound, this.QueuePath);

            if (!found)
            {
                throw new ApplicationException("The event has not been found");
            }
        } 

        public void Validate(Context context)
        {
            return;
        }


        #endregion
    }
}
