/*
 * Raised when an element path resolves to no element. The message reads "Element '<path>' not
 * found", and Path keeps the path that failed to resolve.
 */
namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Globalization;

    public class InvalidElementPathException : Exception
    {
        private string path;

        public InvalidElementPathException(string path) : base(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Element '{0}' not found", path))
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }
    }
}
