// Stand-in for the native definition engine wrapper: DefNode, one node of a definition's flow diagram.
// It keeps what the program sets on it (title, comment, colours, position, size, settings) and answers from that.
using System;
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class DefNode
    {
        private static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
        protected readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private Definition definition;
        private Group group;

        /// <summary>Engine kind key of this node in the layout defaults: "BFPP::GROUP" for groups, else "BFPP::NODE".</summary>
        public virtual string EngineTypeKey { get { return "BFPP::NODE"; } }

        protected T Read<T>(string key, T fallback = default(T))
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }

        protected void Keep(string key, object value) { values[key] = value; }

        #region Layout defaults
        private static void PutDefault(string what, string nodeType, string definitionType, object value)
        {
            lock (defaults) { defaults[what + "|" + nodeType + "|" + definitionType] = value; }
        }

        protected static T GetDefaultValue<T>(string what, string nodeType, string definitionType, T fallback)
        {
            lock (defaults)
            {
                object v;
                if (defaults.TryGetValue(what + "|" + nodeType + "|" + definitionType, out v) && v is T) return (T)v;
                if (defaults.TryGetValue(what + "|" + nodeType + "|", out v) && v is T) return (T)v;
                return fallback;
            }
        }

        public static void DefaultBorderColor(string nodeType, string definitionType, string value) { PutDefault("BorderColor", nodeType, definitionType, ParseColor(value)); }
        public static void DefaultBackgroundColor(string nodeType, string definitionType, string value) { PutDefault("BackgroundColor", nodeType, definitionType, ParseColor(value)); }
        public static void DefaultTitle(string nodeType, string definitionType, string value) { PutDefault("Title", nodeType, definitionType, value); }
        public static void DefaultTopSpacing(string nodeType, string definitionType, int value) { PutDefault("TopSpacing", nodeType, definitionType, value); }
        public static void DefaultBottomSpacing(string nodeType, string definitionType, int value) { PutDefault("BottomSpacing", nodeType, definitionType, value); }
        public static void DefaultLeftSpacing(string nodeType, string definitionType, int value) { PutDefault("LeftSpacing", nodeType, definitionType, value); }
        public static void DefaultRightSpacing(string nodeType, string definitionType, int value) { PutDefault("RightSpacing", nodeType, definitionType, value); }
        public static void DefaultHeight(string nodeType, string definitionType, int value) { PutDefault("Height", nodeType, definitionType, value); }
        public static void DefaultWidth(string nodeType, string definitionType, int value) { PutDefault("Width", nodeType, definitionType, value); }
        internal static void DefaultPadding(string side, string nodeType, int value, string definitionType) { PutDefault(side + "Padding", nodeType, definitionType, value); }

        /// <summary>Reads "#RRGGBB" (or a decimal number) as an opaque ARGB value.</summary>
        private static uint ParseColor(string value)
        {
            value = (value ?? string.Empty).Trim();
            if (value.StartsWith("#")) return 0xFF000000u | Convert.ToUInt32(value.Substring(1), 16);
            return Convert.ToUInt32(value);
        }
        #endregion

        #region Membership
        public Definition GetDefinition() { return definition ?? (group != null ? group.GetDefinition() : null); }
        internal void AttachDefinition(Definition d) { definition = d; }
        public Group GetGroup() { return group; }

        public int GetGroupIndex() { return group == null ? -1 : group.GetNodes().IndexOf(this); }

        /// <summary>Moves this node into the given group at the given index.</summary>
        public void SetGroup(Group newGroup, int index)
        {
            if (group != null) group.Detach(this);
            group = newGroup;
            if (newGroup != null) newGroup.Attach(this, index);
        }

        internal void SetGroupOnly(Group g) { group = g; }

        /// <summary>The nodes whose output flows into this one: the previous sibling, else what flows into the group.</summary>
        public IList<DefNode> GetInconnects()
        {
            var list = new List<DefNode>();
            if (group != null)
            {
                int i = group.GetNodes().IndexOf(this);
                if (i > 0) list.Add(group.GetNodes()[i - 1]);
                else list.AddRange(group.GetInconnects());
            }
            return list;
        }

        public virtual bool CanRemove() { return group != null; }
        public virtual bool MoveUpDown() { return group != null; }
        public virtual bool MoveLeftRight() { return false; }
        public virtual bool GetDisabled() { return Read("Disabled", false); }
        public virtual string GetInsertTitle() { return GetTitle(); }
        #endregion

        #region Text, colours, layout
        public virtual string GetTitle() { return Read("Title", GetDefaultValue("Title", EngineTypeKey, DefinitionTypeName, GetType().Name)); }
        public virtual void SetTitle(string title) { Keep("Title", title); }
        public string GetComment() { return Read("Comment", string.Empty); }
        public void SetComment(string comment) { Keep("Comment", comment); }

        private string DefinitionTypeName { get { var d = GetDefinition(); return d == null ? string.Empty : d.GetDefinitionTypeAsString(); } }

        public uint GetBackgroundColor() { return Read("BackgroundColor", GetDefaultBackgroundColor(DefinitionTypeName)); }
        public void SetBackgroundColor(uint argb) { Keep("BackgroundColor", argb); }
        public uint GetBorderColor() { return Read("BorderColor", GetDefaultBorderColor(DefinitionTypeName)); }
        public void SetBorderColor(uint argb) { Keep("BorderColor", argb); }
        public uint GetDefaultBackgroundColor(string definitionType) { return GetDefaultValue("BackgroundColor", EngineTypeKey, definitionType, 0xFFFFFFFFu); }
        public uint GetDefaultBorderColor(string definitionType) { return GetDefaultValue("BorderColor", EngineTypeKey, definitionType, 0xFF000000u); }

        public int GetXCoord() { return Read("X", 0); }
        public int GetYCoord() { return Read("Y", 0); }
        public void SetXCoord(int x, bool resize) { Keep("X", x); }
        public void SetYCoord(int y, bool resize) { Keep("Y", y); }
        public uint GetWidth() { return Read("Width", (uint)GetDefaultValue("Width", EngineTypeKey, DefinitionTypeName, 120)); }
        public uint GetHeight() { return Read("Height", (uint)GetDefaultValue("Height", EngineTypeKey, DefinitionTypeName, 40)); }
        public void SetWidth(uint width) { Keep("Width", width); }
        public void SetHeight(uint height) { Keep("Height", height); }

        /// <summary>Sub-text lines shown under the title: 0 and the line while there is one, 1 past the end.</summary>
        public int GetSubtext(int index, ref string subtext)
        {
            var lines = SubtextLines();
            if (index < 0 || index >= lines.Count) return 1;
            subtext = lines[index];
            return 0;
        }

        protected virtual IList<string> SubtextLines()
        {
            var lib = Read<string>("Library");
            return string.IsNullOrEmpty(lib) ? new List<string>() : new List<string> { lib };
        }
        #endregion

        #region Validity and libraries
        /// <summary>A node that takes a library is valid once one is set.</summary>
        public virtual bool GetValid(ref string message)
        {
            if (CanTakeLibrary() && string.IsNullOrEmpty(Read<string>("Library")))
            {
                message = "No library is selected.";
                return false;
            }
            return true;
        }

        public bool GetDeprecated(ref string replacement) { replacement = Read<string>("Replacement"); return Read("Deprecated", false); }

        public virtual bool CanTakeLibrary() { return false; }

        public void LibraryFiles(List<string> files)
        {
            var lib = Read<string>("Library");
            if (!string.IsNullOrEmpty(lib)) files.Add(lib);
        }
        #endregion

        #region Testing
        /// <summary>Runs this node alone on an unparsed input; the output is computed from the input text.</summary>
        public Output GetUnparsedOutput(InputUnparsed input, int sensitivity)
        {
            var o = CreateOutput();
            o.Compute(this, input.GetText(), null, sensitivity);
            return o;
        }

        /// <summary>Runs this node alone on a parsed input (token to value).</summary>
        public Output GetParsedOutput(InputParsed input, int sensitivity)
        {
            var o = CreateOutput();
            var map = input.GetTokenStringMap();
            o.Compute(this, string.Join(" ", map.Values), map, sensitivity);
            return o;
        }

        /// <summary>The output kind of this node: Output + the node's name without "Def" when the engine has one, else a word transform.</summary>
        protected virtual Output CreateOutput()
        {
            var name = GetType().Name;
            name = name.StartsWith("DefNode") ? "OutputNode" + name.Substring(7) : "Output" + name;
            var t = typeof(DefNode).Assembly.GetType(typeof(DefNode).Namespace + "." + name);
            if (t != null && typeof(Output).IsAssignableFrom(t)) return (Output)Activator.CreateInstance(t);
            return new OutputNodeMultiWordTransform();
        }
        #endregion

        public override string ToString() { return GetTitle(); }
    }
}
