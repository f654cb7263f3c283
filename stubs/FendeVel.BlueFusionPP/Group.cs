// Stand-in for the native definition engine wrapper: Group, a diagram node holding an ordered list of child nodes.
using System;
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class Group : DefNode
    {
        private readonly List<DefNode> nodes = new List<DefNode>();

        public override string EngineTypeKey { get { return "BFPP::GROUP"; } }

        public static void DefaultTopPadding(string nodeType, int value, string definitionType) { DefaultPadding("Top", nodeType, value, definitionType); }
        public static void DefaultBottomPadding(string nodeType, int value, string definitionType) { DefaultPadding("Bottom", nodeType, value, definitionType); }
        public static void DefaultLeftPadding(string nodeType, int value, string definitionType) { DefaultPadding("Left", nodeType, value, definitionType); }
        public static void DefaultRightPadding(string nodeType, int value, string definitionType) { DefaultPadding("Right", nodeType, value, definitionType); }

        public List<DefNode> GetNodes() { return nodes; }

        /// <summary>The node type this group holds: DefNode + the group's own name, shortened word by word until the engine knows it.</summary>
        protected virtual Type ContainedType
        {
            get
            {
                string name = GetType().Name.Substring("Group".Length);
                while (name.Length > 0)
                {
                    var t = typeof(DefNode).Assembly.GetType(typeof(DefNode).Namespace + ".DefNode" + name);
                    if (t != null) return t;
                    int i = name.Length - 1;
                    while (i > 0 && !char.IsUpper(name[i])) i--;
                    name = name.Substring(0, i);
                }
                return null;
            }
        }

        public bool GetCanAddNode() { return ContainedType != null; }
        public string GetContainedTypeTitle() { var t = ContainedType; return t == null ? string.Empty : t.Name.Substring("DefNode".Length); }
        public bool GetCanRemoveNode() { return nodes.Count > 0; }
        public bool GetCanMoveUp(DefNode node) { return nodes.IndexOf(node) > 0; }
        public bool GetCanMoveDown(DefNode node) { int i = nodes.IndexOf(node); return i >= 0 && i < nodes.Count - 1; }

        /// <summary>Adds a new node of the contained type after the given node (at the end when null), and returns it.</summary>
        public DefNode AddNode(DefNode after)
        {
            var t = ContainedType;
            if (t == null) throw new BFExceptionSingle("BF error -100: this group holds no nodes");
            var node = (DefNode)Activator.CreateInstance(t);
            int index = after == null ? nodes.Count : nodes.IndexOf(after) + 1;
            node.SetGroup(this, index);
            return node;
        }

        public void RemoveNode(DefNode node)
        {
            if (nodes.Remove(node)) node.SetGroupOnly(null);
        }

        public void MoveUp(DefNode node) { int i = nodes.IndexOf(node); if (i > 0) { nodes.RemoveAt(i); nodes.Insert(i - 1, node); } }
        public void MoveDown(DefNode node) { int i = nodes.IndexOf(node); if (i >= 0 && i < nodes.Count - 1) { nodes.RemoveAt(i); nodes.Insert(i + 1, node); } }

        internal void Attach(DefNode node, int index)
        {
            if (index < 0 || index > nodes.Count) index = nodes.Count;
            nodes.Insert(index, node);
        }

        internal void Detach(DefNode node) { nodes.Remove(node); }

        public bool Used() { return GetUsed(); }
        public bool GetUsed() { return Read("Used", true); }
        public void SetUsed(bool used) { Keep("Used", used); }
        public virtual bool CanSetUsed() { return true; }
    }
}
