/*
 * Supplies named element properties to condition evaluation; PropertyContext returns null for a
 * name it cannot resolve.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public interface IPropertyContext
    {
        IProperty GetProperty(string propertyName);
    }
}
