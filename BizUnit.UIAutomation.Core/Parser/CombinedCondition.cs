/*
 * Joins two conditions with And or Or into one, so conditions nest into a tree that Evaluate
 * walks, passing the same property context to every branch.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    public class CombinedCondition : ICombinedCondition
    {
        #region private members
        private readonly ICondition left;
        private readonly LogicalOperator logicalOperator;
        private readonly ICondition right;
        #endregion private members

        #region ctor
        public CombinedCondition(ICondition left, LogicalOperator logicalOperator, ICondition right)
        {
            this.left = left;
            this.logicalOperator = logicalOperator;
            this.right = right;
        }
        #endregion ctor

        #region ICombinedCondition Members
        public ICondition Left
        {
            get { return this.left; }
        }

        public LogicalOperator Operator
        {
            get { return this.logicalOperator; }
        }

        public ICondition Right
        {
            get { return this.right; }
        }

        public ConditionType Type
        {
            get { return ConditionType.CombinedCondition; }
        }

        public bool Evaluate(IPropertyContext propertyContext)
        {
            // Any operator but And acts as Or. The && and || short-circuit: with And, a false left
            // gives false without evaluating the right; with Or, a true left gives true the same
            // way.
            return this.logicalOperator == LogicalOperator.And
                ? this.left.Evaluate(propertyContext) && this.right.Evaluate(propertyContext)
                : this.left.Evaluate(propertyContext) || this.right.Evaluate(propertyContext);
        }
        #endregion
    }
}
