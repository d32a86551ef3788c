/*
 * A token from a path condition, with its kind, its text, and the reader position recorded when it
 * was parsed.
 */
namespace BizUnit.UIAutomation.Core.Parser
{

    public interface ITerminal
    {
        TerminalType TerminalType { get; }

        string Token { get; }

        int Position { get; }
    }
}
