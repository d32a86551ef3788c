using Microsoft.VisualStudio.TestTools.UnitTesting;
using BizUnit;


namespace Acme.BizUnit.Tests
{
    /// <summary>
    ///This is a test class for UnitTest1()
    /// </summary>
    [TestClass()]
    public class UnitTest1
    {
        /// <summary>
        ///A test for Branch1
        /// </summary>
        [TestMethod()]
        public void Branch1Test()
        {
            // The path is relative to the working directory when the test runs, so moving the test
            // project or running the tests from a different folder breaks it.
            var bizunit = new global::BizUnit.BizUnit("..\\..\\..\\Acme.BizUnit.Tests\\TestCase.xml");
            bizunit.RunTest();

        }

        /// <summary>
        ///A test for Branch2
        /// </summary>
        [TestMethod()]
        public void Branch2Test()
        {
            // Same layout as Branch1, but this one runs the TestCase2.xml scenario.
            var bizunit = new global::BizUnit.BizUnit("..\\..\\..\\Acme.BizUnit.Tests\\TestCase2.xml");
            bizunit.RunTest();
        }
    }
}
