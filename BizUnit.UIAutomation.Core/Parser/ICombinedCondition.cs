/*
 * Two sub-conditions joined by and or or, built when the parser finds a logical operator.
 */
namespace BizUnit.UIAutomation.Core.Parser
{

    public interface ICombinedCondition : ICondition
    {
        ICondition Left { get; }
        LogicalOperator Operator { get; }
        ICondition Right { get; }
    }
}
