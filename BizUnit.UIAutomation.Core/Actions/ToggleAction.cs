/*
 * Moves the element's toggle state on by one step through the toggle pattern, as clicking a check
 * box would.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class ToggleAction: IAction
    {

        public void Execute(ref AutomationElement element)
        {
            TogglePattern toggle = (TogglePattern)element.GetCurrentPattern (TogglePattern.Pattern);
            toggle.Toggle (); 
        }
    }
}
