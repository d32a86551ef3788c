/*
 * Removes the element from its container's selection through the selection item pattern, leaving
 * other selected items as they are.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class RemoveFromSelection: IAction
    {

        public void Execute(ref AutomationElement element)
        {
            SelectionItemPattern selectionItem = (SelectionItemPattern)element.GetCurrentPattern(SelectionItemPattern.Pattern);
            selectionItem.RemoveFromSelection(); 
        }
    }
}
