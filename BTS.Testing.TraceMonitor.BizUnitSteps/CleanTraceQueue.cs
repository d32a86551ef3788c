/*
 * Empties an MSMQ queue as a BizUnit test step by removing every message currently on it. The XML
 * overload reads QueuePath and then chains through Execute(Context) to the parameterless Execute,
 * which does the work.
 */
using System;
using System.Xml;
using BizUnit;
using BizUnit.BizUnitOM;
using System.Messaging;

namespace BTS.Testing.TraceMonitor.BizUnitSteps
{
    public class CleanTraceQueue : ITestStepOM
    {
        #region Properties

        public string QueuePath { get; set; }

        #endregion
        
        #region ITestStepOM Members

        public void Execute(XmlNode testConfig, Context context)
        {
            this.QueuePath = context.ReadConfigAsString(testConfig, "QueuePath");

            this.Execute(context);
        }

        public void Execute(Context context)
        {
            this.Execute();
        }

        public void Execute()
        {
            // A missing queue fails the step here, and the exception message includes the queue
            // path.
            if (!MessageQueue.Exists(this.QueuePath))
            {
                throw new ApplicationException(string.Format("The queue {0} does not exist", this.QueuePath));
            }

            MessageQueue queue = new MessageQueue(this.QueuePath);
            queue.Purge();
        }

        public void Validate(Context context)
        {
            return;
        }


        #endregion
    }
}
