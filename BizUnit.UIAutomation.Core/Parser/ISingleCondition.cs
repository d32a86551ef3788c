/*
 * A single comparison: a left identifier or attribute name, an operator, and a right identifier or
 * quoted string.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public interface ISingleCondition : ICondition
    {
        ITerminal Left { get; }
        ComparisonOperator Operatior { get; }
        ITerminal Right { get; }
    }
}
