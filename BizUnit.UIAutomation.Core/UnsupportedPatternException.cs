namespace BizUnit.UIAutomation.Core
{
    using System;

    /// <summary>
    /// Raised by an action whose element lacks the control pattern it needs. The storyboard
    /// reports it as an <see cref="UnsupportedActionException"/> naming the action and the path.
    /// </summary>
    public class UnsupportedPatternException : Exception
    {
    }
}
