/*
 * Runs four independent NUnit tests, each handing a different XML test-case file to a new BizUnit
 * instance and calling RunTest; any exception it throws fails that test.
 */
using Microsoft.Services.BizTalkApplicationFramework.BizUnit;
using NUnit.Framework;

namespace TestFramework.SampleTests.FunctionalTests
{
    [TestFixture]
    public class HTTPInterfaceBVTs
    {
        [Test]
        public void HTTP_01_Orch1()
        {
            BizUnit bizUnit = new BizUnit(@".\TestCases\HTTP_01_Orch1.xml");
            bizUnit.RunTest();
        }

        [Test]
        public void HTTP_02_Orch2()
        {
            BizUnit bizUnit = new BizUnit(@".\TestCases\HTTP_02_Orch2.xml");
            bizUnit.RunTest();
        }

        [Test]
        public void HTTP_03_Orch1_Negative()
        {
            BizUnit bizUnit = new BizUnit(@".\TestCases\HTTP_03_Orch1_Negative.xml");
            bizUnit.RunTest();
        }

        [Test]
        public void HTTP_04_Orch1_Negative()
        {
            // Each test builds its own BizUnit instance here rather than sharing one held by the
            // fixture.
            BizUnit bizUnit = new BizUnit(@".\TestCases\HTTP_04_Orch1_Negative.xml");
            bizUnit.RunTest();
        }

    }
}
