// Stand-in for the older BizUnit assembly: the same test case runner under its older name, in an
// assembly without the BizUnit namespace, as callers of that name compile against.
namespace Microsoft.Services.BizTalkApplicationFramework.BizUnit
{
    /// <summary>
    /// The runner under its older name.
    /// </summary>
    public class BizUnit
    {
        private readonly global::BizUnit.BizUnit runner;

        public BizUnit(string testCasePath)
        {
            this.runner = new global::BizUnit.BizUnit(testCasePath);
        }

        public void RunTest()
        {
            this.runner.RunTest();
        }
    }
}
