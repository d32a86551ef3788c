/*
 * Scrolls the element vertically by ScrollAmount through its scroll pattern and leaves the
 * horizontal position untouched. When the action comes from ActionResolver, the amount is given by
 * enum member name.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class ScrollVerticalAction: IAction
    {
        private ScrollAmount scrollAmount;
        public ScrollAmount ScrollAmount
        {
            get { return scrollAmount; }
            set { scrollAmount = value; }
        }

        public void Execute(ref AutomationElement element)
        {
            ScrollPattern scroll = (ScrollPattern)element.GetCurrentPattern(ScrollPattern.Pattern);
            scroll.ScrollVertical(ScrollAmount);
        }
    }
}
