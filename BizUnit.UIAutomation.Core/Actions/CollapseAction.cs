/*
 * Collapses the element through its expand-collapse pattern, hiding its child items, as on a tree
 * node or a combo box list.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class CollapseAction: IAction
    {

        public void Execute(ref AutomationElement element)
        {
            ExpandCollapsePattern expandCollapse = (ExpandCollapsePattern)element.GetCurrentPattern(ExpandCollapsePattern.Pattern);
            expandCollapse.Collapse();
        }
    }
}
