/*
 * Writes one informational trace entry through TraceManager.CustomComponent as a BizUnit test
 * step. TraceMessage is read from the step XML or set directly, then passed on through the Execute
 * overloads.
 */
using System.Xml;
using BizUnit;
using BizUnit.BizUnitOM;
using Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation;

namespace BTS.Testing.TraceMonitor.BizUnitSteps
{
    public class ExampleTraceStep : ITestStepOM
    {
        #region Properties

        public string TraceMessage { get; set; }

        #endregion

        #region ITestStepOM Members

        public void Execute(XmlNode testConfig, Context context)
        {
            this.TraceMessage = context.ReadConfigAsString(testConfig, "TraceMessage");

            this.Execute(context);
        }

        public void Execute(Context context)
        {
            this.Execute();
        }

        public void Execute()
        {
            // TraceMessage is passed through as it is, with no check here for null or empty text.
            TraceManager.CustomComponent.TraceInfo(this.TraceMessage);
        }

        public void Validate(Context context)
        {
            return;
        }


        #endregion
    }
}
