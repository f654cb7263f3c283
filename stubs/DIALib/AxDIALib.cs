// Stand-in for the Windows Forms host of the diagram ActiveX control (AxDIALib): keeps the nodes and links it is
// given, their selection, and draws each node as a rectangle and each link as a line.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DIALib;

namespace AxDIALib
{
    public class AxDIACtrl : Control
    {
        private readonly List<DIANode> nodes = new List<DIANode>();
        private readonly List<DIALink> links = new List<DIALink>();
        private readonly List<DIANode> selected = new List<DIANode>();

        public IList<DIANode> Nodes { get { return nodes; } }

        public DIANode CreateNode(int x, int y) { return Add(new DIANode(false) { X = x, Y = y }); }

        /// <summary>A group shape; the stand-in keeps the selection as it is.</summary>
        public DIANode CreateGroup(int x, int y, bool keepSelection) { return Add(new DIANode(true) { X = x, Y = y }); }

        private DIANode Add(DIANode node)
        {
            nodes.Add(node);
            Invalidate();
            return node;
        }

        public DIALink CreateLink(DIANode tail, DIANode head)
        {
            var link = new DIALink(tail, head);
            links.Add(link);
            tail.links.Add(link);
            if (head != tail) head.links.Add(link);
            Invalidate();
            return link;
        }

        public void DeleteLink(DIALink link)
        {
            links.Remove(link);
            link.GetTailNode().links.Remove(link);
            link.GetHeadNode().links.Remove(link);
            Invalidate();
        }

        public void DeleteNode(DIANode node)
        {
            foreach (var link in new List<DIALink>(node.links)) DeleteLink(link);
            nodes.Remove(node);
            selected.Remove(node);
            Invalidate();
        }

        public List<DIANode> GetSelectedNodes() { return new List<DIANode>(selected); }

        public void SelectNode(DIANode node, bool keepOthers)
        {
            if (!keepOthers) selected.Clear();
            if (node != null && !selected.Contains(node)) selected.Add(node);
            Invalidate();
        }

        public DIANode HitTest(int x, int y)
        {
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                var n = nodes[i];
                if (x >= n.X && x < n.X + n.Width && y >= n.Y && y < n.Y + n.Height) return n;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var l in links)
            {
                var t = l.GetTailNode();
                var h = l.GetHeadNode();
                e.Graphics.DrawLine(Pens.Black, t.X + t.Width / 2, t.Y + t.Height, h.X + h.Width / 2, h.Y);
            }
            foreach (var n in nodes)
            {
                e.Graphics.DrawRectangle(selected.Contains(n) ? Pens.Blue : Pens.Black, n.X, n.Y, n.Width, n.Height);
            }
        }
    }
}
