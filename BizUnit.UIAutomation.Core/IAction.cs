/*
 * A single UI operation on an element. The element is passed by reference so that an action can
 * hand a different element to the actions after it.
 */
namespace BizUnit.UIAutomation.Core
{
    using System.Windows.Automation;

    public interface IAction
    {
        void Execute(ref AutomationElement element);
    }
}
