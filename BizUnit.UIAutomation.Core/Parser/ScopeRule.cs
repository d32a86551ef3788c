namespace BizUnit.UIAutomation.Core.Parser
{
    /// <summary>
    /// Possible Scope Rules when searching for nodes
    /// </summary>
    public enum ScopeRule
    {
        /// <summary>
        /// Search from the root;
        /// Meaning from the first node this will be root scoped
        /// </summary>
        RootContext,
        /// <summary>
        /// Search from current node context or the node specified before current node
        /// This is default search scope
        /// </summary>
        CurrentContext,
        /// <summary>
        /// Search on the children of the current node
        /// </summary>
        ChildContext
    }
}
