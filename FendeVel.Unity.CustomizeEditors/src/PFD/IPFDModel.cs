using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.Services;

namespace FendeVel.Unity.CustomizeEditors.PFD
{
    /// <summary>
    /// Diagram model holding the nodes and notes; structural changes are reported through
    /// NodesChangedEvent.
    /// </summary>
    public interface IPFDModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the nodes.
        /// </summary>
        /// <value>The nodes.</value>
        IList<IPFDNode> Nodes { get; }
        /// <summary>
        /// Gets the notes.
        /// </summary>
        /// <value>The notes.</value>
        IList<IPFDNote> Notes { get; }
        /// <summary>
        /// Gets a value indicating whether this instance is holded.
        /// </summary>
        /// <value><c>true</c> if this instance is holded; otherwise, <c>false</c>.</value>
        bool IsHolded { get; }
        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        bool IsReadOnly { get; }
        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool IsValid { get; }
        /// <summary>
        /// Gets a value indicating whether this instance is refreshing.
        /// </summary>
        /// <value><c>true</c> if this instance is refreshing; otherwise, <c>false</c>.</value>
        bool IsRefreshing { get; }
        /// <summary>
        /// Inserts a node relative to targetNode, optionally selects it, and returns the new node.
        /// </summary>
        IPFDNode InsertNodeAt(IPFDNode targetNode, bool isSelected);
        /// <summary>
        /// Places a new note at the given diagram coordinates.
        /// </summary>
        IPFDNote AddNote(int x, int y);
        /// <summary>
        /// Lays the nodes out in the default arrangement, as used by the AutoLayout command.
        /// </summary>
        void ArrangeNodesDefault();
        IPFDNode SelectedNode { get; set; }
        event NodesChangedEventHandler NodesChangedEvent;
    }
}
