/*
 * Closes the window that the element represents through its window pattern, so the element must
 * support that pattern.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class CloseAction: IAction
    {

        public void Execute(ref AutomationElement element)
        {
            WindowPattern window = (WindowPattern)element.GetCurrentPattern(WindowPattern.Pattern);
            window.Close(); 
        }


    }
}
