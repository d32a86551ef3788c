/*
 * Sets a range control such as a slider to RangeValue through the range value pattern. The value
 * is passed on exactly as given, without clamping to the control's minimum or maximum.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class RangeValueAction: IAction
    {
        private double rangeValue;
        public double RangeValue
        {
            get { return this.rangeValue; }
            set { this.rangeValue = value; }
        }

        public void Execute(ref AutomationElement element)
        {
            RangeValuePattern range = (RangeValuePattern)element.GetCurrentPattern(RangeValuePattern.Pattern);
            range.SetValue(this.rangeValue); 
        }
    }
}
