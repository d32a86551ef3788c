namespace BizUnit.UIAutomation.Core.Parser
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Compares the property named by the left terminal with the right terminal's text, converted
    /// to the property value's type; an enum value is compared by its name, ignoring case. A quoted
    /// literal's escaped quotes (\') are compared as plain quotes. A property the element lacks
    /// equals nothing.
    /// </summary>
    public class SingleCondition : ISingleCondition
    {
        #region private members
        private readonly ITerminal left;
        private readonly ComparisonOperator operatior;
        private readonly ITerminal right;
        #endregion private members

        #region ctor
        public SingleCondition(ITerminal left, ComparisonOperator operatior, ITerminal right)
        {
            this.left = left;
            this.operatior = operatior;
            this.right = right;
        }
        #endregion ctor

        #region ISingleCondition Members
        public ITerminal Left
        {
            get { return this.left; }
        }

        public ComparisonOperator Operatior
        {
            get { return this.operatior; }
        }

        public ITerminal Right
        {
            get { return this.right; }
        }

        public ConditionType Type
        {
            get { return ConditionType.SingleCondition; }
        }

        public bool Evaluate(IPropertyContext propertyContext)
        {
            IProperty property = propertyContext.GetProperty(this.left.Token);
            string token = this.right.TerminalType == TerminalType.StringLiteral ? this.right.Token.Replace("\\'", "'") : this.right.Token;
            bool equal = property != null && property.Value != null
                && (property.Value is Enum
                    ? string.Equals(property.Value.ToString(), token, StringComparison.OrdinalIgnoreCase)
                    : property.Value.CompareTo(Convert.ChangeType(token, property.Value.GetType(), CultureInfo.InvariantCulture)) == 0);
            return this.operatior == ComparisonOperator.Equal ? equal : !equal;
        }
        #endregion
    }
}
