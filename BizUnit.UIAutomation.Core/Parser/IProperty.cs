namespace BizUnit.UIAutomation.Core.Parser
{
    using System;

    /// <summary>
    /// Represents an Attribute
    /// </summary>
    public interface IProperty
    {
        /// <summary>
        /// Name is the attribute name, and Value is comparable so that conditions can test it.
        /// </summary>
        string Name { get; }
        IComparable Value { get; }

        /// <summary>
        /// Gets a value indicating whether this attribute is a system attribute or not.
        /// System attributes begin with '#'
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is system function; otherwise, <c>false</c>.
        /// </value>
        bool IsSystemFunction { get; }
    }
}
