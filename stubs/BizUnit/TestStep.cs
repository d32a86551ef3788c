// Stand-in for BizUnit: the contracts of a test step.
namespace BizUnit
{
    using System.Xml;

    /// <summary>
    /// A test step as the runner calls it: with its own settings element.
    /// </summary>
    public interface ITestStep
    {
        void Execute(XmlNode testConfig, Context context);
    }
}

namespace BizUnit.BizUnitOM
{
    using System.Xml;

    public interface ITestStepOM : ITestStep
    {
        void Execute(Context context);
        void Validate(Context context);
    }
}
