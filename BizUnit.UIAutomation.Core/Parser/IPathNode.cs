/*
 * One step of a parsed element path: its scope, its name, and an optional bracketed condition.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public interface IPathNode
    {
        ScopeRule ScopeRule { get; }
        string NodeName { get; }
        bool IsConditioned { get; }
        ICondition Condition { get; }
    }
}
