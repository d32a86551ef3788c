/*
 * Runs four NUnit tests that share no state; each passes one XML test-case file to BizUnit and
 * calls RunTest, so the steps being tested live in those files.
 */
using Microsoft.Services.BizTalkApplicationFramework.BizUnit;
using NUnit.Framework;

namespace TestFramework.SampleTests.FunctionalTests
{
    [TestFixture]
    public class FileInterfaceBVTs
    {
        [Test]
        public void FILE_01_Orch1()
        {
            // The relative path resolves against the working directory, so the TestCases folder
            // must be found there when NUnit runs.
            BizUnit bizUnit = new BizUnit(@".\TestCases\FILE_01_Orch1.xml");
            bizUnit.RunTest();
        }

        [Test]
        public void FILE_02_Orch1_Negative()
        {
            BizUnit bizUnit = new BizUnit(@".\TestCases\FILE_02_Orch1_Negative.xml");
            bizUnit.RunTest();
        }

        [Test]
        public void FILE_03_Orch1_Negative()
        {
            BizUnit bizUnit = new BizUnit(@".\TestCases\FILE_03_Orch1_Negative.xml");
            bizUnit.RunTest();
        }

        [Test]
        public void FILE_04_Orch2()
        {
            BizUnit bizUnit = new BizUnit(@".\TestCases\FILE_04_Orch2.xml");
            bizUnit.RunTest();
        }

    }
}
