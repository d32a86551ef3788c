/*
 * Reports failures from a storyboard run. As thrown by Storyboard.Play, the message is the first
 * failure's message, and ExceptionList holds every failure recorded during that Play.
 */
namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Collections.Generic;

    public class StoryboardException : Exception
    {
        #region members
        private IList<Exception> exceptionList;
        #endregion members

        #region ctor
        public StoryboardException(string message, IList<Exception> exceptionList)
            : base(message)
        {
            // The list is stored by reference, not copied.
            this.exceptionList = exceptionList;
        }
        #endregion ctor

        #region properties
        public IList<Exception> ExceptionList
        {
            get { return this.exceptionList; }
        }
        #endregion properties
    }
}
