/*
 * Stores a named value together with an IsSystemFunction flag, all fixed at construction.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    using System;

    public class Property : IProperty
    {
        /// <summary>
        /// Marks a property that the element does not have.
        /// </summary>
        public static readonly Property EmptyProperty = new Property(string.Empty, null, false);

        #region private members
        private readonly string name;
        /// <summary>
        /// Null for EmptyProperty; SingleCondition finds a null value equal to nothing, so Equal
        /// gives false and the other operator true. Otherwise it calls CompareTo with the right
        /// token converted to this value's type.
        /// </summary>
        private readonly IComparable value;
        private readonly bool isSystemFunction;
        #endregion private members

        #region ctor
        public Property(string name, IComparable value, bool isSystemFunction)
        {
            this.name = name;
            this.value = value;
            this.isSystemFunction = isSystemFunction;
        }
        #endregion ctor

        #region IProperty Members
        public string Name
        {
            get { return this.name; }
        }

        public IComparable Value
        {
            get { return this.value; }
        }

        public bool IsSystemFunction
        {
            get { return this.isSystemFunction; }
        }
        #endregion
    }
}
