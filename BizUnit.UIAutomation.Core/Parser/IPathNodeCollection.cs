/*
 * A read-only, ordered view of parsed path nodes. The internal variant adds AddNode, so code
 * outside this assembly can only read the list.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    using System.Collections.Generic;
    using System.Collections;

    public interface IPathNodeCollection : IEnumerable<IPathNode>
    {
        int Count { get; }
        IPathNode this[int index] { get; }
    }

    internal interface IPathNodeListInternal : IPathNodeCollection
    {
        void AddNode(IPathNode node);
    }
}
