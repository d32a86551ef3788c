namespace BizUnit.UIAutomation.Core.Parser
{
    /// <summary>
    /// Type of <see cref="ICondition"/> of a <see cref="IPathNode"/> object
    /// </summary>
    public enum ConditionType
    {
        /// <summary>
        /// Represented by the <see cref="SingleCondition"/> class
        /// </summary>
        SingleCondition,
        /// <summary>
        /// Represented by the <see cref="CombinedCondition"/> class
        /// </summary>
        CombinedCondition
    }
}
