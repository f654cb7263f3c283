/*
 * Wraps a diagram node created on a shared AxDIACtrl and keeps its position and size in step with
 * a model node. The base constructor creates the shape through an overridable hook, copies
 * geometry from the model and removes hotspot 0. Links live in the diagram control and are read
 * back through named link collections. Subclasses pick the shape name and add group collapse
 * handling or note resizing.
 */
using AxDIALib;
using FendeVel.Unity.CustomizeEditors.PFD;
using DIALib;
namespace FendeVel.Unity.CustomizeEditors.Views.PFDView
{
    public abstract class DIACtrlObject
    {
        /// <summary>
        /// Collection names passed to DIANode.GetLinks; the in-links of a node are those created
        /// with it as head, the out-links those with it as tail.
        /// </summary>
        private const string INLINK = "InLink";
        private const string OUTLINK = "OutLink";

        protected AxDIACtrl diactrl;
        protected IPFDNode node;

        protected DIANode dianode;
        public DIANode DIANode
        {
            get { return dianode; }
        }
        #region Convenient Interface
        public int X
        {
            get { return dianode.X; }
            set { dianode.X = value; }
        }
        public int Y
        {
            get { return dianode.Y; }
            set { dianode.Y = value; }
        }
        public int H
        {
            get { return dianode.Height; }
            set { dianode.Height = value; }
        }
        public int W
        {
            get { return dianode.Width; }
            set { dianode.Width = value; }
        }
        #endregion

        /// <summary>
        /// diactrl must be set before InitialDIANode, because the group override reads it, and node
        /// must be set before UpdatePFDData, which copies node.X, Y, Width and Height.
        /// </summary>
        public DIACtrlObject(AxDIACtrl newdiactrl,IPFDNode node,string shape)
        {
            diactrl = newdiactrl;
            dianode=InitialDIANode();
            dianode.Shape = shape;
            dianode.SetOwnerDraw(true);
            dianode.StackingLevel=0;
            this.node = node;
            UpdatePFDData();
            dianode.DeleteHotSpot(0);
        }
        /// <summary>
        /// Called from the base constructor, so an override runs before the derived constructor
        /// body and can use only diactrl.
        /// </summary>
        protected virtual DIANode InitialDIANode()
        {
            return diactrl.CreateNode(0, 0);
        }
        public DIALinks GetLinks(bool inlinks)
        {
            return dianode.GetLinks(inlinks ? INLINK : OUTLINK);
        }
        /// <summary>
        /// inlink true makes othernode the tail and this node the head; false does the reverse.
        /// </summary>
        public void CreateLink(DIACtrlObject othernode, bool inlink)
        {
            if (inlink)
            {
                diactrl.CreateLink(othernode.dianode, dianode);
            }
            else
            {
                diactrl.CreateLink(dianode, othernode.dianode);
            }
        }

        /// <summary>
        /// Each chosen link is deleted and recreated with othernode in place of this node. For
        /// example, in-link A→this becomes A→othernode, and out-link this→B becomes othernode→B.
        /// </summary>
        public void MoveLinks(DIACtrlObject othernode,bool inlinks,bool outlinks)
        {
            if(inlinks)
            {
                foreach (DIALink link in dianode.GetLinks(INLINK))
                {
                    DIANode tmpnode = link.GetTailNode();
                    diactrl.DeleteLink(link);
                    diactrl.CreateLink(tmpnode, othernode.dianode);
                }
            }
            if(outlinks)
            {
                foreach (DIALink link in dianode.GetLinks(OUTLINK))
                {
                    DIANode tmpnode=link.GetHeadNode();
                    diactrl.DeleteLink(link);
                    diactrl.CreateLink(othernode.dianode, tmpnode);
                }
            }
        }
        public void InvalidateRect()
        {
            // Width and height are enlarged by ShadowWidth so the drop shadow is repainted too;
            // Update then paints the invalidated area at once.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(dianode.X, dianode.Y, dianode.Width + dianode.ShadowWidth, dianode.Height + dianode.ShadowWidth);
            diactrl.Invalidate(rect);
            diactrl.Update();
        }
        public void Remove(bool transferlinks)
        {
            // Heads are gathered before the in-links are rewired. With in-links from A and B and
            // out-links to C and D, the loop creates A→C, A→D, B→C and B→D, four links in all.
            System.Collections.Generic.List<DIANode> heads = new System.Collections.Generic.List<DIANode>();
            foreach (DIALink link2 in dianode.GetLinks(OUTLINK))
            {
                heads.Add(link2.GetHeadNode());
            }
            foreach (DIALink link in dianode.GetLinks(INLINK))
            {
                DIANode tmpnode = link.GetTailNode();
                diactrl.DeleteLink(link);

                // Every incoming tail is joined to each outgoing head gathered above; the outgoing
                // links go away with the shape.
                foreach (DIANode tmpnode2 in heads)
                {
                    diactrl.CreateLink(tmpnode, tmpnode2);
                }
            }

            diactrl.DeleteNode(dianode);
        }
        /// <summary>
        /// Explicit int casts drop any fractional part of the model's width and height.
        /// </summary>
        public void UpdatePFDData()
        {
            dianode.X = node.X;
            dianode.Y = node.Y;
            dianode.Width = (int)node.Width;
            dianode.Height = (int)node.Height;
        }
    }
    public class DIACtrlNodeEx : DIACtrlObject
    {
        public DIACtrlNodeEx(AxDIACtrl newdiactrl, IPFDNode node)
            : base(newdiactrl, node, "RoundedRectangleNodeShape")
        { }
    }
    public class DIACtrlGroup : DIACtrlObject
    {
        public DIACtrlGroup(AxDIACtrl newdiactrl, IPFDGroup node)
            : base(newdiactrl, node,"RoundedRectangleNodeShape")
        {
        }
        protected override DIANode InitialDIANode()
        {
            // The flag passed to CreateGroup is true whenever at least one node is selected at
            // creation time.
            bool issel = diactrl.GetSelectedNodes().Count > 0;
            return diactrl.CreateGroup(0, 0, issel);
        }
        public bool IsExpanded()
        {
            // The library stores a collapsed flag, so expanded is its negation.
            return !dianode.GetGroupCollapsedState();
        }
        public void Expand()
        {
            dianode.SetGroupCollapsedState(false);
        }
        public void Collapse()
        {
            dianode.SetGroupCollapsedState(true);
        }
    }
    public class DIACtrlNote : DIACtrlObject
    {
        public DIACtrlNote(AxDIACtrl newdiactrl, IPFDNote note)
            : base(newdiactrl, note, "RectangleNodeShape")
        {
            // Only notes are made resizable here; nodes and groups keep the library default.
            dianode.SetResize(true);
        }
    }
}
