/*
 * Records action chains, then plays them against a root UI element. Each chain waits for its
 * delay, resolves its element path from the root, and runs its actions in order on that element,
 * which an action may replace. Chains marked for a separate thread are queued on a pool, while the
 * others run inline in list order. Play waits for the pool, then throws one StoryboardException
 * that carries every failure recorded.
 */
namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Automation;
    using System.Threading;

    public class Storyboard : IStoryboard
    {
        #region private members
        private IAutomationElementResolver elementResolver;
        #endregion private members
        
        #region ctor
        /// <summary>
        /// Uses the default path resolver; the internal constructor accepts any
        /// IAutomationElementResolver.
        /// </summary>
        public Storyboard()
            : this(new AutomationElementResolver())
        {
        }
        #endregion ctor

        #region member variables
        /// <summary>
        /// Keeps chains in the order they were added. Play walks them in this order and never
        /// clears the list, so a second Play repeats every chain.
        /// </summary>
        private readonly IList<IActionChain> actionChainList = new List<IActionChain>();
        #endregion member variables
        
        #region constructors
        internal Storyboard(IAutomationElementResolver elementResolver)
        {
            this.elementResolver = elementResolver;
        }
        #endregion constructors
        
        #region public methods
        public void AddAction(string elementPath, bool useSeperateThread, TimeSpan delayBy, params IAction[] actions)
        {
            actionChainList.Add(new ActionChain(elementPath, useSeperateThread, delayBy, actions));
        }

        public void Play(AutomationElement rootElement)
        {
            // Shared by all chains in this Play, including those on pool threads; each addition
            // takes a lock in ExecuteActionChain.
            var exceptionList = new List<Exception>();
            // A new pool is created for each Play, so Wait covers only chains queued by this call.
            IVirtualThreadPool queue = new VirtualThreadPool();

            foreach (IActionChain actionChain in actionChainList)
            {
                if (actionChain.UseSeperateThread)
                {
                    // The chain is passed as the state argument, so each work item receives its
                    // own chain whatever the loop variable capture does.
                    queue.QueueWorkItem(
                        (state) => this.ExecuteActionChain(rootElement, (IActionChain)state, exceptionList),
                        actionChain);
                }
                else
                {
                    // Inline chains block this loop, so a queued chain may run alongside inline
                    // chains that come later.
                    this.ExecuteActionChain(rootElement, actionChain, exceptionList);
                }
            }

            // Called even when nothing was queued. Pooled chains may still add failures until it
            // returns, which is why the list is read only afterwards.
            queue.Wait();

            if (exceptionList.Count > 0)
            {
                // The first recorded failure supplies the message, and the whole list, in the
                // order recorded, travels with the exception.
                throw new StoryboardException(exceptionList[0].Message, exceptionList);
            }
        }

        public void Play(IntPtr rootElement)
        {
            // FromHandle wraps a native window handle, such as a process's main window handle, as
            // the root element.
            this.Play(AutomationElement.FromHandle(rootElement));
        }
        #endregion public methods
        
        #region private methods
        private void ExecuteActionChain(AutomationElement rootElement, IActionChain actionChain, IList<Exception> exceptionList)
        {
            // Every failure in this chain, including errors from the delay and from resolving, is
            // caught below and recorded rather than thrown, so one failing chain does not stop
            // Play's loop.
            try
            {
                // The delay comes before resolving, so the path is looked up only after the wait.
                if (actionChain.DelayBy != TimeSpan.Zero)
                {
                    Thread.Sleep(actionChain.DelayBy);
                }

                // The path is resolved once per chain. Later actions use whatever element the
                // previous action left, such as the cell chosen by GotoGridCellAction.
                var element = this.elementResolver.Resolve(rootElement, actionChain.ElementPath);
                if (element != null)
                {
                    foreach (var action in actionChain.Actions)
                    {
                        // Once any chain has failed, this chain stops before its next action.
                        // Actions that already ran are not undone.
                        if (exceptionList.Count > 0)
                        {
                            return;
                        }

                        try
                        {
                            // Passing by reference lets an action switch the element used by the
                            // actions after it.
                            action.Execute(ref element);
                        }
                        catch (UnsupportedPatternException )
                        {
                            // Turns a missing UI pattern into an error that names the action type
                            // and the path; the outer catch records it.
                            throw new UnsupportedActionException(action.GetType().Name,actionChain.ElementPath );
                        }
                    }
                }
                else
                {
                    // A null result from the resolver counts as an invalid path and is recorded
                    // like any other failure.
                    throw new InvalidElementPathException(actionChain.ElementPath);
                }
            }
            catch (Exception exception)
            {
                // Chains on separate threads can fail at the same time.
                lock (exceptionList)
                {
                    exceptionList.Add(exception);
                }
            }
        }
        #endregion private methods
    }
}
