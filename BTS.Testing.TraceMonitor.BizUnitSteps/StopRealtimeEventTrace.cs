/*
 * Stops tracing: it calls Stop on the trace control WCF service, then kills every running process
 * named by TraceMonitorProcessName. The XML overload reads no configuration.
 */
using BizUnit;
using BizUnit.BizUnitOM;
using System.Xml;
using System.Diagnostics;
using BTS.Testing.TraceMonitor.BizUnitSteps.TraceControlAgent;

namespace BTS.Testing.TraceMonitor.BizUnitSteps
{
    public class StopRealtimeEventTrace : ITestStepOM
    {
        public const string TraceMonitorProcessName = "BTS.Testing.TraceMonitor";

        #region ITestStepOM Members

        public void Execute(XmlNode testConfig, Context context)
        {
            this.Execute(context);
        }

        public void Execute(Context context)
        {
            this.Execute();
        }

        public void Execute()
        {
            // Stop the trace monitor
            TraceControlServiceClient serviceClient = new TraceControlServiceClient();
            try
            {
                // If Stop or Close throws, the client is aborted and the exception is rethrown, so
                // the process kill below never runs.
                serviceClient.Stop();
                serviceClient.Close();
            }
            catch
            {
                serviceClient.Abort();
                throw;
            }

            // To cover the States where the UI isn't loaded, we need to manually kill the Monitor's process
            Process[] tracingProcesses = Process.GetProcessesByName(StopRealtimeEventTrace.TraceMonitorProcessName);
            // When no process has that name, the array is empty and nothing is killed.
            foreach (Process process in tracingProcesses)
            {
                process.Kill();
            }
        }

        public void Validate(Context context)
        {
            return;
        }


        #endregion
    }
}
