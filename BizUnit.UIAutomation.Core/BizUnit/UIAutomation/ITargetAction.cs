/*
 * Describes a target element path, the actions to run on it, a start delay, and whether it runs on
 * its own thread.
 */
namespace BizUnit.UIAutomation
{
    using System;
    using System.Collections.Generic;
    using BizUnit.UIAutomation.Core;

    public interface ITargetAction
    {
        string TargetPath { get; }
        IList<IAction> Actions { get; }
        TimeSpan DelayBy { get; }
        bool UseSeperateThread { get; }
    }
}
