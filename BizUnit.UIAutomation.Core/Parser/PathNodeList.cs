/*
 * Keeps parsed path nodes in the order the parser adds them and exposes them by index and by
 * enumeration.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    using System.Collections.Generic;
    using System.Collections;

    /// <summary>
    /// Represents a parsed Path,
    /// a collection of all the identifiers in a path
    /// acts as a list
    /// </summary>
    internal class PathNodeList : IPathNodeListInternal
    {
        readonly IList<IPathNode> list = new List<IPathNode>();

        #region IPathNodeList Members

        public void AddNode(IPathNode node)
        {
            list.Add(node);
        }

        #endregion

        #region IPathNodeCollection Members

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the underlying
        /// List.
        /// </summary>
        public IPathNode this[int index]
        {
            get { return list[index]; }

        }

        #endregion

        #region IEnumerable<IPathNode> Members

        /// <summary>
        /// The generic enumerator is implemented explicitly, and the public non-generic
        /// GetEnumerator forwards to it. A foreach over a variable of the class type therefore
        /// yields items typed as object, while one over IPathNodeCollection yields IPathNode.
        /// </summary>
        IEnumerator<IPathNode> IEnumerable<IPathNode>.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<IPathNode>)this).GetEnumerator();
        }

        #endregion
    }
}
