/*
 * A BizUnit test step that closes an application started earlier in the test, identified by a
 * logical id. The real process id is read from the context key "LogicalProcessId_" plus that id,
 * so an earlier step must have stored it there. The XML entry point reads the id, validates it,
 * and then closes the window.
 */
namespace BizUnit.UIAutomation
{
    using System;
    using System.Xml;
    using System.Security.Principal;
    using BizUnit;
    using System.Diagnostics;
    using BizUnit.UIAutomation.Core;

    public class ShutdownApplicationStep: BizUnit.BizUnitOM.ITestStepOM
    {
        private string logicalProcessId;
        public string LogicalProcessId
        {
            set { this.logicalProcessId = value; }
        }


        public void Execute(Context context)
        {
            string processId = context.GetValue("LogicalProcessId_" + this.logicalProcessId);            
            // Int32.Parse throws on a non-numeric value, and GetProcessById throws when no process
            // has that id.
            Process process = Process.GetProcessById(Int32.Parse(processId));
            // CloseMainWindow only asks the main window to close and does not wait. Close then
            // releases this Process object without ending the process.
            process.CloseMainWindow();
            process.Close(); 
        }

        public void Validate(Context context)
        {
            if (string.IsNullOrEmpty(this.logicalProcessId))
            {
                throw new PropertyNullException("LogicalProcessId");
            } 
        }

        public void Execute(XmlNode testConfig, Context context)
        {
            this.logicalProcessId = context.ReadConfigAsString(testConfig, "LogicalProcessId");
            this.Validate(context);
            this.Execute(context);
        }
    }
}
