/*
 * Collects action chains against element paths, then plays them against a root element, given
 * either as an element or as a native window handle.
 */
namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Windows.Automation;

    public interface IStoryboard
    {
        void AddAction(string elementPath,bool useSeperateThread, TimeSpan delayBy, params IAction[] actions);
        void Play(AutomationElement rootElement);
        void Play(IntPtr rootElement);
    }
}
