/*
 * Holds the settings of one chain of UI actions, set once by the constructor and read back through
 * IActionChain: the element path, whether to use a separate thread, the delay, and the list of
 * actions.
 */
namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Collections.Generic;

    internal class ActionChain : IActionChain
    {
        #region private members
        private readonly string elementPath;
        private readonly bool useSeperateThread;
        private readonly TimeSpan delayBy;
        private readonly IList<IAction> actions;
        #endregion private members

        #region ctor
        public ActionChain(string elementPath, bool useSeperateThread, TimeSpan delayBy, IList<IAction> actions)
        {
            this.elementPath = elementPath;
            this.useSeperateThread = useSeperateThread;
            this.delayBy = delayBy;
            // The list is stored by reference, not copied, so later changes the caller makes to it
            // show through Actions.
            this.actions = actions;
        }
        #endregion ctor

        #region IActionChain Members
        public IList<IAction> Actions
        {
            get { return this.actions; }
        }

        public string ElementPath
        {
            get { return this.elementPath; }
        }

        public TimeSpan DelayBy
        {
            get { return this.delayBy; }
        }

        public bool UseSeperateThread
        {
            get { return this.useSeperateThread; }
        }
        #endregion
    }
}
