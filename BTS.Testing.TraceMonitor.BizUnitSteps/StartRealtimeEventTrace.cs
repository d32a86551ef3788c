/*
 * Launches the external trace tool, then calls Start on it through the TraceControlService WCF
 * client. TraceToolPath comes from the step XML or is set directly. The parameterless Execute
 * checks the path and runs the tool with its own folder as working directory before making the
 * service call.
 */
using System;
using BizUnit;
using BizUnit.BizUnitOM;
using System.Xml;
using System.Diagnostics;
using System.IO;
using BTS.Testing.TraceMonitor.BizUnitSteps.TraceControlAgent;

namespace BTS.Testing.TraceMonitor.BizUnitSteps
{
    public class StartRealtimeEventTrace : ITestStepOM
    {
        #region Properties

        public string TraceToolPath { get; set; }

        #endregion

        #region ITestStepOM Members

        public void Execute(XmlNode testConfig, Context context)
        {
            this.TraceToolPath = context.ReadConfigAsString(testConfig, "TraceToolPath");

            this.Execute(context);
        }

        public void Execute(Context context)
        {
            this.Execute();
        }

        public void Execute()
        {
            // A null or empty path, or a path to a file that does not exist, fails the step before
            // any process starts.
            if (string.IsNullOrEmpty(this.TraceToolPath) || !File.Exists(this.TraceToolPath))
            {
                throw new ApplicationException("Please supply a valid path to the trace tool");
            }

            // Kick off the trace monitor
            Process traceProcess = new Process();
            
            ProcessStartInfo traceStartInfo = new ProcessStartInfo()
            {
                FileName = this.TraceToolPath,
                WorkingDirectory = Path.GetDirectoryName(this.TraceToolPath)
            };

            traceProcess.StartInfo = traceStartInfo;
            traceProcess.Start();
            // Only the handle is released; the tool runs on.
            traceProcess.Dispose();

            TraceControlServiceClient serviceClient = new TraceControlServiceClient();
            try
            {
                serviceClient.Start();
                serviceClient.Close();
            }
            catch
            {
                // On failure the client is aborted, not closed, because closing a faulted WCF
                // channel throws again and would hide the first error. The original exception is
                // then rethrown.
                serviceClient.Abort();
                throw;
            }
        }

        public void Validate(Context context)
        {
            return;
        }


        #endregion
    }
}
