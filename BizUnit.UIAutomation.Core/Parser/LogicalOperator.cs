/*
 * Joins two conditions. The parser accepts the words "and" and "or" in any letter case.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public enum LogicalOperator
    {
        And,
        Or
    }
}
