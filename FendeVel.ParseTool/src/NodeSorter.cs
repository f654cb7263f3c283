/*
 * Sorts the children of a TreeView node and holds per-node data. NodeSorter orders TreeNodes by
 * their Text. ChildNodeSorter copies a parent's child nodes into an array, sorts that array with
 * NodeSorter, and puts the nodes back between BeginUpdate and EndUpdate. NodeInfo is a plain value
 * type of get/set properties holding a node's connection and naming details.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class NodeSorter : IComparer 
    {
        /// <summary>
        /// Compare the text of the nodes.
        /// </summary>
        /// <param name="x">First node</param>
        /// <param name="y">Second node</param>
        /// <returns>x.Text.CompareTo(y.Text)</returns>
        public int Compare(Object x, Object y) 
        {
            // The "as" casts yield null for anything that is not a TreeNode, and the following
            // Text access then throws, so only TreeNodes may be compared. String.Compare is
            // culture-sensitive and case-sensitive, and a null Text sorts before any other text.
            TreeNode tx = x as TreeNode;
            TreeNode ty = y as TreeNode;
            return String.Compare(tx.Text, ty.Text);
        }
    }

    /// <summary>
    /// Because NodeInfo is a struct, every assignment copies all of its fields, so setting a
    /// property on a copy leaves the original unchanged. A default instance has null strings, false
    /// flags and zero DSType.
    /// </summary>
    public struct NodeInfo
    {
        private ConnType nodeType;
        private bool isConnected;
        private bool hasCatalogs;
        private string dsname;
        private string catalogName;
        private string schemaName;
        private string itemName;
        private string itemDesc;
        private string connectString;
        private int dstype;

        public ConnType NodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }

        public bool Connected
        {
            get { return isConnected; }
            set { isConnected = value; }
        }

        public bool HasCatalogs
        {
            get { return hasCatalogs; }
            set { hasCatalogs = value; }
        }

        public string CatalogName
        {
            get { return catalogName; }
            set { catalogName = value; }
        }

        public string SchemaName
        {
            get { return schemaName; }
            set { schemaName = value; }
        }

        public string ItemName
        {
            get { return itemName; }
            set { itemName = value; }
        }

        public string ItemDesc
        {
            get { return itemDesc; }
            set { itemDesc = value; }
        }

        public string ConnectString
        {
            get { return connectString; }
            set { connectString = value; }
        }

        public string DSName
        {
            get { return dsname; }
            set { dsname = value; }
        }

        public int DSType
        {
            get { return dstype; }
            set { dstype = value; }
        }
    }

    public class ChildNodeSorter
    {
        private TreeView treeView;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tree">TreeView containing the nodes to be sorted.</param>
        public ChildNodeSorter(TreeView tree)
        {
            treeView = tree;
        }

        public void SortChildNodes(TreeNode parentNode)
        {
            // With fewer than two children there is nothing to reorder, and a null tree or parent
            // is ignored rather than throwing.
            if ((treeView == null) || (parentNode == null) || (parentNode.Nodes.Count < 2))
            {
                return;
            }

            var childNodes = new TreeNode[parentNode.Nodes.Count];
            parentNode.Nodes.CopyTo(childNodes, 0);
            // Array.Sort is not stable, so sibling nodes with identical Text may swap their
            // relative order on each sort.
            Array.Sort(childNodes, new NodeSorter());

            // Prevent unnecessary repainting and flickering..
            treeView.BeginUpdate();

            // Since we're working with a reference to the nodes
            // collection, we must remove them first.
            parentNode.Nodes.Clear();
            // The same node objects are re-inserted, so each keeps its own children and Tag; only
            // their order under the parent changes.
            parentNode.Nodes.AddRange(childNodes);

            // Allow to treeview to paint..
            treeView.EndUpdate();
        }
    }
}
