// Stand-in for BizUnit: runs a test case file's setup, execution and cleanup steps in order.
namespace BizUnit
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml;

    public class BizUnit
    {
        private readonly XmlDocument testCase = new XmlDocument();
        private readonly Context context = new Context();

        public BizUnit(string testCasePath)
        {
            this.testCase.Load(testCasePath);
        }

        /// <summary>
        /// Cleanup always runs; the first failing step's exception is rethrown after it.
        /// </summary>
        public void RunTest()
        {
            XmlElement root = this.testCase.DocumentElement;
            Console.WriteLine("Test case: {0}", root.GetAttribute("testName"));
            Exception failure = RunStage(root, "TestSetup") ?? RunStage(root, "TestExecution");
            Exception cleanupFailure = RunStage(root, "TestCleanup");
            failure = failure ?? cleanupFailure;
            if (failure != null)
            {
                Console.WriteLine("Test case FAILED: {0}", failure.Message);
                throw failure;
            }
            Console.WriteLine("Test case PASSED");
        }

        /// <summary>
        /// Runs the stage's steps in order up to the first failure, and returns that exception.
        /// </summary>
        private Exception RunStage(XmlElement root, string stage)
        {
            foreach (XmlElement step in root.SelectNodes(stage + "/TestStep"))
            {
                string typeName = step.GetAttribute("typeName");
                Console.WriteLine("{0}: {1}", stage, typeName);
                try
                {
                    string assemblyPath = step.GetAttribute("assemblyPath");
                    Assembly assembly = string.IsNullOrEmpty(assemblyPath)
                        ? typeof(BizUnit).Assembly
                        : Assembly.LoadFrom(Path.GetFullPath(assemblyPath));
                    ITestStep instance = (ITestStep)Activator.CreateInstance(assembly.GetType(typeName, true));
                    instance.Execute(step, this.context);
                }
                catch (Exception exception)
                {
                    Exception cause = exception is TargetInvocationException ? exception.InnerException : exception;
                    Console.WriteLine("{0} failed: {1}", typeName, cause.Message);
                    return cause;
                }
            }
            return null;
        }
    }
}
