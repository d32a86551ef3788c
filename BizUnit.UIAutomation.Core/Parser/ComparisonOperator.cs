/*
 * The comparison in a path condition: '=' parses to Equal and '!=' parses to NotEqual.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public enum ComparisonOperator
    {
        Equal,
        NotEqual
    }
}
