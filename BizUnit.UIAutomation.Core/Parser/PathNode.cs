/*
 * Holds one step of a parsed element path: the scope rule, the name to match and an optional
 * condition; AutomationElementResolver reads them to choose each element in turn.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    /// <summary>
    /// One parsed path segment.
    /// </summary>
    public class PathNode : IPathNode
    {
        #region private members
        private readonly ScopeRule scopeRule;
        private readonly string nodeName;
        private readonly ICondition condition;
        #endregion private members

        #region ctor
        /// <summary>
        /// Builds a node with a null condition, so IsConditioned is false.
        /// </summary>
        public PathNode(ScopeRule scopeRule, string nodeName)
            : this(scopeRule, nodeName, null)
        {
        }

        public PathNode(ScopeRule scopeRule, string nodeName, ICondition condition)
        {
            this.scopeRule = scopeRule;
            this.nodeName = nodeName;
            this.condition = condition;
        }
        #endregion ctor

        #region IPathNode Members
        public ScopeRule ScopeRule
        {
            get { return this.scopeRule; }
        }

        public string NodeName
        {
            get { return this.nodeName; }
        }

        /// <summary>
        /// The resolver tests this first and calls Condition.Evaluate only when it is true, so a
        /// null condition is never evaluated.
        /// </summary>
        public bool IsConditioned
        {
            get { return this.condition != null; }
        }

        public ICondition Condition
        {
            get { return this.condition; }
        }
        #endregion
    }
}
