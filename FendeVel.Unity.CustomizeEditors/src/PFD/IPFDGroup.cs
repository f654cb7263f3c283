using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.PFD
{
    /// <summary>
    /// A diagram node that contains other nodes and can be collapsed.
    /// </summary>
    public interface IPFDGroup : IPFDNode, IEntity
    {
        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        IList<IPFDNode> Children { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is used.
        /// </summary>
        /// <value><c>true</c> if this instance is used; otherwise, <c>false</c>.</value>
        bool IsUsed { get; }

        /// <summary>
        /// Gets a value indicating whether this instance can remove node.
        /// </summary>
        /// <value><c>true</c> if this instance can remove node; otherwise, <c>false</c>.</value>
        bool IsCanRemoveNode { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is collapsed.
        /// </summary>
        /// <value><c>true</c> if this instance is collapsed; otherwise, <c>false</c>.</value>
        bool IsCollapsed { get; set; }
    }
}
