namespace BizUnit.UIAutomation.Core.Parser
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Raised when a path does not parse: what was expected, what was found, and where.
    /// </summary>
    public class ParsingException : Exception
    {
        private readonly int position;

        public ParsingException(string expected, string found, int position)
            : base(string.Format(CultureInfo.InvariantCulture, "Expected '{0}' but found '{1}' at position {2}", expected, found, position))
        {
            this.position = position;
        }

        public int Position
        {
            get { return this.position; }
        }
    }
}
