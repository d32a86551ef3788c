/*
 * Writes Value into the element through the value pattern, replacing its current content, as in an
 * edit box. A null Value is passed through as it is.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class SetValueAction: IAction
    {
        private string val;
        public string Value
        {
            get { return val; }
            set { val = value; }
        }
        
        public void Execute(ref AutomationElement element)
        {
            ValuePattern value= (ValuePattern)element.GetCurrentPattern( ValuePattern.Pattern ) ;
            value.SetValue(val); 
        }
    }
}
