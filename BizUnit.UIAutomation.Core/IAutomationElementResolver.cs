/*
 * Finds the element at an element path below a root element. Storyboard treats a null result as an
 * invalid path.
 */
namespace BizUnit.UIAutomation.Core
{
    using System.Windows.Automation;

    public interface IAutomationElementResolver
    {
        AutomationElement Resolve(AutomationElement rootElement, string elementPath);
    }
}
