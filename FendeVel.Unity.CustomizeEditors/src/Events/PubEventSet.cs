/*
 * Declares payload classes and CompositePresentationEvent subclasses for the editors' event
 * aggregator. Each event's generic argument is the payload type that publishers pass to Publish
 * and that subscribers receive. Code obtains the shared event instance through
 * IEventAggregator.GetEvent, as the options presenter does. The empty constructors only call the
 * base constructor and add no state.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.CustomizeEditors.Events
{
    public class DefinitionExistNonUndoableChangedEvent : CompositePresentationEvent<IQKBDefinition>
    {
        public DefinitionExistNonUndoableChangedEvent()
            : base()
        {
        }
    }
    /// <summary>
    /// Node is fixed at construction, so subscribers get the node presentation model the event
    /// refers to.
    /// </summary>
    public class PFDNodeInsertEventArgs
    {
        public INodePM Node { get; private set; }

        public PFDNodeInsertEventArgs(INodePM node)
        {
            Node = node;
        }
    }

    public class PFDNodeInsertEvent : CompositePresentationEvent<PFDNodeInsertEventArgs>
    {
        public PFDNodeInsertEvent()
            : base()
        {
        }
    }
    public class EditorDirtyChangedEvent : CompositePresentationEvent<string>
    {
        // string: item id        
    }
    public class DefinitionTestResultUpdatedEvent : CompositePresentationEvent<IEntity>
    {
    }

    /// <summary>
    /// Unlike the other payloads, both properties have public setters, so a publisher fills them
    /// after construction.
    /// </summary>
    public class DefinitionActiveChangedEventArgs
    {
        public IQKBDefinition Definition { get; set; }

        public bool IsActive { get; set; }
    }

    public class DefinitionActiveChangedEvent : CompositePresentationEvent<DefinitionActiveChangedEventArgs>
    {
    }

    public class DefinitionNodeParseInputChangeEvent : CompositePresentationEvent<IEntity>
    {
    }

    public class DefinitionTestInputValueUpdateEvent : CompositePresentationEvent<IEntity>
    {
    }

    public class PDFSelectionEvent : CompositePresentationEvent<IPFDNode>
    {
    }

    /// <summary>
    /// Carries the changed node together with the name of the property item, both fixed by the
    /// constructor.
    /// </summary>
    public class PFDNodeUpdateEventArgs
    {
        public INodePM Node { get; private set; }

        public string PropertyItemName { get; private set; }

        public PFDNodeUpdateEventArgs(INodePM node, string name)
        {
            Node = node;
            PropertyItemName = name;
        }
    }

    public class PFDNodeUpdateEvent : CompositePresentationEvent<PFDNodeUpdateEventArgs>
    {
        public PFDNodeUpdateEvent()
            : base()
        {
        }
    }

    public class RenameQKBEvent : CompositePresentationEvent<string>
    {
        public RenameQKBEvent()
        {
        }
    }
}
