/*
 * The kind of a condition token: a bare identifier, a quoted string, or an '@' attribute name.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public enum TerminalType
    {
        Identifier,
        StringLiteral,
        AttributeName
    }
}
