/*
 * Searches a TreeView whose items are ITreeViewItemPM nodes for a node whose Name contains
 * Criteria, ignoring case. Find walks the nodes in depth-first display order, starting from the
 * selected node or else the first root. It moves forward through NextNode or backward through
 * PreviousNode and stops at the tree's first or last node without wrapping. Both step functions
 * call ExpandAndWait when a node's first child is the placeholder named _dummy, so branches the
 * user never opened are still searched. A match is reported only by setting its IsSelected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.CustomizeEditors.Views.FindPane
{
    using TreeView = System.Windows.Controls.TreeView;
    public class TreeMatchModel : IControlMatchModel
    {
        TreeView treeView;
        
        public TreeMatchModel()
        {
            Criteria = "";
        }
   
        private void RealFind(bool isNext)
        {
            // firstNode is the first root, and lastNode is the deepest last descendant of the last
            // root; these are where a backward or forward walk stops.
            if (treeView.Items.Count == 0) return;
            ITreeViewItemPM currentNode = treeView.SelectedItem as ITreeViewItemPM;            
            ITreeViewItemPM firstNode = FirstTreeNode(treeView);
            ITreeViewItemPM lastNode = LastTreeNode(treeView);

            if (currentNode == null)
            {
                currentNode = FirstTreeNode(treeView);
                if (currentNode == null) return;
            }

            ITreeViewItemPM pm = currentNode;    
            ITreeViewItemPM matchedPm = null;
            // The already-selected node is skipped, so the start node can only match when nothing
            // was selected. The end check runs before stepping, so the bound node itself is still
            // tested.
            do
            {
                /*no need to select again. it is currently selected.*/
                if (!pm.IsSelected && pm.Name.ToLower().Contains(Criteria.ToLower()))
                {
                    matchedPm = pm;
                    break;
                }
                else if (pm == (isNext ? lastNode : firstNode))
                    break;

                // A null step means the walk left the tree, which also ends the loop.
                pm = isNext ? NextNode(pm) : PreviousNode(pm);

            } while (pm != null);

            //there was not match found.
            if(matchedPm == null)
                return;
            // Nothing changes when no node matched. Nodes that NextNode expanded along the way
            // stay expanded either way.
            matchedPm.IsSelected = true;
        }

        /// <summary>
        /// Returns the node after currentItem in pre-order: its first child if it has one,
        /// otherwise the next sibling of the nearest ancestor that is not its parent's last child,
        /// otherwise the next root, or null after the last root. For example, with roots A(A1, A2)
        /// and B, NextNode(A2) climbs to A, finds that A is a root, and returns B.
        /// </summary>
        ITreeViewItemPM NextNode(ITreeViewItemPM currentItem)
        {
            if (currentItem.Children != null && currentItem.Children.Count > 0)
            {
                if (currentItem.Children[0].Name.Equals("_dummy"))//dummy item
                {
                    currentItem.ExpandAndWait();
                }
                // The node is marked expanded so the child being returned is visible.
                currentItem.IsExpanded = true;
                return currentItem.Children[0];
            }

            ITreeViewItemPM child = null;
            ITreeViewItemPM parent = currentItem;

            //look at the parent for next item, if the parent is last node in the collection
            //then try with the grand parent otherwise pass the control over to the parent.
            while ((parent = (child = parent).Parent) != null)
            {
                if (parent.Children[0].Name.Equals("_dummy"))//dummy item
                {
                    parent.ExpandAndWait();
                }
                if (parent.Children[parent.Children.Count - 1] != child)
                {
                    for (int i = 0; i < parent.Children.Count; i++)
                    {
                        if (parent.Children[i] == child)
                            return parent.Children[i + 1];
                    }
                }
                
            }

            //no parent..check to see if he a root level node
            int idx = treeView.Items.IndexOf(child);
            // After the climb, child holds the root that contains currentItem, and its position
            // among the roots decides the result.
            if (idx == treeView.Items.Count - 1)  //last one in root level
            {
                return null;
            }
            else
            {
                return (ITreeViewItemPM)treeView.Items[idx + 1];
            }
        }

        /// <summary>
        /// Returns the node before currentItem in pre-order: the parent if currentItem is its first
        /// child, otherwise the deepest last descendant of the previous sibling or previous root,
        /// and null for the first root. For example, for A(A1, A2), PreviousNode(A2) takes A1 and
        /// descends to its last leaf.
        /// </summary>
        ITreeViewItemPM PreviousNode(ITreeViewItemPM currentItem)
        {
            if (currentItem.Parent != null && ((currentItem.Parent.Children[0]) == currentItem))
            {
                return currentItem.Parent;
            }

            ITreeViewItemPM child = null;
            
            if (currentItem.Parent == null)
            {
                int SelfId = treeView.Items.IndexOf(currentItem);
                if (SelfId == 0)
                {
                    return null;
                }
                else
                {
                    child =  (ITreeViewItemPM)treeView.Items[SelfId - 1];
                }
            }
            else
            {
                // currentItem is known here not to be its parent's first child, so the sibling
                // index i-1 is at least 0.
                for (int i = 0; i < currentItem.Parent.Children.Count; i++)
                {
                    if (currentItem.Parent.Children[i] == currentItem)
                        child = (currentItem.Parent.Children[i - 1]);
                }
            }

            ITreeViewItemPM theVeryChild = child;
            while (theVeryChild.Children != null && theVeryChild.Children.Count > 0)
            {
                if (theVeryChild.Children[0].Name.Equals("_dummy"))//dummy item
                {
                    theVeryChild.ExpandAndWait();
                }
                theVeryChild = theVeryChild.Children[theVeryChild.Children.Count - 1];
            }
            return theVeryChild;

        }

        private ITreeViewItemPM FirstTreeNode(TreeView treeView)
        {
            return treeView.Items[0] as ITreeViewItemPM;
        }

        /// <summary>
        /// Follows last children downward to find the last node in display order. A placeholder
        /// list is filled through ExpandAndWait, but the node's earlier IsExpanded is restored, so
        /// computing the bound does not leave nodes open.
        /// </summary>
        private ITreeViewItemPM LastTreeNode(TreeView treeView)
        {
            ITreeViewItemPM lastNode = treeView.Items[treeView.Items.Count - 1] as ITreeViewItemPM;

            while (lastNode != null)
            {
                if (lastNode.Children == null || lastNode.Children.Count <= 0)
                {
                    break;
                }
                if (lastNode.Children[0].Name.Equals("_dummy"))
                {
                    bool isExpanded = lastNode.IsExpanded;
                    lastNode.ExpandAndWait();
                    lastNode.IsExpanded = isExpanded;
                }
                lastNode = lastNode.Children[lastNode.Children.Count - 1];
            }
            return lastNode;
        }

        private bool Matches(String fieldCompare)
        {
            return false;
        }

        #region properties
        public string Criteria { get; set; }

        public object DataControl
        {
            get { return treeView; }

            // Only a TreeView is accepted; any other value throws NotSupportedException, whereas
            // the grid matcher silently ignores a wrong type.
            set
            {
                if (value is TreeView)
                {
                    treeView = (TreeView)value;
                }
                else
                    throw new NotSupportedException();
            }
        }
        #endregion

        public void Find(bool IsNext)
        {
            RealFind(IsNext);
        }
    }
}
