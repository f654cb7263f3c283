/*
 * Every shape is registered in mapping, and every notification hands out the definition found
 * through it, never the diagram node. Initialize must run first, because it creates the hosted
 * control that the other members work on. The mouse handlers share the drag state. A left press on
 * a movable shape records it, each move shifts it and raises a preview once, and the release
 * reports the move only if the shape actually moved. The selection is kept in selected and
 * mirrored to the diagram.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DIALib;
using FendeVel.Unity.CustomizeEditors.PFD;

namespace FendeVel.Unity.CustomizeEditors.Views.PFDView
{
    /// <summary>
    /// The Windows Forms control that shows a definition's flow diagram: it hosts the diagram
    /// control, makes one shape per node, group and note (children inside their group, each node
    /// linked from the nodes that flow into it), and turns the user's clicks and drags into
    /// selection, move, double-click, context menu and collapse/expand notifications.
    /// </summary>
    public class DIACtrlEx : UserControl
    {
        /// <summary>
        /// Links each definition, its DIACtrlObject and its diagram node. HitTest looks up the
        /// control from a node, events look up the definition from a control, and CreateNode looks
        /// up the control from a definition for links.
        /// </summary>
        public DIAObjectMapping mapping = new DIAObjectMapping();

        /// <summary>
        /// Null until Initialize runs; the members that check it do nothing before then.
        /// </summary>
        private AxDIACtrlWrapper dia;
        private DIACtrlObject selected;
        /// <summary>
        /// dragged is set by a left press on a movable shape and cleared on release. moved records
        /// whether the preview has been raised and whether a move is reported.
        /// </summary>
        private DIACtrlObject dragged;
        private Point dragStart;
        private bool moved;

        public event ObjectChangedEventHandler SelectionChangedDIACtrlEx;
        public event PopupMenuOnNodeEventHandler PopupMenuOnNodeEx;
        public event EventHandler NodeCollapsedOrExpended;
        public event EventHandler NodePreviewMoveDIACtrlEx;
        public event ObjectChangedEventHandler NodeMovedDIACtrlEx;
        public event EventHandler NodeDoubleClicked;
        public event PreviewKeyDownEventHandler DIAPreviewKeyDown;

        public bool GridShown { get; set; }
        public int GridSize { get; set; }
        public bool GridSnap { get; set; }
        public string GridStyle { get; set; }
        public double ZoomFactor { get; set; }
        public bool IsHolded { get; set; }
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Set on every press: true when that press was the right button.
        /// </summary>
        public bool IsJustRightClick { get; private set; }

        public bool IsPressingApps
        {
            get { return dia != null && dia.IsPressingApps; }
            set { if (dia != null) dia.IsPressingApps = value; }
        }

        /// <summary>Creates the hosted diagram control and wires its mouse and keyboard events.</summary>
        public void Initialize()
        {
            dia = new AxDIACtrlWrapper { Dock = DockStyle.Fill };
            dia.MouseDown += OnDiaMouseDown;
            dia.MouseMove += OnDiaMouseMove;
            dia.MouseUp += OnDiaMouseUp;
            dia.MouseDoubleClick += OnDiaMouseDoubleClick;
            dia.PreviewKeyDown += (s, e) => { var h = DIAPreviewKeyDown; if (h != null) h(this, e); };
            Controls.Add(dia);
        }

        /// <summary>Adds a node's shape; a group's children get theirs inside it, and every node is linked from its inconnects.</summary>
        public void CreateNode(IPFDNode node)
        {
            var group = node as IPFDGroup;
            DIACtrlObject ctrl = group != null ? (DIACtrlObject)new DIACtrlGroup(dia, group) : new DIACtrlNodeEx(dia, node);
            // The shape is mapped before its links and children are made, so a child or a later
            // node that names this one as an inconnect can find it.
            mapping.Add(node, ctrl, ctrl.DIANode);
            if (node.Inconnects != null)
            {
                foreach (var inconnect in node.Inconnects)
                {
                    // Only inconnects that are already mapped get a link, so a link appears only
                    // when the source node was created first.
                    var from = mapping.GetCtrlByDef(inconnect);
                    if (from != null)
                    {
                        ctrl.CreateLink(from, true);
                        mapping.AddLinkInfo(inconnect, node);
                    }
                }
            }
            if (group != null && group.Children != null)
            {
                foreach (var child in group.Children)
                {
                    // Children go through this same method, so nested groups are built to any
                    // depth.
                    CreateNode(child);
                }
            }
        }

        public void CreateNote(IPFDNote note)
        {
            var ctrl = new DIACtrlNote(dia, note);
            mapping.Add(note, ctrl, ctrl.DIANode);
        }

        public void Clear()
        {
            if (dia != null)
            {
                // A copy is walked, so deleting nodes doesn't change the collection being
                // enumerated.
                foreach (var node in new System.Collections.Generic.List<DIANode>(dia.Nodes))
                {
                    dia.DeleteNode(node);
                }
            }
            selected = null;
        }

        public IPFDNode GetCurrentSelectedNode()
        {
            return selected == null ? null : mapping.GetDefByCtrl(selected);
        }

        /// <summary>Selects the shape (none when null) and tells the selection changed.</summary>
        public void SelectNode(DIACtrlObject ctrl)
        {
            selected = ctrl;
            if (dia != null) dia.SelectNode(ctrl == null ? null : ctrl.DIANode, false);
            var h = SelectionChangedDIACtrlEx;
            // Raised with null when nothing is selected.
            if (h != null) h(GetCurrentSelectedNode());
        }

        public void UnSelectAllNodes()
        {
            // Unlike SelectNode, this raises no selection event.
            selected = null;
            if (dia != null) dia.SelectNode(null, false);
        }

        /// <summary>The diagram scrolls with its host, so the node only needs to be brought into the visible area.</summary>
        public void ScrollToNode(DIANode node)
        {
            if (node == null || dia == null) return;
            // Leaves a 20-pixel margin above and to the left, clamped at 0: a node at (10, 300)
            // scrolls to (0, 280).
            AutoScrollPosition = new Point(Math.Max(0, node.X - 20), Math.Max(0, node.Y - 20));
        }

        public void Redraw()
        {
            // The mapped shapes' data is refreshed before the repaint is requested.
            mapping.UpdatePFDData();
            if (dia != null) dia.Invalidate();
        }

        /// <summary>True when no shape overlaps the rectangle.</summary>
        public bool IsEmptyArea(double x, double y, double width, double height)
        {
            if (dia == null) return true;
            var area = new RectangleF((float)x, (float)y, (float)width, (float)height);
            foreach (var node in dia.Nodes)
            {
                // A node at (0, 0) sized 100×50 overlaps an area at (90, 40) sized 20×20, so that
                // area isn't empty.
                if (area.IntersectsWith(new RectangleF(node.X, node.Y, node.Width, node.Height))) return false;
            }
            return true;
        }

        private DIACtrlObject HitTest(Point location)
        {
            var node = dia.HitTest(location.X, location.Y);
            // Null for empty space or a diagram node with no mapped control.
            return node == null ? null : mapping.GetCtrlByDIA(node);
        }

        private void OnDiaMouseDown(object sender, MouseEventArgs e)
        {
            var ctrl = HitTest(e.Location);
            // Every press selects what lies under it, so pressing empty space clears the selection
            // and raises the event with null.
            IsJustRightClick = e.Button == MouseButtons.Right;
            SelectNode(ctrl);
            // Groups are never dragged, and a read-only or held diagram allows no drag at all.
            if (e.Button == MouseButtons.Left && ctrl != null && !IsReadOnly && !IsHolded && !(ctrl is DIACtrlGroup))
            {
                dragged = ctrl;
                dragStart = e.Location;
                moved = false;
            }
            else if (e.Button == MouseButtons.Right && ctrl != null)
            {
                // A right press on a shape asks for its context menu with its definition; on empty
                // space it only clears the selection.
                var h = PopupMenuOnNodeEx;
                if (h != null) h(mapping.GetDefByCtrl(ctrl));
            }
        }

        private void OnDiaMouseMove(object sender, MouseEventArgs e)
        {
            if (dragged == null || e.Button != MouseButtons.Left) return;
            // The preview is raised once per drag, on the first movement, before the shape changes
            // position.
            if (!moved)
            {
                var h = NodePreviewMoveDIACtrlEx;
                if (h != null) h(this, EventArgs.Empty);
                moved = true;
            }
            // The shape moves by the distance since the last event, and dragStart then moves on so
            // no distance is counted twice. A press at (10,10) and a move to (15,12) shift it by
            // (+5,+2), and the next step is measured from (15,12).
            dragged.X += e.X - dragStart.X;
            dragged.Y += e.Y - dragStart.Y;
            dragStart = e.Location;
            dia.Invalidate();
        }

        private void OnDiaMouseUp(object sender, MouseEventArgs e)
        {
            // A press and release without movement reports nothing.
            if (dragged != null && moved)
            {
                var h = NodeMovedDIACtrlEx;
                if (h != null) h(mapping.GetDefByCtrl(dragged));
            }
            dragged = null;
            moved = false;
        }

        private void OnDiaMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var ctrl = HitTest(e.Location);
            var group = ctrl as DIACtrlGroup;
            if (group != null)
            {
                // A double-click toggles a group, and the handlers get the group's definition as
                // the sender.
                if (group.IsExpanded()) group.Collapse(); else group.Expand();
                var h = NodeCollapsedOrExpended;
                if (h != null) h(mapping.GetDefByCtrl(group), EventArgs.Empty);
            }
            else if (ctrl != null)
            {
                // Other shapes send their definition; a double-click on empty space does nothing.
                var h = NodeDoubleClicked;
                if (h != null) h(mapping.GetDefByCtrl(ctrl), EventArgs.Empty);
            }
        }
    }
}
