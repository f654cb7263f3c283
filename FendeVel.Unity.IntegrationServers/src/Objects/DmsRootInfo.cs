namespace FendeVel.Unity.IntegrationServers.Objects
{

    /// <summary>
    /// Represents the root path info object.
    /// </summary>
    public class DmsRootInfo
    {
        /// <summary>
        /// Path to a root node.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Indicates whether the node represents is a file; i.e. has no children.
        /// </summary>
        public bool IsLeaf { get; set; }
    
    }

    /// <summary>
    /// This adds parent and own lookup keys so that a node can be joined to the tree.
    /// </summary>
    public class DmsNodeRelationshipInfo : DmsRootInfo
    {
        /// <summary>
        /// A path that is a lookup into an internal table that references the direct parent.
        /// A relationship represents a connector where the ParentPath is a direct path reference to the parent and the Path member serves as a direct lookup to any direct children.
        /// </summary>
        public string ParentLookupPath { get; set; }

        /// <summary>
        /// A path that is a lookup into an internal table that finds the child
        /// </summary>
        public string LookupPath { get; set; }
    }
}
