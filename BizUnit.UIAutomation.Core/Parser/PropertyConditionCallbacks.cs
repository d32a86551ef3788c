namespace BizUnit.UIAutomation.Core.Parser
{
    using System;

    #region PropertyConditionCallBack delegate
    /// <summary>
    /// This delegate is called by Core when it cannot resolve a perticular attribute.
    /// This will be called with the propertyname
    /// <para>
    /// The callee of the delegate should return the attribute value or null
    /// </para>
    /// </summary>
    /// <param name="propertyName">Propery to get the value</param>
    internal delegate IComparable GetPropertyValueCallBack(string propertyName);
    #endregion

    
}
