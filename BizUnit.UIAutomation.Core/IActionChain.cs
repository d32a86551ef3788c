/*
 * One element path together with the actions to run on it in order, an optional start delay, and
 * whether it runs on a pool thread.
 */
namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Collections.Generic;

    public interface IActionChain
    {
        IList<IAction> Actions { get; }
        string ElementPath { get; }
        TimeSpan DelayBy { get; }
        bool UseSeperateThread { get; }
    }
}
