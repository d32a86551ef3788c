namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Raised when an element does not support the pattern an action needs.
    /// </summary>
    public class UnsupportedActionException : Exception
    {
        public UnsupportedActionException(string actionName, string elementPath)
            : base(string.Format(CultureInfo.InvariantCulture, "Action '{0}' is not supported by element '{1}'", actionName, elementPath))
        {
        }
    }
}
