// Stand-in for the diagram ActiveX control's COM interop (DIALib): the nodes and links the control draws.
using System.Collections;
using System.Collections.Generic;

namespace DIALib
{
    /// <summary>One shape on the diagram: its place, size, look, and the links that end at it.</summary>
    public class DIANode
    {
        internal readonly List<DIALink> links = new List<DIALink>();
        private bool collapsed;

        internal DIANode(bool isGroup) { IsGroup = isGroup; }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int ShadowWidth { get; set; }
        public string Shape { get; set; }
        public int StackingLevel { get; set; }
        public bool IsGroup { get; private set; }
        public bool OwnerDraw { get; private set; }
        public bool Resizable { get; private set; }

        public void SetOwnerDraw(bool ownerDraw) { OwnerDraw = ownerDraw; }
        public void SetResize(bool resize) { Resizable = resize; }

        /// <summary>Hot spots are not drawn by the stand-in, so there is nothing to delete.</summary>
        public void DeleteHotSpot(int index) { }

        public bool GetGroupCollapsedState() { return collapsed; }
        public void SetGroupCollapsedState(bool isCollapsed) { collapsed = isCollapsed; }

        /// <summary>"InLink": the links whose head is this node; "OutLink": those whose tail is this node.</summary>
        public DIALinks GetLinks(string kind)
        {
            bool incoming = kind == "InLink";
            return new DIALinks(links.FindAll(l => incoming ? l.GetHeadNode() == this : l.GetTailNode() == this));
        }
    }

    /// <summary>An arrow from a tail node to a head node.</summary>
    public class DIALink
    {
        private readonly DIANode tail;
        private readonly DIANode head;

        internal DIALink(DIANode tail, DIANode head) { this.tail = tail; this.head = head; }

        public DIANode GetTailNode() { return tail; }
        public DIANode GetHeadNode() { return head; }
    }

    /// <summary>A snapshot of links, safe to walk while links are deleted.</summary>
    public class DIALinks : IEnumerable<DIALink>
    {
        private readonly List<DIALink> items;

        internal DIALinks(List<DIALink> items) { this.items = items; }

        public int Count { get { return items.Count; } }
        public DIALink this[int index] { get { return items[index]; } }
        public IEnumerator<DIALink> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
