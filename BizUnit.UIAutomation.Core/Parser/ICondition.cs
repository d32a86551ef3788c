/*
 * A parsed path condition that reports its kind and is evaluated against a source of element
 * properties.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public interface ICondition
    {
        ConditionType Type { get; }

        bool Evaluate(IPropertyContext propertyContext);
    }
}
