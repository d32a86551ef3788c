/*
 * Signals that a required step property was not supplied, and carries the name of that property.
 * The one-argument constructor builds the message "Property X has a null value" using invariant
 * formatting.
 */
namespace BizUnit.UIAutomation
{
    using System;
    using System.Globalization;

    public class PropertyNullException : Exception
    {
        public PropertyNullException(string propertyName)
            : this(propertyName, string.Format( CultureInfo.InvariantCulture, "Property {0} has a null value", propertyName))
        {
        }

        /// <summary>
        /// Stays empty when the exception is built through the message-only constructor or the
        /// parameterless one.
        /// </summary>
        private readonly string propertyName = string.Empty;

        public PropertyNullException(string propertyName, string message)
            : base(message)
        {
            this.propertyName = propertyName;
        }

        public PropertyNullException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        public PropertyNullException()
        {

        }

        public string PropertyName
        {
            get { return this.propertyName; }
        }
    }
}
