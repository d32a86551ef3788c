/*
 * Scrolls the element horizontally and vertically in a single call to its scroll pattern.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class ScrollAction: IAction
    {
        /// <summary>
        /// An amount that is never set keeps the enum's default value, so set both amounts.
        /// ActionResolver sets them from member names such as SmallIncrement.
        /// </summary>
        private ScrollAmount horizontalAmount;
        public ScrollAmount HorizontalAmount
        {
            get { return horizontalAmount; }
            set { horizontalAmount = value; }
        }

        private ScrollAmount verticalAmount;
        public ScrollAmount VerticalAmount
        {
            get { return verticalAmount; }
            set { verticalAmount = value; }
        }

        public void Execute(ref AutomationElement element)
        {
            ScrollPattern scroll = (ScrollPattern) element.GetCurrentPattern(ScrollPattern.Pattern);
            // Both directions move together; use ScrollVerticalAction to move only one axis.
            scroll.Scroll(horizontalAmount, verticalAmount);
        }
    }
}
