// Stand-in for the native definition engine wrapper: Definition, a named definition with its diagram nodes and notes.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class Definition
    {
        private readonly List<DefNode> nodes = new List<DefNode>();
        private readonly List<Note> notes = new List<Note>();
        private string name = string.Empty;
        private string owner = string.Empty;
        private string definitionType = string.Empty;
        private bool layoutUserModified;
        private Datatype datatype = new Datatype();

        public string GetName() { return name; }
        public void SetName(string newName) { name = newName; }
        public string GetOwner() { return owner; }
        public void SetOwner(string newOwner) { owner = newOwner; }
        public string GetDefinitionTypeAsString() { return definitionType; }
        public void SetDefinitionTypeAsString(string type) { definitionType = type ?? string.Empty; }
        public Datatype GetDatatype() { return datatype; }
        public void SetDatatype(Datatype type) { datatype = type; }

        public List<DefNode> GetNodes() { return nodes; }

        /// <summary>Adds a top-level node (a group or a node) to the diagram.</summary>
        public void AddNode(DefNode node)
        {
            node.AttachDefinition(this);
            nodes.Add(node);
        }

        public List<Note> GetNotes() { return notes; }

        public Note AddNote()
        {
            var note = new Note();
            note.AttachDefinition(this);
            notes.Add(note);
            return note;
        }

        public void RemoveNote(Note note) { notes.Remove(note); }

        public bool GetLayoutUserModified() { return layoutUserModified; }
        public void SetLayoutUserModified(bool modified) { layoutUserModified = modified; }

        /// <summary>Lays the top-level nodes out in one column, each group's children in a column inside it.</summary>
        public void ArrangeNodesDefault()
        {
            int y = 20;
            foreach (var node in nodes)
            {
                node.SetXCoord(20, false);
                node.SetYCoord(y, false);
                var g = node as Group;
                if (g != null)
                {
                    int cy = y + 30;
                    foreach (var child in g.GetNodes())
                    {
                        child.SetXCoord(40, false);
                        child.SetYCoord(cy, false);
                        cy += (int)child.GetHeight() + 10;
                    }
                    g.SetHeight((uint)System.Math.Max((int)g.GetHeight(), cy - y + 10));
                }
                y += (int)node.GetHeight() + 20;
            }
            layoutUserModified = false;
        }

        /// <summary>Valid when every node, and every child of a group, is valid; the message is the first node's complaint.</summary>
        public bool GetValid(ref string message)
        {
            foreach (var node in nodes)
            {
                if (!IsValid(node, ref message)) return false;
            }
            return true;
        }

        private static bool IsValid(DefNode node, ref string message)
        {
            if (!node.GetValid(ref message)) return false;
            var g = node as Group;
            if (g != null)
            {
                foreach (var child in g.GetNodes())
                {
                    if (!IsValid(child, ref message)) return false;
                }
            }
            return true;
        }
    }
}
