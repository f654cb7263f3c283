/*
 * Wraps a BlueFusion definition node as a diagram node. It copies the node's title, position, size
 * and colors into local state and writes changes back to the node. InitialFromBlueFusion is the
 * entry point: it clears MissingInformation, binds the node through ReloadToBlueFusion and then
 * loads colors. Validity and subtext are read from the node once and cached behind public flags
 * that callers reset to force a fresh read, and IsValid uses the subtext cache. PreviousNode,
 * NextNode and Group link nodes into a chain and a group tree, which the step-node properties
 * walk.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.Common.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;


namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// This is the base presentation model class for all nodes in the process flow diagram.
    /// This defines the common properties and methods used for all nodes such as name, title, position
    /// width, height, color, validity and so on. It provides access to the underlying base blue fusion 
    /// node instance.
    /// </summary>
    public abstract class NodePM : IPFDNode, IEntity, INotifyPropertyChanged
    {
        #region IDefinitionNodeView Members

        /// <summary>
        /// Local copies of the size. The Width and Height setters may skip writing to the node, so
        /// these can differ from what the node stores.
        /// </summary>
        private uint width;
        private uint height;
        private Color backgroundColor;

        public DefNode BFPPNode
        {
            get;
            protected set;
        }

        /// <summary>
        /// Combined with the node's own answer only when IsValid recomputes, so a change here shows
        /// only after IsValidCacheAvaliable is cleared.
        /// </summary>
        public bool IsValidFromControl;
        /// <summary>
        /// Result of the last subtext fetch. It stays -1 only if the cache flag is set to true
        /// before any fetch.
        /// </summary>
        private int getSubTextResult = -1;

        private bool isValid;

        // The message IsValid itself last wrote to MissingInformation.
        private string ownMissingInformation;

        /// <summary>
        /// Subtext string kept alongside getSubTextResult and handed back while the subtext cache
        /// is on.
        /// </summary>
        private string subText;

        /// <summary>
        /// ReloadToBlueFusion must run first because it sets BFPPNode, and every color read below
        /// goes through it.
        /// </summary>
        public virtual void InitialFromBlueFusion(DefNode ppNode)
        {
            MissingInformation = "";

            ReloadToBlueFusion(ppNode);

            if (BFPPNode is Note)
            {
                //Notes use a fixed note style for their colors, not an attribute
                this.DefaultBackgroundColor = Color.FromArgb(255, 247, 247, 139);
                this.DefaultBorderColor = Color.FromArgb(255, 196, 196, 110);
            }
            else
            {
                // The node returns colors as unsigned ARGB values. Casting to int keeps the same
                // bits, so FromArgb unpacks alpha, red, green and blue from them. Any exception
                // from these reads or from the definition lookup sets all three colors to black.
                try
                {
                    this.backgroundColor = Color.FromArgb((int)BFPPNode.GetBackgroundColor());

                    this.DefaultBackgroundColor = Color.FromArgb((int)BFPPNode.GetDefaultBackgroundColor(BFPPNode.GetDefinition().GetDefinitionTypeAsString()));
                    this.DefaultBorderColor = Color.FromArgb((int)BFPPNode.GetDefaultBorderColor(BFPPNode.GetDefinition().GetDefinitionTypeAsString()));
                }
                catch
                {
                    this.backgroundColor = Color.Black;
                    this.DefaultBackgroundColor = Color.Black;
                    this.DefaultBorderColor = Color.Black;
                }
            }
        }

        public virtual void ReloadToBlueFusion(DefNode ppNode)
        {
            BFPPNode = ppNode;

            // For the regex transform, normalization, postprocessing and standardization library
            // nodes and groups, an existing title survives a reload. Any other node, or one with
            // an empty title, takes its title and name from the node again, and notes get the
            // resource default as their name.
            if (String.IsNullOrEmpty(Title) || 
                !(ppNode is GroupLibRegexTransform || ppNode is DefNodeLibRegexTransform ||
                ppNode is DefNodeLibRegexNormalization || ppNode is GroupLibRegexNormalization ||
                ppNode is DefNodeLibRegexPostprocessing || ppNode is GroupLibRegexPostprocessing ||
                ppNode is DefNodeLibRegexStandardization || ppNode is GroupLibRegexStandardization))
            {
                Title = BFPPNode.GetTitle();
                Name = BFPPNode is Note ? Resources.NoteDefaultTitle : ppNode.ToString();
            }
            // Position and size are refreshed on every reload. They go to backing fields, so
            // nothing is written back to the node.
            X = BFPPNode.GetXCoord();
            Y = BFPPNode.GetYCoord();
            width = BFPPNode.GetWidth();
            height = BFPPNode.GetHeight();
        }

        public string Name
        {
            get;
            protected set;
        }

        public string Type
        {
            // Full type name of the wrapped node, not of this model; ToString prefixes it to the
            // title.
            get { return BFPPNode.GetType().ToString(); }
        }

        /// <summary>
        /// Unique node identifier in PFD (not a database identifier)
        /// </summary>
        public string ID
        {
            get;
            set;
        }

        public Color GetDefaultBackgroundColor(string definitiontype)
        {
            return Color.FromArgb((int)BFPPNode.GetDefaultBackgroundColor(definitiontype));
        }

        public Color GetDefaultBorderColor(string definitiontype)
        {
            return Color.FromArgb((int)BFPPNode.GetDefaultBorderColor(definitiontype));
        }

        public string Title
        {
            get;
            protected set;
        }

        public int X
        {
            get;
            private set;
        }

        public int Y
        {
            get;
            private set;
        }

        /// <summary>
        /// The node receives the coordinate first, with the resize flag passed through, and then
        /// the local X follows it.
        /// </summary>
        public void SetX(int x, bool resize)
        {
            BFPPNode.SetXCoord(x, resize);
            X = x;
        }

        public void SetY(int y, bool resize)
        {
            BFPPNode.SetYCoord(y, resize);
            Y = y;
        }

        /// <summary>
        /// While true, the size setters update only the local width and height and leave the node's
        /// stored size unchanged.
        /// </summary>
        public bool IsChangingCollapseOrExpand
        {
            get;
            set;
        }

        public uint Width
        {
            get { return width; }
            set
            {
                if (!IsChangingCollapseOrExpand)
                {
                    BFPPNode.SetWidth(value);
                }
                width = value;
            }
        }

        public uint Height
        {
            get { return height; }
            set
            {
                if (!IsChangingCollapseOrExpand)
                {
                    // A collapsed group also keeps the node's stored height, so the collapsed
                    // height shown here is not saved to the node.
                    if (!(this is IPFDGroup && ((IPFDGroup)this).IsCollapsed))
                    {
                        BFPPNode.SetHeight(value);
                    }
                }
                height = value;
            }
        }

        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set
            {
                // Cached locally for the getter, and written to the node as the unsigned form of
                // the ARGB int.
                this.backgroundColor = value;
                BFPPNode.SetBackgroundColor((uint)value.ToArgb());
            }
        }

        public Color BorderColor
        {
            // Unlike BackgroundColor, nothing is cached here: every read goes to the node.
            get { return Color.FromArgb((int)BFPPNode.GetBorderColor()); }
            set
            {
                BFPPNode.SetBorderColor((uint)value.ToArgb());
            }
        }

        public String Comment
        {
            get { return BFPPNode.GetComment(); }
        }

        public bool IsValidCacheAvaliable
        {
            get;
            set;
        }

        /// <summary>
        /// Computed once and cached until IsValidCacheAvaliable is set to false. A recompute
        /// re-reads the subtext only if its own cache has also been cleared.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                if (!IsValidCacheAvaliable)
                {
                    bool result = false;
                    string b = string.Empty;
                    result = BFPPNode.GetValid(ref b);

                    // A message left by an earlier run of this check is dropped before checking again.
                    if (MissingInformation == ownMissingInformation)
                    {
                        MissingInformation = "";
                    }

                    // A message written by anything other than this check, such as a derived
                    // class, is kept and takes priority over the node's message.
                    if (string.IsNullOrEmpty(MissingInformation))
                    {
                        MissingInformation = b;
                        ownMissingInformation = b;
                    }

                    // Subtext 1 is consulted only when neither source gave a message. Result 0
                    // means valid; 1 to 3 map to resource messages; any other nonzero result fails
                    // with the returned subtext as the message. Example: result 3 makes the node
                    // invalid with the vault-file-not-found message.
                    if (String.IsNullOrEmpty(MissingInformation))
                    {
                        string tNodeMissingInfor = string.Empty;
                        int subTextResult = GetSubtext(1, ref tNodeMissingInfor);
                        switch (subTextResult)
                        {
                            case 1: tNodeMissingInfor = Resources.NoneItem;
                                break;
                            case 2: tNodeMissingInfor = Resources.DiagramView_FailUnknownVaultFileType; 
                                break;
                            case 3: tNodeMissingInfor = Resources.DiagramView_FailVaultFileNotFound; 
                                break;
                        }
                        if (subTextResult != 0)
                        {
                            result = false;
                            MissingInformation = tNodeMissingInfor;
                            ownMissingInformation = tNodeMissingInfor;
                        }
                    }
                    // Even with no message, the node is invalid whenever the control reports it
                    // invalid.
                    isValid = result && IsValidFromControl;
                    IsValidCacheAvaliable = true;
                }
                return isValid;
            }
        }

        public string MissingInformation
        {
            get;
            protected set;
        }

        /// <summary>
        /// Reading this refreshes DeprecatedReplacement as a side effect, so read IsDeprecated
        /// before reading that property.
        /// </summary>
        public bool IsDeprecated
        {
            get
            {
                string replacement = String.Empty;
                bool result = BFPPNode.GetDeprecated(ref replacement);

                DeprecatedReplacement = replacement;

                return result;
            }
        }

        public string DeprecatedReplacement
        {
            get;
            private set;
        }

        public bool IsDisabled
        {
            get
            {
                return BFPPNode.GetDisabled();
            }
        }

        public IList<IPFDNode> Inconnects
        {
            get;
            internal set;
        }

        public IPFDGroup Group
        {
            get;
            internal set;
        }

        public bool IsSubTextCacheAvaliable
        {
            get;
            set;
        }

        /// <summary>
        /// One result is cached for whichever index is fetched first. Until IsSubTextCacheAvaliable
        /// is reset, calls with any index get that cached result and string back.
        /// </summary>
        public int GetSubtext(int index, ref string subtext)
        {
            if (!IsSubTextCacheAvaliable)
            {
                getSubTextResult = BFPPNode.GetSubtext(index, ref subtext);
                this.subText = subtext;
                IsSubTextCacheAvaliable = true;
            }
            else
            {
                subtext = this.subText;
            }
            return getSubTextResult;
        }

        public Color DefaultBackgroundColor
        {
            get;
            private set;
        }

        public Color DefaultBorderColor
        {
            get;
            private set;
        }

        public bool IsSelected
        {
            get;
            set;
        }

        public bool IsCanBeRemoved
        {
            get
            {
                return BFPPNode.CanRemove();
            }
        }

        public IPFDNode PreviousNode { get; set; }

        public IPFDNode NextNode { get; set; }

        // these two methods return the next/previous node to the left/right and also skips over any groups
        // we should really need these only for alignment
        public IPFDNode PreviousStepNode
        {
            get
            {
                IPFDNode prev = PreviousNode;
                // Walks back over non-empty groups and over any group that encloses this node at
                // any depth. Empty groups and notes can be returned.
                while (prev != null && (prev is IPFDGroup && ((IPFDGroup)prev).Children.Count > 0 || IsMyGroup(prev, this)))
                {
                    prev = prev.PreviousNode;
                }

                return prev;
            }
        }

        public IPFDNode NextStepNode
        {
            get
            {
                IPFDNode next = NextNode;
                // Walks forward over non-empty groups, over notes, and, when this node is a group,
                // over nodes nested inside it at any depth.
                while (next != null && (next is IPFDGroup && ((IPFDGroup)next).Children.Count > 0 || IsMyChild(next, this) || next is IPFDNote))
                {
                    next = next.NextNode;
                }

                return next;
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        public override string ToString()
        {
            return Type + "::" + Title;
        }

        /// <summary>
        /// Any node inside the group ?
        /// </summary>
        /// <param name="targetNode"></param>
        /// <param name="currentNode"></param>
        /// <returns></returns>
        private bool IsMyChild(IPFDNode targetNode, IPFDNode currentNode)
        {
            // Climbs targetNode's chain of enclosing groups looking for currentNode, so a
            // grandchild counts as well as a direct child.
            bool result = false;
            for (IPFDNode group = targetNode.Group; group != null; group = group.Group)
            {
                if (group == currentNode)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Does targetNode belong to a group of which this is a member
        /// </summary>
        /// <param name="targetNode"></param>
        /// <param name="currentNode"></param>
        /// <returns></returns>
        private bool IsMyGroup(IPFDNode targetNode, IPFDNode currentNode)
        {
            // The mirror of IsMyChild: climbs currentNode's enclosing groups looking for
            // targetNode.
            bool result = false;
            for (IPFDNode group = currentNode.Group; group != null; group = group.Group)
            {
                if (group == targetNode)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
