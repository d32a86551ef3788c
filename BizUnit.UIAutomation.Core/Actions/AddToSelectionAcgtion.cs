/*
 * Adds the element to its container's selection through the selection item pattern, keeping any
 * items that are already selected.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class AddToSelectionAcgtion: IAction
    {

        public void Execute(ref AutomationElement element)
        {
            SelectionItemPattern selectionItem = (SelectionItemPattern)element.GetCurrentPattern(SelectionItemPattern.Pattern);
            selectionItem.AddToSelection(); 
        }
    }
}
