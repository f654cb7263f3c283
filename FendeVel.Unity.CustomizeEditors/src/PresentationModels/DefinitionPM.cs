/*
 * Presents one definition's diagram to the PFD view: the BlueFusionPP definition reached through
 * the data service is turned into a tree of node presentation models plus a list of note models,
 * exposed through Nodes, Notes, SelectedNode and NodesChangedEvent. LoadData and Refresh run
 * TryAutoArrange and then ReloadData, which walks the model through LoadNodes and
 * LoadNodesFromGroup. That walk reuses PMs held in allPMCache, rebuilds the searchQueue links, and
 * then recomputes validity and enabled flags. User commands are registered into shared composite
 * commands, and edits are wrapped in the nested undoable classes. Those classes call back into
 * InsertNodeAt, RecoverNode, RemoveNode, RecoverNote and RemoveNote, which keep the cache, the
 * recycled list and the BlueFusion model in step. Dispose must run to drop the aggregator,
 * settings and command registrations made by the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using FendeVel.Framework.Commands;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.Common.Commands;
using IVisualCommand = FendeVel.Framework.Commands.IVisualCommand;
using FendeVel.BlueFusionPP;
using System.Windows;
using Microsoft.Practices.Composite.Presentation.Events;
using System.Configuration;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Composite.Presentation.Commands;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.Common.Undo;
using System.Reflection;
using FendeVel.Unity.Common.Objects;
using FendeVel.Framework.Logging;
using FendeVel.Unity.CustomizeEditors.Views.PFDView;
using FendeVel.Unity.CustomizeEditors.Utils;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PresentationModels.NodeTestPM;
using FendeVel.Unity.Common.Miscellaneous;
using System.Windows.Media;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    /// <summary>
    /// Serves as the diagram model for the PFD view and as a change notifier. It is disposable
    /// because the constructor hooks it into aggregator events, into the static settings object and
    /// into shared composite commands.
    /// </summary>
    public class DefinitionPM : PFD.IPFDModel, INotifyPropertyChanged, IDisposable
    {
        #region Private Memmbers

        /// <summary>
        /// The logger is named after the namespace of the declaring type, so every class in this
        /// namespace that does the same shares one logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        /// <summary>
        /// The separator appended between levels of a node ID carries a new GUID per instance,
        /// which makes it unlikely to appear inside a node title. IDs built by GetNodeId are
        /// therefore only comparable within the same DefinitionPM.
        /// </summary>
        private string spliter = string.Format("[{0}]", Guid.NewGuid());
        /// <summary>
        /// Marks in an ID path the point where a top-level node is followed back through a single
        /// inconnect, or where the chain ends.
        /// </summary>
        private string spliterOfInconnects = string.Format("[Inconnect]");
        /// <summary>
        /// Marks each level in an ID path where a node had several inconnects and only the first
        /// one's inconnects were followed further.
        /// </summary>
        private string spliterOfMultiInconnects = string.Format("[MI-{0}]", Guid.NewGuid());
        /// <summary>
        /// Flat list of node and note PMs in load order. AddToSearchQueue links each entry to its
        /// neighbours through PreviousNode and NextNode. ReloadData and UnloadModel clear it;
        /// RemoveNote and RecoverNote splice single notes in and out.
        /// </summary>
        private IList<PFD.IPFDNode> searchQueue = new List<PFD.IPFDNode>();

        /// <summary>
        /// Resolves node PMs by BlueFusion type name in LoadNodes and is handed to every NotePM
        /// that is created.
        /// </summary>
        private IUnityContainer container = null;

        private IQKBLocaleService svcLocale = null;
        private IQKBErrorService svcError = null;
        private IIconService svcIcon = null;
        private ICustomizeIconService svcCtmIcon = null;
        private ICustomizeDataAccessService svcData = null;
        /// <summary>
        /// Undo history for this diagram. ClearStatus and OnPMRequireClearUndo empty it, which is
        /// why IsNeedSaveAll also looks at ExistNonUndoableChanged.
        /// </summary>
        private IUndoManager mgrUndo = null;
        private IMessageBoxService svcMessageBox = null;
        private IEventAggregator aggregator = null;
        private ICommands commands = null;
        private IDefinitionCommands defCommands = null;
        private ICustomizeCommands cusCommands = null;

        /// <summary>
        /// Local handlers that InitCommands registers into the matching composite commands of
        /// defCommands. Dispose must unregister every one of them.
        /// </summary>
        private AgentCommand2 openQKBFilesCmd;
        private AgentCommand2 AddNoteCmd;
        private AgentCommand2 InsertCmd;
        private AgentCommand2 RemoveCmd;
        private AgentCommand2 EditNoteCmd;
        private AgentCommand2 SetUseFlagCmd;
        private AgentCommand2 HoldCmd;
        private AgentCommand2 AutoLayoutCmd;
        private AgentCommand2 MoveUpCmd;
        private AgentCommand2 MoveDownCmd;
        private AgentCommand2 MoveLeftCmd;
        private AgentCommand2 MoveRightCmd;
        private AgentCommand2 ZoomInCmd;
        private AgentCommand2 ZoomOutCmd;
        private AgentCommand2 ResetZoomCmd;

        /// <summary>
        /// The first activation event after construction only clears this flag. Later activations
        /// revalidate the diagram and restore the selection.
        /// </summary>
        private bool isFirstTimeActive = true;

        #endregion

        #region PRIVATE MEMBERS

        #region PMs, each PM is corresponding to each node, for executing command and rendering

        /// <summary>
        /// Holds every node PM built for the current model at all nesting depths, but not the
        /// notes. FindPMByDefNode searches it so that a reload rebinds existing PMs instead of
        /// creating new ones.
        /// </summary>
        private List<INodePM> allPMCache;

        /// <summary>
        /// Holds only the top-level PMs, in PPDef.GetNodes order. Nested PMs are reached through
        /// group Children. It stays null until ReloadData first runs.
        /// </summary>
        private List<INodePM> nodePMs;

        /// <summary>
        /// Note PMs keep their identity across reloads: LoadNotes matches them again by position,
        /// size and title.
        /// </summary>
        private List<NotePM> notePMs;
        #endregion


        #region Other memebers

        /// <summary>
        /// Always within ZOOM_MIN_VALUE..ZOOM_MAX_VALUE and rounded to two decimals by the
        /// ZoomValue setter.
        /// </summary>
        private double zoomValue;
        private bool isMultiDirty = false;
        /// <summary>
        /// Set when a change was applied without an undo entry, so the save state cannot be
        /// inferred from the undo stack alone.
        /// </summary>
        private bool existNonUndoableChanged = false;

        /// <summary>
        /// PMs removed by RemoveNodeModel or RemoveNote are hibernated and kept here so that undo
        /// can bring back the same object. DisposeAllPMs disposes them together with the cache.
        /// </summary>
        private IList<INodePM> recycledPMs;

        private int selectedTabIndex;

        /// <summary>
        /// While true, FindPMByDefNode matches PMs by the path ID stored on each PM instead of by
        /// BlueFusion object. OnPMRequireReload turns it on around ReloadData.
        /// </summary>
        private bool isFindByID = false;

        /// <summary>
        /// True only for the duration of LoadData when the definition does not yet exist on disk.
        /// It makes LoadNodes apply SetDefaultValueForBF to each node for which it creates a PM.
        /// </summary>
        private bool isNewAndFirstLoad = false;

        /// <summary>
        /// Mirrors the checked state of the shared Hold command. While set, AutoLayoutCmd is
        /// disabled.
        /// </summary>
        private bool isHolded;

        private bool isValid;

        private string name;

        #endregion
        #endregion

        #region CONST

        /// <summary>
        /// Zoom moves in steps of 0.1 between 0.2 and 1.5. 1 is the reset value.
        /// </summary>
        public const double ZOOM_TICK_FREQUENCY = 0.1;
        public const double ZOOM_DEFAULT_VALUE = 1;
        public const double ZOOM_MAX_VALUE = 1.5;
        public const double ZOOM_MIN_VALUE = 0.2;
        public const uint NOTE_DEFAULT_WIDTH = 100;
        public const uint NOTE_DEFAULT_HEIGHT = 100;
        /// <summary>
        /// ID format for notes: the index of the note in its list, wrapped in a fixed label. Both
        /// GetNodeId overloads use it.
        /// </summary>
        public const string NOTE_ID_FMT = "[NoteIndex={0}]";

        #endregion

        #region CONST

        /// <summary>
        /// Vertical distance between successive notes created by the Add Note command. It is added
        /// to noteOffset.
        /// </summary>
        const int NOTE_INCREMENT = 110;

        #endregion

        #region PUBLIC CTOR

        /// <summary>
        /// The order of these steps matters. svcData is assigned first because the definition
        /// property reads svcData.Entity. InitCommands runs before ExecuteResetZoom because the
        /// ZoomValue setter writes to the zoom commands. Since zoomValue starts at 0, resetting to
        /// 1 always counts as a change, so the zoom command states get set here. The entity
        /// parameter is not read; the definition comes from svcData.
        /// </summary>
        public DefinitionPM(FendeVel.Unity.Common.Objects.IEntity entity, ICustomizeDataAccessService svcData, IQKBLocaleService svcLocale, IQKBErrorService svcError, IIconService svcIcon, ICustomizeIconService svcCtmIcon, IUndoManager mgrUndo,
            IEventAggregator aggregator, IMessageBoxService svcMessageBox, ICommands commands, IDefinitionCommands defCommands, ICustomizeCommands cusCommands, IUnityContainer container)
        {
            this.svcData = svcData;
            this.container = container;
            name = this.definition.Name;
            this.Locale = this.definition.Locale;
            this.DataType = this.definition.DataType;
            this.DefinitionType = this.definition.DefType;
            this.svcLocale = svcLocale;
            this.svcError = svcError;
            this.svcIcon = svcIcon;
            this.svcCtmIcon = svcCtmIcon;
            this.svcMessageBox = svcMessageBox;
            this.mgrUndo = mgrUndo;
            this.aggregator = aggregator;
            this.commands = commands;
            this.defCommands = defCommands;
            this.cusCommands = cusCommands;

            InitCommands();

            // PublisherThread makes the handler run synchronously on the thread that publishes the
            // node update.
            this.aggregator.GetEvent<PFDNodeUpdateEvent>().Subscribe(OnNodePropertiesUpdated, ThreadOption.PublisherThread);
            this.aggregator.GetEvent<QKBEntityRenamedEvent>().Subscribe(OnQKBEntityRenamed);
            this.aggregator.GetEvent<DefinitionDeprecateChangedEvent>().Subscribe(OnDefinitionDeprecatedChanged);
            // The static settings object keeps a reference to this instance through the handler
            // until Dispose removes it.
            Properties.Settings.Default.SettingsSaving += new SettingsSavingEventHandler(OnDefaultSettingsSaving);
            this.aggregator.GetEvent<DefinitionActiveChangedEvent>().Subscribe(OnDefinitionActiveChanged);
            allPMCache = new List<INodePM>();
            notePMs = new List<NotePM>();
            recycledPMs = new List<INodePM>();

            ExecuteResetZoom();
        }
        #endregion


        #region PRIVATE PROPERTIES

        /// <summary>
        /// Read from the data service on every access rather than cached. It is null if the current
        /// entity is not an IQKBDefinition.
        /// </summary>
        private IQKBDefinition definition
        {
            get { return this.svcData.Entity as IQKBDefinition; }
        }

        #endregion
        

        #region PUBLIC PROPERTIES

        /// <summary>
        /// The BlueFusionPP model behind the definition. All structural edits (add, remove, move,
        /// arrange, notes) are applied to it first, and the PMs are rebuilt or rebound afterwards.
        /// </summary>
        public FendeVel.BlueFusionPP.Definition PPDef
        {
            get { return definition.PPModel as FendeVel.BlueFusionPP.Definition; }
        }

        public double ZoomMax
        {
            get { return ZOOM_MAX_VALUE; }
        }


        public double ZoomMin
        {
            get { return ZOOM_MIN_VALUE; }
        }

        /// <summary>
        /// A change is raised only when the clamped, rounded value differs from the current one.
        /// For example, at 1.5 a zoom-in gives 1.6, which is clamped to 1.5, so nothing fires.
        /// Going from 1.0 to 1.1 fires a change, enables ResetZoom and leaves both ZoomIn and
        /// ZoomOut enabled.
        /// </summary>
        public double ZoomValue
        {
            get
            {
                return this.zoomValue;
            }
            set
            {
                double ret = Math.Min(value, ZOOM_MAX_VALUE);
                ret = Math.Max(ret, ZOOM_MIN_VALUE);

                // Rounding through a two-decimal string keeps repeated plus-or-minus 0.1 steps on
                // clean values, so the equality checks against the constants below can match.
                ret = Double.Parse(ret.ToString("F2"));

                if (zoomValue != ret)
                {
                    this.zoomValue = ret;
                    FirePropertyChanged("ZoomValue");
                    ResetZoomCmd.IsEnabled = (zoomValue != ZOOM_DEFAULT_VALUE);
                    ZoomInCmd.IsEnabled = zoomValue != ZOOM_MAX_VALUE;
                    ZoomOutCmd.IsEnabled = zoomValue != ZOOM_MIN_VALUE;
                }
            }
        }

        /// <summary>
        /// Built afresh on every read by adding 0.1 to 0.2 while the sum is not above 1.5. The
        /// values are accumulated sums and are not rounded.
        /// </summary>
        public IList<double> ZoomTicks
        {
            get 
            {
                IList<double> ret = new List<double>();

                for (double i = ZOOM_MIN_VALUE; i <= ZOOM_MAX_VALUE; i += ZOOM_TICK_FREQUENCY)
                {
                    ret.Add(i);
                }

                return ret; 
            }
        }

        public bool IsHolded
        {
            get { return isHolded; }
            set
            {
                isHolded = value;
                FirePropertyChanged("IsHolded");
            }
        }

        /// <summary>
        /// Taken from the definition on each read. Command enabled states only reflect it at the
        /// moment they are recomputed.
        /// </summary>
        public bool IsReadOnly
        {
            get { return definition.IsReadOnly; }
        }

        public bool IsValid
        {
            get { return this.isValid; }
            set
            {
                this.isValid = value;
                FirePropertyChanged("IsValid");
            }
        }

        /// <summary>
        /// Setting a different name creates a NameUndoable, applies it through Redo and then
        /// records it, so the rename can be undone. A rename reported by OnQKBEntityRenamed
        /// bypasses this path and writes the field directly.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (this.name != value)
                {
                    IUndoable undoableName = new NameUndoable(this, value);
                    undoableName.Redo();
                    mgrUndo.AddUndoable(undoableName);
                }
            }
        }

        /// <summary>
        /// Locale, DefinitionType and DataType are copied from the definition once, in the
        /// constructor, and are not refreshed afterwards.
        /// </summary>
        public IQKBLocale Locale
        {
            get;
            private set;
        }

        public QKBDefinitionTypes DefinitionType
        {
            get;
            private set;
        }

        public IQKBDataType DataType
        {
            get;
            private set;
        }

        public bool IsDeprecate
        {
            get { return definition.IsDeprecate; }
        }

        public string DeprecateReplacement
        {
            get { return definition.DeprecateReplacement; }
        }

        /// <summary>
        /// Set by LoadData: false after a successful load, true when loading threw, so the view can
        /// cover the diagram.
        /// </summary>
        public bool IsCoverEnabled
        {
            get
            {
                return isCoverEnabled;
            }
            set
            {
                isCoverEnabled = value;
                FirePropertyChanged("IsCoverEnabled");
            }
        }

        private bool isCoverEnabled;

        public bool IsTransparentCoverEnabled
        {
            get 
            {
                return isTransparentCoverEnabled;
            }
            set
            {
                isTransparentCoverEnabled = value;
                FirePropertyChanged("IsTransparentCoverEnabled");
            }
        }

        private bool isTransparentCoverEnabled;

        /// <summary>
        /// Holds the error text that LoadData sets on failure. Otherwise it stays unset.
        /// </summary>
        public string Information
        {
            get;
            private set;
        }

        /// <summary>
        /// Rebuilt by UpdateCommandStatus with one open command per openable entity of the selected
        /// leaf node. It is created in InitCommands, set to null in Dispose, and must exist before
        /// any selection change.
        /// </summary>
        public IList<IVisualCommand> EditFileCommandList
        {
            get;
            private set;
        }


        /// <summary>
        /// Linear search of the node cache on every read. It returns the first PM whose Type string
        /// equals the full name of GroupCategorization, or null if none matches.
        /// </summary>
        public INodeTestPM MorphNode
        {
            get
            {
                foreach (INodePM pm in allPMCache)
                {
                    if (pm.Type == typeof(GroupCategorization).ToString())
                    {
                        return pm;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// The last PM LoadNodes assigned. Because groups are recursed into before the outer
        /// assignment, after a full load it is the last top-level node. SelectedNode toggles its
        /// IsSelected whenever the selection is null.
        /// </summary>
        public INodeTestPM LastNode { get; private set; }

        /// <summary>
        /// Y position tried for the next note made by ExecuteAddNote. ClearStatus resets it to 0,
        /// and AddNoteUndoable moves it up and down by NOTE_INCREMENT.
        /// </summary>
        private int noteOffset = 0;
        #endregion
        
        #region CHANGE NOTIFIERS

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Besides real property names, this also raises view signals such as
        /// NeedUpdateSelectedNodePath, NeedUpdateSelectedNode, EditNote, FocusNode,
        /// StepToChangedCommand and ErrorInformation.
        /// </summary>
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region Implement Part of IPFDModel

        public PFDSelectionPath SelectedNodePath { get; set; }

        /// <summary>
        /// True only when IsMultiDirty holds and there is either undoable history or a non-undoable
        /// change. For example, with an empty undo stack and no non-undoable change it is false
        /// even when IsMultiDirty is set.
        /// </summary>
        public bool IsNeedSaveAll
        {
            get
            {
                return (mgrUndo.CanUndo || ExistNonUndoableChanged) && IsMultiDirty;
            }
        }

        /// <summary>
        /// Writing either of these flags raises IsNeedSaveAll, the value derived from them. Code
        /// that assigns the backing fields directly raises nothing.
        /// </summary>
        public bool IsMultiDirty
        {
            get { return isMultiDirty; }
            set
            {
                isMultiDirty = value;
                FirePropertyChanged("IsNeedSaveAll");
            }
        }

        public bool ExistNonUndoableChanged
        {
            get { return existNonUndoableChanged; }
            set
            {
                existNonUndoableChanged = value;
                FirePropertyChanged("IsNeedSaveAll");
            }
        }

        /// <summary>
        /// Builds the full list of invalid removable nodes on each read just to test whether it is
        /// non-empty.
        /// </summary>
        public bool ExistInvalideNodes { get { return this.GetInvalidRemovableNodes().Count() > 0; } }

        /// <summary>
        /// Removes each invalid removable node from the model and the cache through
        /// RemoveNodeModel. This adds no undo entries and does not call ReloadData. The surrounding
        /// notifications tell the view to save and then restore its selection.
        /// </summary>
        public void DeleteAllInvalidNodes()
        {
            FirePropertyChanged("NeedUpdateSelectedNodePath");
            foreach (IPFDNode node in this.GetInvalidRemovableNodes())
            {
                if (node.Group.IsCanRemoveNode)
                {
                    this.RemoveNodeModel(node);
                }
            }

            FirePropertyChanged("NeedUpdateSelectedNode");
            FirePropertyChanged("SelectedNode");
        }

        /// <summary>
        /// Set by the view. It is not read by the code in this class.
        /// </summary>
        public Point EmptyAreaLocation { get; set; }

        public uint NoteDefaultWidth
        {
            get { return NOTE_DEFAULT_WIDTH; }
        }

        public uint NoteDefaultHeight
        {
            get { return NOTE_DEFAULT_HEIGHT; }
        }

        /// <summary>
        /// True only while the inner block of Refresh runs. The finally block resets it even when
        /// reloading throws.
        /// </summary>
        public bool IsRefreshing { get; private set; }
        #endregion

        #region Tab Index

        public int SelectedTabIndex
        {
            get
            {
                return selectedTabIndex;
            }
            set 
            {
                selectedTabIndex = value;
                FirePropertyChanged("SelectedTabIndex");
            }
        }

        #endregion


        #region PRIVATE METHODS

        #region Command
        /// <summary>
        /// Node-dependent commands start disabled until a selection lets UpdateCommandStatus enable
        /// them. AddNote and Hold start enabled unless the definition is read-only. AutoLayout
        /// additionally requires that the layout is not held. MoveLeftCmd and MoveRightCmd run the
        /// same handlers as MoveUpCmd and MoveDownCmd.
        /// </summary>
        private void InitCommands()
        {
            openQKBFilesCmd = new AgentCommand2(ExecuteOpenQKBFiles, false);
            AddNoteCmd = new AgentCommand2(ExecuteAddNote,!IsReadOnly);
            InsertCmd = new AgentCommand2(ExecuteInsertNode, false);
            RemoveCmd = new AgentCommand2(ExecuteRemoveNode, false);
            EditNoteCmd = new AgentCommand2(ExecuteEditNote, false);
            SetUseFlagCmd = new AgentCommand2(ExecuteSetUseFlag, false);
            HoldCmd = new AgentCommand2(ExecuteHold, !IsReadOnly);
            AutoLayoutCmd = new AgentCommand2(ExecuteAutoLayout, !IsReadOnly && !IsHolded);
            MoveUpCmd = new AgentCommand2(ExecuteMoveUpNode, false);
            MoveDownCmd = new AgentCommand2(ExecuteMoveDownNode, false);
            MoveLeftCmd = new AgentCommand2(ExecuteMoveUpNode, false);
            MoveRightCmd = new AgentCommand2(ExecuteMoveDownNode, false);
            ZoomInCmd = new AgentCommand2(ExecuteZoomIn, true);
            ZoomOutCmd = new AgentCommand2(ExecuteZoomOut, true);
            ResetZoomCmd = new AgentCommand2(ExecuteResetZoom, true);

            // Set actions executed only when this screen is active
            openQKBFilesCmd.IsActive = true;
            AddNoteCmd.IsActive = true;
            InsertCmd.IsActive = true;
            RemoveCmd.IsActive = true;
            EditNoteCmd.IsActive = true;
            HoldCmd.IsActive = true;
            AutoLayoutCmd.IsActive = true;

            MoveUpCmd.IsActive = true;
            MoveDownCmd.IsActive = true;
            // Left and right start inactive. UpdateCommandForNode activates them from the selected
            // node's MoveLeftRight flag.
            MoveLeftCmd.IsActive = false;
            MoveRightCmd.IsActive = false;

            ZoomInCmd.IsActive = true;
            ZoomOutCmd.IsActive = true;
            ResetZoomCmd.IsActive = true;

            ((CompositeCommand)defCommands.OpenQKBFiles).RegisterCommand(openQKBFilesCmd);
            ((CompositeCommand)defCommands.AddNote).RegisterCommand(AddNoteCmd);
            ((CompositeCommand)defCommands.Insert).RegisterCommand(InsertCmd);
            ((CompositeCommand)defCommands.Remove).RegisterCommand(RemoveCmd);
            ((CompositeCommand)defCommands.EditNote).RegisterCommand(EditNoteCmd);
            ((CompositeCommand)defCommands.SetUsedFlag).RegisterCommand(SetUseFlagCmd);
            ((CompositeCommand)defCommands.Hold).RegisterCommand(HoldCmd);
            // Starts the shared Hold toggle from IsHolded, which is false at construction.
            defCommands.Hold.IsChecked = IsHolded;
            ((CompositeCommand)defCommands.AutoLayout).RegisterCommand(AutoLayoutCmd);
            ((CompositeCommand)defCommands.MoveUp).RegisterCommand(MoveUpCmd);
            ((CompositeCommand)defCommands.MoveDown).RegisterCommand(MoveDownCmd);
            ((CompositeCommand)defCommands.MoveLeft).RegisterCommand(MoveLeftCmd);
            ((CompositeCommand)defCommands.MoveRight).RegisterCommand(MoveRightCmd);
            ((CompositeCommand)defCommands.ZoomIn).RegisterCommand(ZoomInCmd);
            ((CompositeCommand)defCommands.ZoomOut).RegisterCommand(ZoomOutCmd);
            ((CompositeCommand)defCommands.ResetZoom).RegisterCommand(ResetZoomCmd);

            // Must exist before the first selection change, because UpdateCommandStatus clears and
            // refills this list.
            EditFileCommandList = new List<IVisualCommand>();
        }

        /// <summary>
        /// InsertNodeUndoable.Redo performs the insert and selects the new node, so the checks
        /// below look at the inserted node. If that node cannot be removed, or is the only child of
        /// a token combination rule, the insert is kept but the undoable is discarded. In that case
        /// the change is marked as non-undoable and announced instead.
        /// </summary>
        private void ExecuteInsertNode()
        {
            if (selectedNode != null)
            {
                IUndoable undoableNode = new InsertNodeUndoable(selectedNode, this);
                undoableNode.Redo();
                if ((selectedNode.Group != null && (!selectedNode.Group.IsCanRemoveNode || !selectedNode.IsCanBeRemoved))
                    || (selectedNode is NodeTokenCombRulePM && selectedNode.Group.Children.Count == 1)
                    || (selectedNode is GroupTokenCombRulePM && ((IGroupNodePM)selectedNode).Children.Count == 1))
                {
                    existNonUndoableChanged = true;
                    aggregator.GetEvent<DefinitionExistNonUndoableChangedEvent>().Publish(definition);
                    return;
                }

                mgrUndo.AddUndoable(undoableNode);
            }
        }

        /// <summary>
        /// Notes and nodes use different undoables. The third argument true lets removal of a
        /// vocabulary node trigger the forced reload in DeleteNodeUndoable.Redo. The undoable is
        /// recorded before Redo runs.
        /// </summary>
        private void ExecuteRemoveNode()
        {
            if (selectedNode != null)
            {
                IUndoable undoableNode = null;
                if (selectedNode is PFD.IPFDNote)
                {
                    undoableNode = new DeleteNoteUndoable(selectedNode as PFD.IPFDNote, this);
                }
                else
                {
                    undoableNode = new DeleteNodeUndoable(selectedNode as INodePM, this, true);
                }
                mgrUndo.AddUndoable(undoableNode);
                undoableNode.Redo();
            }
        }

        /// <summary>
        /// Only signals the view to open the note editor. The note text is not touched here.
        /// </summary>
        private void ExecuteEditNote()
        {
            FirePropertyChanged("EditNote");
        }

        /// <summary>
        /// The flag is toggled for any group that supports a used flag. The change is put on the
        /// undo stack only for extraction and word-analysis groups; for other groups it is applied
        /// without an undo entry.
        /// </summary>
        private void ExecuteSetUseFlag()
        {
            IGroupWithUsedFlagPM withUsedFlagPM = selectedNode as IGroupWithUsedFlagPM;
            if (selectedNode is IGroupWithUsedFlagPM)
            {
                IUndoable undoableNode = new SetUsedFlagUndoable(this, selectedNode);
                undoableNode.Redo();
                if (withUsedFlagPM is GroupExtractionPM || withUsedFlagPM is GroupWordAnalysisPM)
                {
                    mgrUndo.AddUndoable(undoableNode);
                }
            }
        }

        private void ExecuteMoveUpNode()
        {
            ExecuteMoveUpDownNodeImpl(true);
        }

        private void ExecuteMoveDownNode()
        {
            ExecuteMoveUpDownNodeImpl(false);
        }

        /// <summary>
        /// Applies the move at once through Redo and then records it. Undo moves the node in the
        /// opposite direction.
        /// </summary>
        private void ExecuteMoveUpDownNodeImpl(bool isUp)
        {
            if (selectedNode != null)
            {
                IUndoable undoableNode = new MoveUpDownNodeUndoable(this, selectedNode, isUp);
                undoableNode.Redo();
                mgrUndo.AddUndoable(undoableNode);
            }
        }

        /// <summary>
        /// Opens the single openable entity directly. With zero or several entries this handler
        /// does nothing.
        /// </summary>
        private void ExecuteOpenQKBFiles()
        {
            if (EditFileCommandList != null && EditFileCommandList.Count == 1)
            {
                EditFileCommandList[0].Execute(null);
            }
        }

        /// <summary>
        /// New notes start at x=300 and y=noteOffset. If a note already sits exactly there, the
        /// position is shifted. For example, with noteOffset at 110 and a note at (300,110), the
        /// new note goes to (310,120). noteOffset then advances by 110 whatever the result. AddNote
        /// records the undo entry itself.
        /// </summary>
        private void ExecuteAddNote()
        {
            int x = 0;
            int y = 0;
            if (FindDifferentPosition(300, noteOffset, out x, out y))
            {
                AddNote(x, y);
            }

            noteOffset += NOTE_INCREMENT;
            FirePropertyChanged("EditNote");
        }

        /// <summary>
        /// Moves diagonally in steps of 10 until no existing note has exactly the same X and Y.
        /// Notes that merely overlap do not count. The result is true on every path.
        /// </summary>
        private bool FindDifferentPosition(int oriX, int oriY, out int x, out int y)
        {
            int incre = 10;
            x = oriX;
            y = oriY;
            bool isBreak = true;

            while (isBreak)
            {
                isBreak = false;
                foreach (NotePM pm in notePMs)
                {
                    if (pm.X == x && pm.Y == y)
                    {
                        isBreak = true;
                        break;
                    }
                }

                if (isBreak)
                {
                    x += incre;
                    y += incre;
                }
            }

            return true;
        }

        /// <summary>
        /// Takes the hold state from the shared toggle's IsChecked. It then updates auto-layout
        /// availability and swaps the caption and tooltip between the Hold and UnHold texts.
        /// </summary>
        private void ExecuteHold()
        {
            IsHolded = defCommands.Hold.IsChecked;
            AutoLayoutCmd.IsEnabled = !IsReadOnly && !IsHolded;
            defCommands.Hold.Text = IsHolded ? Properties.Resources.CommandUnHold : Properties.Resources.CommandHold;
            defCommands.Hold.ToolTip = IsHolded ? Properties.Resources.CommandUnHold : Properties.Resources.CommandHold;
        }

        /// <summary>
        /// Invalid removable nodes must be confirmed for deletion first; declining cancels the
        /// whole layout. The deletions and the layout are collected into one CompoundUndoable so
        /// that a single undo restores both. The deletions pass false, so no forced reload runs.
        /// The compound is recorded only if nodes were deleted or positions actually changed.
        /// </summary>
        private void ExecuteAutoLayout()
        {
            bool isCanceled;
            IList<INodePM> toBeDelNodes;

            this.CheckInvalidNodes(out isCanceled, out toBeDelNodes, "Lay Out Diagram");

            if (!isCanceled)
            {
                FirePropertyChanged("NeedUpdateSelectedNodePath");
                CompoundUndoable undo = new CompoundUndoable("", "");
                foreach (INodePM pm in toBeDelNodes)
                {
                    if (pm.Group.IsCanRemoveNode)
                    {
                        DeleteNodeUndoable undoRemoveNode = new DeleteNodeUndoable(pm, this, false);
                        undoRemoveNode.Redo();
                        undo.AddUndoable(undoRemoveNode);
                    }
                }

                AutoLayoutUndoable undoable = new AutoLayoutUndoable(this);
                undo.AddUndoable(undoable);
                undoable.Redo();
                undo.End();

                // The SelectedNode setter ignores an unchanged value, so clearing it first forces
                // selection flags and command states to be recomputed for the same node.
                IPFDNode node = this.SelectedNode;
                this.SelectedNode = null;
                this.SelectedNode = node;
                if (toBeDelNodes.Count > 0 || undoable.IsDirty)
                {
                    mgrUndo.AddUndoable(undo);
                }

                // Exceptions thrown by view handlers of these two notifications are ignored, so
                // the layout stays applied.
                try
                {
                    FirePropertyChanged("NeedUpdateSelectedNode");
                    FirePropertyChanged("SelectedNode");
                }
                catch { }
            }
        }

        /// <summary>
        /// A node qualifies only if it is invalid, removable itself, and inside a group that
        /// permits removal. Top-level nodes, which have no group, are never returned.
        /// </summary>
        private IList<INodePM> GetInvalidRemovableNodes()
        {
            return (from item in this.allPMCache
                    where item.IsCanBeRemoved && !item.IsValid && item.Group != null && item.Group.IsCanRemoveNode
                    select item).ToList();
        }

        /// <summary>
        /// Relies on the ZoomValue setter to clamp and round. At 1.5 a further zoom-in leaves the
        /// value unchanged.
        /// </summary>
        private void ExecuteZoomIn()
        {
            ZoomValue += ZOOM_TICK_FREQUENCY;
        }

        private void ExecuteZoomOut()
        {
            ZoomValue -= ZOOM_TICK_FREQUENCY;
        }

        private void ExecuteResetZoom()
        {
            ZoomValue = ZOOM_DEFAULT_VALUE;
        }

        #endregion
        #region Load && Save && Refresh

        /// <summary>
        /// isNewAndFirstLoad is computed before loading so that LoadNodes can seed defaults for a
        /// definition not yet on disk. Arranging happens before ReloadData so the PMs are built
        /// from the arranged positions. On failure, the node and note lists are emptied, the
        /// diagram is covered, and the error is logged and shown to the user.
        /// </summary>
        public void LoadData()
        {
            try
            {
                isNewAndFirstLoad = !svcLocale.ExistsOnDisk(definition);
                TryAutoArrange();
                ReloadData();
                isNewAndFirstLoad = false;
                IsCoverEnabled = false;
            }
            catch (Exception ex)
            {
                IsCoverEnabled = true;
                Information = "Exception happened when loading nodes";
                nodePMs = new List<INodePM>();
                notePMs = new List<NotePM>();
                FirePropertyChanged("ErrorInformation");

                string msg = string.Format("{0}. The QKB path is: {1}. The Definition Name is: {2}. The exception is: {3}", Information, this.Locale.QKB.Path, definition.Name, ex.ToString());
                log.Error(msg);
                svcError.PromptException("Error", msg + ": Error - {0}.", ex, MessageBoxButton.OK);
            }

            FirePropertyChanged("IsCoverEnabled");
        }

        /// <summary>
        /// Returns false without saving if any subscriber to PreviewQKBSavedEvent sets Cancel.
        /// Otherwise it returns the locale service's save result. The view is told to save its
        /// selection before the save and to restore it afterwards.
        /// </summary>
        public bool Save()
        {
            bool ret = false;

            CancelEventArgs args = new CancelEventArgs();

            // The event key is null, so subscribers see no specific QKB, only the cancel
            // arguments.
            aggregator.GetEvent<PreviewQKBSavedEvent>().Publish(new KeyValuePair<IDMSQKB, CancelEventArgs>(null, args));

            if (!args.Cancel)
            {
                this.FirePropertyChanged("NeedUpdateSelectedNodePath");
                using (new WaitCursor())
                {
                    ret = svcLocale.Save();
                }

                try
                {
                    using (new WaitCursor())
                    {
                        this.FirePropertyChanged("NeedUpdateSelectedNode");
                        this.FirePropertyChanged("SelectedNode");
                    }
                }
                catch { }
            }

            return ret;
        }



        /// <summary>
        /// Asks for confirmation only when there are invalid removable nodes. Any answer other than
        /// Yes cancels. The list is returned either way.
        /// </summary>
        private void CheckInvalidNodes(out bool isCanceled, out IList<INodePM> toBeDelNodes, string operationCaption)
        {
            isCanceled = false;
            toBeDelNodes = this.GetInvalidRemovableNodes();
            if (toBeDelNodes.Count > 0 && this.svcMessageBox.Show("Invalid nodes will be removed from the diagram. Proceed?", operationCaption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
            {
                isCanceled = true;
            }
        }

        /// <summary>
        /// Reloads the definition from its source. ClearStatus then disposes every PM and clears
        /// the undo history, so ReloadData builds entirely new PMs. The Refresh command is enabled
        /// only when the definition exists on disk; this assumes its first registered command is an
        /// AgentCommand2. Any exception is logged, prompted, and reported as false.
        /// </summary>
        public bool Refresh()
        {
            bool refreshed = false;

            try
            {
                using (new WaitCursor())
                {
                    this.FirePropertyChanged("NeedUpdateSelectedNodePath");

                    try
                    {
                        IsRefreshing = true;

                        // Must run before ClearStatus and ReloadData so the rebuilt PMs read the
                        // reloaded model.
                        definition.Reload();
                        ClearStatus();
                        TryAutoArrange();
                        ReloadData();
                        this.aggregator.GetEvent<DefinitionNodeParseInputChangeEvent>().Publish(definition);

                        if (((CompositeCommand)cusCommands.Refresh).RegisteredCommands.Count != 0)
                        {
                            ((AgentCommand2)((CompositeCommand)cusCommands.Refresh).RegisteredCommands[0]).IsEnabled = svcLocale.ExistsOnDisk(definition);
                        }
                    }
                    finally
                    {
                        IsRefreshing = false;
                    }

                    FireNodesChangedEvent(NodeChangedKind.RELOAD);
                    FirePropertyChanged("DeprecateReplacement");
                    FirePropertyChanged("IsDeprecate");
                    FirePropertyChanged("NeedUpdateSelectedNode");

                    // When the selection is empty, ReloadData has already cleared it, so
                    // SelectedNode is raised explicitly to let the view update.
                    if (this.selectedNode == null)
                    { this.FirePropertyChanged("SelectedNode"); }

                    refreshed = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                svcError.PromptException("Error", "Failed to Refresh the definition: Error - {0}.", ex, MessageBoxButton.OK);
                refreshed = false;
            }

            return refreshed;
        }

        /// <summary>
        /// A null node maps to POSITION_CHANGED, which neither revalidates nor recomputes enabled
        /// flags.
        /// </summary>
        public void FireNodePositionChangedEvent()
        {
            this.FireNodesChangedEvent(null);
        }

        public void SetDefName(string name)
        {
            this.PPDef.SetName(name);
        }

        /// <summary>
        /// The user-modified flag decides whether TryAutoArrange rearranges on load.
        /// AutoLayoutUndoable saves it and restores it.
        /// </summary>
        public bool GetLayoutUserModifiedFlag()
        {
            return PPDef.GetLayoutUserModified();
        }

        public void SetLayoutUserModifiedFlag(bool isLayoutUserModified)
        {
            PPDef.SetLayoutUserModified(isLayoutUserModified);
        }
        #endregion

        #region Relevant to PFD Screen UI Framework Changed
        public event PFD.NodesChangedEventHandler NodesChangedEvent;
        /// <summary>
        /// Built lazily from the top-level PMs only and cached until ReloadData or UnloadModel sets
        /// it back to null. Nested PMs are reached through group Children.
        /// </summary>
        public IList<PFD.IPFDNode> Nodes
        {
            get
            {
                if (nodes == null)
                {
                    nodes = new List<PFD.IPFDNode>();
                    foreach (INodePM pm in nodePMs)
                    {
                        nodes.Add(pm);
                    }
                }
                return nodes;
            }
        }

        /// <summary>
        /// Cached the same way as Nodes. AddNote, RecoverNote and RemoveNote write to the notes
        /// field directly, so they rely on Notes having been read since the last reload.
        /// </summary>
        public IList<PFD.IPFDNote> Notes
        {
            get
            {
                if (notes == null)
                {
                    notes = new List<PFD.IPFDNote>();
                    foreach (NotePM pm in notePMs)
                    {
                        notes.Add(pm);
                    }
                }

                return notes;
            }
        }

        private IList<PFD.IPFDNode> nodes;
        private IList<PFD.IPFDNote> notes;
        private PFD.IPFDNode selectedNode;
        /// <summary>
        /// Deselects the previous node and selects the new one. When either side is null,
        /// LastNode's IsSelected is toggled in its place. An unchanged value does nothing, so
        /// callers that need a refresh set null first. Each change recomputes command states.
        /// </summary>
        public PFD.IPFDNode SelectedNode
        {
            get
            {
                return selectedNode;
            }
            set
            {
                if (selectedNode != value)
                {
                    if (this.selectedNode == null)
                    {
                        ((PFD.IPFDNode)LastNode).IsSelected = false;
                    }
                    else
                    {
                        this.selectedNode.IsSelected = false;
                    }
                    this.selectedNode = value;

                    if (this.selectedNode == null)
                    {
                        ((PFD.IPFDNode)LastNode).IsSelected = true;
                    }
                    else
                    {
                        this.selectedNode.IsSelected = true;
                    }

                    UpdateCommandStatus();
                    FirePropertyChanged("SelectedNode");
                    FirePropertyChanged("StepToChangedCommand");
                }
            }
        }

        /// <summary>
        /// Adds a BlueFusion node relative to the target, rebuilds all PMs and returns the PM bound
        /// to the new node. If FindPMByDefNode finds no match, the result is null.
        /// </summary>
        public PFD.IPFDNode InsertNodeAt(PFD.IPFDNode targetNode, bool isSelected)
        {
            DefNode node = InsertNodeAtBFImpl(targetNode);
            ReloadData();

            return FindPMByDefNode(node);
        }

        /// <summary>
        /// For token combination rule groups, this returns true when an add would fill an empty
        /// group (count 0) or a removal would empty a one-child group (count 1). Outside such
        /// groups, it returns true only when removing a vocabulary library node.
        /// </summary>
        private bool NeedConfirmation(PFD.IPFDNode targetNode, bool isAdd)
        {
            bool ret = false;
            int count = -1;
            if (IsGroupTokenCombRule(targetNode, out count))
            {
                if (count == (isAdd ? 0 : 1))
                {
                    ret = true;
                }
            }
            else
            {
                if (targetNode is NodeLibVocabPM && (!isAdd))
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Uses the node itself if it is a group, otherwise its parent group. The count is taken
        /// from the BlueFusion children rather than the PM children. The chosen PM must be a NodePM
        /// whose model is a Group, or the casts fail.
        /// </summary>
        private bool IsGroupTokenCombRule(PFD.IPFDNode node, out int count)
        {
            INodePM pm = null;
            if (node is IGroupNodePM)
            {
                pm = node as INodePM;
            }
            else if (!(node is IGroupNodePM) && node.Group != null)
            {
                pm = node.Group as INodePM;
            }

            FendeVel.BlueFusionPP.Group bg = (pm as NodePM).BFPPNode as FendeVel.BlueFusionPP.Group;

            count = bg.GetNodes().Count;

            return bg.GetType() == typeof(FendeVel.BlueFusionPP.GroupTokenCombRule);
        }

        /// <summary>
        /// A leaf whose type is DefNode or derives directly from it is added through its own
        /// group's AddNode. A type that is Group or derives directly from it gets AddNode(null).
        /// Any other type leaves the result null. The insert event is published in all cases.
        /// </summary>
        private FendeVel.BlueFusionPP.DefNode InsertNodeAtBFImpl(PFD.IPFDNode targetNode)
        {
            FendeVel.BlueFusionPP.DefNode node = (targetNode as NodePM).BFPPNode;
            FendeVel.BlueFusionPP.DefNode ret = null;
            if (node.GetType() == typeof(FendeVel.BlueFusionPP.DefNode) || node.GetType().BaseType == typeof(FendeVel.BlueFusionPP.DefNode))
            {
                ret = node.GetGroup().AddNode(node);
            }
            else if (node.GetType() == typeof(FendeVel.BlueFusionPP.Group) || node.GetType().BaseType == typeof(FendeVel.BlueFusionPP.Group))
            {
                ret = ((FendeVel.BlueFusionPP.Group)node).AddNode(null);
            }

            aggregator.GetEvent<PFDNodeInsertEvent>().Publish(new PFDNodeInsertEventArgs(targetNode as INodePM));

            return ret;
        }

        /// <summary>
        /// Called after the BlueFusion insert or delete. When the group has just gone to one child
        /// after an insert, or to none after a delete, a forced reload rebuilds every PM. Otherwise
        /// a reload by ID keeps them. The sender passed on is the current selection, not the
        /// target.
        /// </summary>
        private void UpdateGroupTokenCombRulenNode(PFD.IPFDNode targetNode, bool isAdd)
        {
            int count = -1;
            if (IsGroupTokenCombRule(targetNode, out count))
            {
                if (count == (isAdd ? 1 : 0))
                {
                    OnPMRequireReload(selectedNode, new BoolEventArgs(true));
                }
                else
                {
                    OnPMRequireReload(selectedNode, new BoolEventArgs(false));
                }
            }
        }

        /// <summary>
        /// Undo and redo use this to put back the same PM object so that other undoables still
        /// referring to it remain valid. A fresh BlueFusion node is inserted at the target and the
        /// PM is rebound to it. The PM goes back into the cache before ReloadData so that LoadNodes
        /// finds it by reference.
        /// </summary>
        public void RecoverNode(PFD.IPFDNode nodePM, PFD.IPFDNode targetNode, bool needResetProperties)
        {
            recycledPMs.Remove(nodePM as INodePM);
            DefNode node = InsertNodeAtBFImpl(targetNode);
            (nodePM as NodePM).ReloadToBlueFusion(node);
            if (needResetProperties)
            {
                (nodePM as INodePM).Recover();
            }
            allPMCache.Add(nodePM as INodePM);

            ReloadData();
        }

        /// <summary>
        /// Every structural removal through this path ends in a full ReloadData, which resets the
        /// selection field.
        /// </summary>
        public void RemoveNode(PFD.IPFDNode node)
        {
            RemoveNodeModel(node);
            ReloadData();
        }

        /// <summary>
        /// Rearranges the BlueFusion model and then rebinds the existing PMs position by position.
        /// This requires the cached nodes list to be built and to match PPDef.GetNodes in count and
        /// order. No new PMs are created.
        /// </summary>
        public void ArrangeNodesDefault()
        {
            this.PPDef.ArrangeNodesDefault();

            ResetBlueFusionNode(this.PPDef.GetNodes(), this.nodes);

            RefreshDefValid();
            LoadNotes();
            FireNodesChangedEvent(null);
        }

        /// <summary>
        /// direction true moves up. ReloadData clears the selection, so the node is selected again
        /// afterwards, going through null to force the command update.
        /// </summary>
        public void MoveUpDownNode(PFD.IPFDNode node, bool direction)
        {
            FendeVel.BlueFusionPP.DefNode bfNode = (node as NodePM).BFPPNode;
            FendeVel.BlueFusionPP.Group bfGroup = (node.Group as NodePM).BFPPNode as FendeVel.BlueFusionPP.Group;
            if (direction)
            {
                bfGroup.MoveUp(bfNode);
            }
            else
            {
                bfGroup.MoveDown(bfNode);
            }
            ReloadData();
            SelectedNode = null;
            SelectedNode = node;
        }

        /// <summary>
        /// Creates the BlueFusion note and its PM and records an AddNoteUndoable, so Undo removes
        /// the note first. It also appends the note to the search queue. The new note becomes the
        /// selection.
        /// </summary>
        public PFD.IPFDNote AddNote(int x, int y)
        {
            NotePM pm = new NotePM(container, this.PPDef.AddNote());
            pm.Width = NOTE_DEFAULT_WIDTH;
            pm.Height = NOTE_DEFAULT_HEIGHT;
            pm.SetX(x, true);
            pm.SetY(y, true);
            this.notePMs.Add(pm);
            this.notes.Add(pm);
            FireNodesChangedEvent(pm, NodeChangedKind.ADD);
            this.SelectedNode = pm;
            mgrUndo.AddUndoable(new AddNoteUndoable(this, pm));
            AddToSearchQueue(pm);

            return pm;
        }

        /// <summary>
        /// Gives the same NotePM a new BlueFusion note and relinks it to the neighbours stored on
        /// it by RemoveNote. It is then put back in the search queue just after its previous
        /// neighbour. With no previous neighbour, IndexOf yields -1 and the note goes to index 0.
        /// </summary>
        public void RecoverNote(PFD.IPFDNote note)
        {
            recycledPMs.Remove(note as INodePM);
            NotePM pm = note as NotePM;
            pm.Recover(PPDef.AddNote());
            notePMs.Add(pm);
            notes.Add(pm);

            FireNodesChangedEvent(note, NodeChangedKind.ADD);
            this.SelectedNode = note;

            IPFDNode preNote = note.PreviousNode;
            IPFDNode nextNote = note.NextNode;
            if (preNote != null)
            {
                preNote.NextNode = note;
            }
            if (nextNote != null)
            {
                nextNote.PreviousNode = note;
            }
            searchQueue.Insert(searchQueue.IndexOf(preNote) + 1, note);
        }

        /// <summary>
        /// The note keeps its own PreviousNode and NextNode while its neighbours are linked past
        /// it, so RecoverNote can splice it back into the same place. The selection is cleared
        /// before the DELETE event if this note was selected.
        /// </summary>
        public void RemoveNote(PFD.IPFDNote note)
        {
            (note as INodePM).Hibernate();
            recycledPMs.Add(note as INodePM);
            PPDef.RemoveNote((note as NodePM).BFPPNode as Note);
            notePMs.Remove(note as NotePM);
            notes.Remove(note);

            if (SelectedNode == note)
            {
                SelectedNode = null;
            }
            FireNodesChangedEvent(note, NodeChangedKind.DELETE);

            IPFDNode preNote = note.PreviousNode;
            IPFDNode nextNote = note.NextNode;
            if (preNote != null)
            {
                preNote.NextNode = nextNote;
            }
            if (nextNote != null)
            {
                nextNote.PreviousNode = preNote;
            }
            searchQueue.Remove(note);
        }

        #endregion

        #region Event from each node and event procedure

        /// <summary>
        /// PFDNodeUpdateEvent comes from nodes of every open definition, so the handler acts only
        /// for nodes whose BlueFusion definition is this PPDef. The updated node becomes the
        /// selection. FocusNode is raised only while the undo manager is disabled.
        /// </summary>
        private void OnNodePropertiesUpdated(PFDNodeUpdateEventArgs args)
        {
            if (args != null && IsMyNode(args.Node))
            {
                FireNodesChangedEvent(args.Node);
                this.SelectedNode = args.Node;
                UpdateCommandStatus();

                if (!mgrUndo.IsEnabled)
                {
                    FirePropertyChanged("FocusNode");
                }

                FirePropertyChanged("StepToChangedCommand");
            }
        }

        /// <summary>
        /// Compares BlueFusion definition objects by reference. The argument must be a NodePM.
        /// </summary>
        private bool IsMyNode(INodePM nodePM)
        {
            return (nodePM as NodePM).BFPPNode.GetDefinition() == this.PPDef;
        }

        /// <summary>
        /// Every PM, cached or recycled, is disposed and unhooked before the lists are replaced.
        /// The undo history is cleared too, because its undoables refer to those PMs. noteOffset
        /// goes back to 0.
        /// </summary>
        private void ClearStatus()
        {
            mgrUndo.Clear();
            DisposeAllPMs();
            this.allPMCache.Clear();
            this.allPMCache = new List<INodePM>();
            this.recycledPMs.Clear();
            this.recycledPMs = new List<INodePM>();
            this.nodePMs.Clear();
            this.nodePMs = new List<INodePM>();
            this.notePMs.Clear();
            this.notePMs = new List<NotePM>();
            noteOffset = 0;
        }

        /// <summary>
        /// Matches by entity ID and updates the backing field directly, so the rename reported by
        /// another source adds no undo entry.
        /// </summary>
        private void OnQKBEntityRenamed(RenamedEventArgs args)
        {
            if (args.Entity != null && this.definition.ID == args.Entity.ID)
            {
                this.name = args.NewName;
                FirePropertyChanged("Name");
            }
        }

        /// <summary>
        /// A deprecation change for this definition is passed on as property changes and a
        /// POSITION_CHANGED redraw.
        /// </summary>
        private void OnDefinitionDeprecatedChanged(IQKBDefinition def)
        {
            if (def != null && this.definition.ID == def.ID)
            {
                FirePropertyChanged("IsDeprecate");
                FirePropertyChanged("DeprecateReplacement");
                FireNodesChangedEvent(null);
            }
        }

        /// <summary>
        /// Reselecting the same node through null forces selection flags and commands to be
        /// recomputed when settings are saved.
        /// </summary>
        private void OnDefaultSettingsSaving(object sender, CancelEventArgs e)
        {
            IPFDNode node = SelectedNode;
            SelectedNode = null;
            SelectedNode = node;
        }

        /// <summary>
        /// Runs only when this definition instance becomes active and the PMs exist. It
        /// revalidates, remembers the selection as a path ID, and then restores it after the
        /// REFRESH event. If any embedded-definition node is invalid, setting used flags is
        /// disabled on every group that has one.
        /// </summary>
        private void OnDefinitionActiveChanged(DefinitionActiveChangedEventArgs args)
        {
            if (args.Definition == this.definition && args.IsActive)
            {
                if (!isFirstTimeActive && nodePMs != null)
                {
                    RefreshDefValid();
                    // For a null selection the ID is an empty string. That matches nothing in
                    // GetNodeByID, because every computed ID contains at least one separator or
                    // note label.
                    string id = GetNodeId(SelectedNode as INodePM);
                    FireNodesChangedEvent(NodeChangedKind.REFRESH);
                    SelectedNode = null;
                    SelectedNode = GetNodeByID(id);

                    FirePropertyChanged("NeedUpdateSelectedNodePath");
                    FirePropertyChanged("NeedUpdateSelectedNode");

                    if (SelectedNode == null)
                    { this.FirePropertyChanged("SelectedNode"); }

                    bool isExistInvalidEmbedDefinition = false;
                    foreach (INodePM pm in allPMCache)
                    {
                        if (pm is NodeEmbedDefinitionTokenizePM && (!pm.IsValid))
                        {
                            isExistInvalidEmbedDefinition = true;
                        }
                    }

                    RefreshTokenGroup(isExistInvalidEmbedDefinition);
                }
                isFirstTimeActive = false;
            }
        }
        #endregion

        /// <summary>
        /// Setting used flags is allowed only when no embedded definition is invalid. The change is
        /// applied to all cached groups that support a used flag.
        /// </summary>
        private void RefreshTokenGroup(bool isExistInvalidEmbedDefinition)
        {
            foreach (INodePM pm in allPMCache)
            {
                if (pm is IGroupWithUsedFlagPM)
                {
                    ((IGroupWithUsedFlagPM)pm).CanSetUsedFlag = !isExistInvalidEmbedDefinition;
                }
            }
        }

        private void FireNodesChangedEvent(NodeChangedKind nodeChangedKind)
        {
            FireNodesChangedEvent(null, nodeChangedKind);
        }

        private void FireNodesChangedEvent(IPFDNode ret)
        {
            if (ret == null)
            {
                FireNodesChangedEvent(null, NodeChangedKind.POSITION_CHANGED);
            }
            else
            {
                FireNodesChangedEvent(ret, NodeChangedKind.NODE_CHANGED);
            }
        }

        /// <summary>
        /// Nothing happens when the view has not subscribed, including the validity refresh.
        /// NODE_CHANGED revalidates the whole diagram. ADD, DELETE, RELOAD, REFRESH and
        /// NODE_CHANGED recompute the disabled-by-previous flags unless the definition is
        /// read-only. POSITION_CHANGED and UNLOAD do neither.
        /// </summary>
        private void FireNodesChangedEvent(IPFDNode node, NodeChangedKind nodeChangedKind)
        {
            if (NodesChangedEvent != null)
            {
                NodesChangedEvent(new NodesChangedEventArgs((node == null) ? null : new List<IPFDNode>() { node }, nodeChangedKind));

                if (nodeChangedKind == NodeChangedKind.NODE_CHANGED)
                {
                    RefreshDefValid();
                }

                if (nodeChangedKind == NodeChangedKind.ADD ||
                    nodeChangedKind == NodeChangedKind.DELETE ||
                    nodeChangedKind == NodeChangedKind.RELOAD ||
                    nodeChangedKind == NodeChangedKind.REFRESH ||
                    nodeChangedKind == NodeChangedKind.NODE_CHANGED ||
                    nodeChangedKind == NodeChangedKind.ADD)
                {
                    if (!IsReadOnly)
                    {
                        RefreshNodesEnabled(nodePMs);
                    }
                }
            }
        }

        /// <summary>
        /// The order matters. The queue is cleared before LoadNodes refills it, the PMs are rebuilt
        /// (reusing cached ones), and then the notes. After that the lazy lists are invalidated and
        /// validity and enabled flags are recomputed before the view hears RELOAD. The selection
        /// field is cleared without deselecting or updating commands, so callers reassign
        /// SelectedNode afterwards.
        /// </summary>
        private void ReloadData()
        {
            this.searchQueue.Clear();
            nodePMs = LoadNodes(PPDef.GetNodes());
            LoadNotes();

            nodes = null;
            notes = null;
            selectedNode = null;
            RefreshDefValid();

            RefreshNodesEnabled(nodePMs);
            FireNodesChangedEvent(NodeChangedKind.RELOAD);
        }

        /// <summary>
        /// Pairs model nodes and PMs by index, so both lists must be in the same order and the PM
        /// list at least as long. For used groups, each child's group and index are renumbered
        /// before recursing. For example, children [a,b] get indices 0 and 1.
        /// </summary>
        private void ResetBlueFusionNode(List<FendeVel.BlueFusionPP.DefNode> nodes, IList<PFD.IPFDNode> pms)
        {
            for (int index = 0, size = nodes.Count; index < size; ++index)
            {
                PFD.IPFDNode pm = pms[index];
                (pm as NodePM).ReloadToBlueFusion(nodes[index]);

                if (pm is IGroupNodePM && ((IGroupNodePM)pm).IsUsed)
                {
                    FendeVel.BlueFusionPP.Group group = nodes[index] as FendeVel.BlueFusionPP.Group;
                    List<FendeVel.BlueFusionPP.DefNode> childrenNodes = group.GetNodes();

                    int i = 0;
                    foreach (FendeVel.BlueFusionPP.DefNode child in childrenNodes)
                    {
                        child.SetGroup(group, i++);
                    }

                    ResetBlueFusionNode(childrenNodes, (pm as IGroupNodePM).Children);
                }
            }
        }

        /// <summary>
        /// SingleOrDefault throws if two cached PMs match. In ID mode, GetNodeId is recomputed from
        /// the model node for every cached item compared, and it is matched against the ID that
        /// SetIDForAllPM stored on each PM.
        /// </summary>
        private INodePM FindPMByDefNode(DefNode node)
        {
            INodePM ret = null;

            if (isFindByID)
            {
                ret = this.allPMCache.SingleOrDefault((item) =>
                {
                    return item.ID == GetNodeId(node);
                });

            }
            else
            {
                ret = this.allPMCache.SingleOrDefault((item) =>
                {
                    return node.Equals((item as NodePM).BFPPNode);
                });
            }

            return ret;
        }

        /// <summary>
        /// Depth-first over one sibling list. Each PM joins the search queue before its children,
        /// so the queue is in pre-order. Cached PMs are rebound, while new ones are resolved and
        /// hooked for reload and clear-undo requests. Inconnects are then resolved within this
        /// sibling list only.
        /// </summary>
        private List<INodePM> LoadNodes(List<FendeVel.BlueFusionPP.DefNode> nodes)
        {
            List<INodePM> childrenPMs = new List<INodePM>();

            foreach (FendeVel.BlueFusionPP.DefNode node in nodes)
            {
                INodePM pm = FindPMByDefNode(node);

                if (pm == null)
                {
                    if (isNewAndFirstLoad && !definition.IsNewDupped)
                    {
                        SetDefaultValueForBF(node);
                    }

                    // The container must have an INodePM registration named with the full
                    // BlueFusion type name of every node type that can appear.
                    pm = container.Resolve<INodePM>(node.GetType().ToString());

                    (pm as NodePM).InitialFromBlueFusion(node);

                    allPMCache.Add(pm);

                    if (pm is IRequireReloadPM)
                    {
                        ((IRequireReloadPM)pm).RequireReload += new EventHandler<BoolEventArgs>(OnPMRequireReload);
                    }

                    if (pm is IRequireClearUndoPM)
                    {
                        ((IRequireClearUndoPM)pm).RequireClearUndo += new EventHandler(OnPMRequireClearUndo);
                    }
                }
                else
                {
                    (pm as NodePM).ReloadToBlueFusion(node);
                }

                childrenPMs.Add(pm);
                AddToSearchQueue(pm);

                if (pm is IGroupNodePM && ((IGroupNodePM)pm).IsUsed)
                {
                    LoadNodesFromGroup(pm as IGroupNodePM);
                }

                this.LastNode = pm;
            }

            UpdateInconnects(nodes, childrenPMs);

            return childrenPMs;
        }

        /// <summary>
        /// Only matchcode layout nodes get defaults; every other node type is left as loaded.
        /// </summary>
        private void SetDefaultValueForBF(DefNode node)
        {
            if (node is DefNodeMatchcodeLayout)
            {
                ((DefNodeMatchcodeLayout)node).SetAllAutomatic();
            }
        }

        /// <summary>
        /// Links the PM after the current tail in both directions. The first PM added gets no
        /// PreviousNode assigned here.
        /// </summary>
        private void AddToSearchQueue(INodePM pm)
        {
            if (this.searchQueue.Count > 0)
            {
                this.searchQueue[this.searchQueue.Count - 1].NextNode = pm;
                pm.PreviousNode = this.searchQueue[this.searchQueue.Count - 1];
            }
            
            this.searchQueue.Add(pm);
        }

        


        /// <summary>
        /// Node PMs are searched first and notes second. Both searches throw if two entries produce
        /// the same ID. The result is null when nothing matches.
        /// </summary>
        private INodePM GetNodeByID(string id)
        {
            INodePM ret = allPMCache.SingleOrDefault((item) =>
                {
                    return GetNodeId(item) == id;
                });


            if (ret == null)
            {
                ret = notePMs.SingleOrDefault((item) =>
                {
                    return GetNodeId(item) == id;
                });
            }

            return ret;
        }

        /// <summary>
        /// Ignored for a null sender and while the PM is being recovered. A forced reload is
        /// non-undoable and rebuilds every PM after ClearStatus. Otherwise each cached PM gets its
        /// path ID so that LoadNodes matches PMs by ID rather than by BlueFusion object. The
        /// selection is restored afterwards from the ID computed before the reload.
        /// </summary>
        private void OnPMRequireReload(object sender, BoolEventArgs isForceNew)
        {
            INodePM pm = sender as INodePM;

            if (pm != null && !pm.IsRecovering)
            {
                string currentNodeID = GetNodeId(pm);

                try
                {
                    if (isForceNew.Value)
                    {
                        existNonUndoableChanged = true;
                        aggregator.GetEvent<DefinitionExistNonUndoableChangedEvent>().Publish(definition);

                        ClearStatus();
                    }
                    else
                    {
                        SetIDForAllPM();
                        isFindByID = true;
                    }

                    ReloadData();

                    ClearIDForAllPM();
                    isFindByID = false;

                    INodePM newPM = GetNodeByID(currentNodeID);

                    if (newPM is NodeEmbedDefinitionTokenizePM)
                    {
                        // An invalid embedded-definition node disables setting used flags on
                        // groups; a valid one enables it.
                        RefreshTokenGroup(!(((IPFDNode)newPM).IsValid));
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    svcError.PromptException("Error", "Failed OnPMRequireReload: Error - {0}.", ex, MessageBoxButton.OK);
                }

                SelectedNode = GetNodeByID(currentNodeID);

                FirePropertyChanged("NeedUpdateSelectedNodePath");
                FirePropertyChanged("NeedUpdateSelectedNode");
            }
        }

        /// <summary>
        /// Ignored for a null sender or a PM that is recovering. Otherwise the undo history is
        /// dropped and the change is flagged as non-undoable.
        /// </summary>
        private void OnPMRequireClearUndo(object sender, EventArgs e)
        {
            INodePM pm = sender as INodePM;

            if (pm != null && !pm.IsRecovering)
            {
                existNonUndoableChanged = true;
                aggregator.GetEvent<DefinitionExistNonUndoableChangedEvent>().Publish(definition);

                mgrUndo.Clear();
            }
        }

        /// <summary>
        /// IDs are computed from the current PM tree before the reload, so they describe positions
        /// as they were before the model changed.
        /// </summary>
        private void SetIDForAllPM()
        {
            foreach (NodePM pm in allPMCache)
            {
                pm.ID = GetNodeId(pm as INodePM);
            }
        }

        /// <summary>
        /// Builds a path from the node up to the root. Each level adds the title for four token
        /// group types or an index label, followed by the separator. At the top level the path
        /// continues through inconnects. For example, child 2 of group 0 with no inconnects yields
        /// "[GlobalIndex-2]" S "[ChildIndex-0]" S "[Inconnect]". This must build exactly the same
        /// string as the PM overload, or ID matching fails.
        /// </summary>
        private string GetNodeId(DefNode node)
        {
            StringBuilder sb = new StringBuilder();

            if (node is FendeVel.BlueFusionPP.Note)
            {
                sb.AppendFormat(NOTE_ID_FMT, PPDef.GetNotes().IndexOf((FendeVel.BlueFusionPP.Note)node));
            }
            else
            {
                while (node != null)
                {
                    if (node.GetType() == typeof(FendeVel.BlueFusionPP.GroupTokenGender)
                        || node.GetType() == typeof(FendeVel.BlueFusionPP.GroupTokenStandardization)
                        || node.GetType() == typeof(FendeVel.BlueFusionPP.GroupTokenMatchCat)
                        || node.GetType() == typeof(FendeVel.BlueFusionPP.GroupTokenMatch))
                    {
                        sb.Append(node.GetTitle());
                    }
                    else
                    {
                        // Nodes without a group are indexed in the definition's top-level list.
                        // Nodes inside a group are indexed among their group's children.
                        sb.Append(node.GetGroup() == null ? string.Format("[ChildIndex-{0}]", PPDef.GetNodes().IndexOf(node).ToString()) : string.Format("[GlobalIndex-{0}]", node.GetGroup().GetNodes().IndexOf(node).ToString()));
                    }

                    sb.Append(spliter);
                    if (node.GetGroup() != null)
                    {
                        node = node.GetGroup();
                    }
                    else
                    {
                        IList<DefNode> inconnects = node.GetInconnects();
                        // With several inconnects only the first branch is followed, and a marker
                        // plus separator is added per level until a single or no inconnect
                        // remains.
                        while (inconnects.Count > 1)
                        {
                            sb.Append(spliterOfMultiInconnects);
                            sb.Append(spliter);
                            inconnects = inconnects[0].GetInconnects();
                        }

                        if (inconnects.Count == 0)
                        {
                            node = null;
                            sb.Append(spliterOfInconnects);
                        }
                        else if (inconnects.Count == 1)
                        {
                            node = inconnects[0];
                            sb.Append(spliterOfInconnects);
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Mirrors the model overload using PM data: Title, nodePMs, Children and Inconnects. Notes
        /// are indexed in notePMs. A null PM gives an empty string.
        /// </summary>
        private string GetNodeId(INodePM pm)
        {
            StringBuilder sb = new StringBuilder();

            if (pm is IPFDNote)
            {
                sb.AppendFormat(NOTE_ID_FMT, notePMs.IndexOf((NotePM)pm));
            }
            else
            {
                while (pm != null)
                {
                    if (((NodePM)pm).BFPPNode.GetType() == typeof(GroupTokenGender)
                        || ((NodePM)pm).BFPPNode.GetType() == typeof(GroupTokenStandardization)
                        || ((NodePM)pm).BFPPNode.GetType() == typeof(GroupTokenMatchCat)
                        || ((NodePM)pm).BFPPNode.GetType() == typeof(GroupTokenMatch))
                    {
                        sb.Append(pm.Title);
                    }
                    else
                    {
                        sb.Append(pm.Group == null ? string.Format("[ChildIndex-{0}]", nodePMs.IndexOf(pm)) : string.Format("[GlobalIndex-{0}]", pm.Group.Children.IndexOf(pm)));
                    }

                    sb.Append(spliter);
                    if (((NodePM)pm).Group != null)
                    {
                        pm = ((NodePM)pm).Group as INodePM;
                    }
                    else
                    {
                        IList<IPFDNode> inconnects = pm.Inconnects;
                        while (inconnects.Count > 1)
                        {
                            sb.Append(spliterOfMultiInconnects);
                            sb.Append(spliter);
                            inconnects = inconnects[0].Inconnects;
                        }

                        if (inconnects.Count == 0)
                        {
                            pm = null;
                            sb.Append(spliterOfInconnects);
                        }
                        else if (inconnects.Count == 1)
                        {
                            pm = inconnects[0] as INodePM;
                            sb.Append(spliterOfInconnects);
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Resets the stored IDs so that later ID-mode lookups cannot match values left over from
        /// an earlier reload.
        /// </summary>
        private void ClearIDForAllPM()
        {
            foreach (NodePM pm in allPMCache)
            {
                pm.ID = "";
            }
        }

        /// <summary>
        /// Sets each BlueFusion child's group and index before LoadNodes builds their PMs. It then
        /// replaces the group's Children and sets each child's Group back-reference.
        /// </summary>
        private void LoadNodesFromGroup(IGroupNodePM groupPM)
        {
            FendeVel.BlueFusionPP.Group group = (groupPM as NodePM).BFPPNode as FendeVel.BlueFusionPP.Group;
            List<FendeVel.BlueFusionPP.DefNode> childrenNodes = group.GetNodes();

            int i = 0;
            foreach (FendeVel.BlueFusionPP.DefNode node in childrenNodes)
            {
                node.SetGroup(group, i++);
            }

            List<INodePM> childrenPMs = LoadNodes(childrenNodes);
            groupPM.Children.Clear();
            foreach (NodePM child in childrenPMs)
            {
                groupPM.Children.Add(child);
                child.Group = groupPM;
            }

            UpdateInconnects(childrenNodes, childrenPMs);
        }

        /// <summary>
        /// Each inconnect must be one of the sibling nodes passed in. If it is not, IndexOf returns
        /// -1 and the indexer throws.
        /// </summary>
        private void UpdateInconnects(List<FendeVel.BlueFusionPP.DefNode> childrenNodes, List<INodePM> childrenPMs)
        {
            foreach (NodePM pm in childrenPMs)
            {
                pm.Inconnects = pm.BFPPNode.GetInconnects().Select<DefNode, IPFDNode>((conn) =>
                {
                    return childrenPMs[childrenNodes.IndexOf(conn)];
                }).ToList();
            }
        }

        /// <summary>
        /// Each model note reuses the first existing PM with equal position, size and title that
        /// has not been claimed yet. For example, two identical notes map to two different PMs.
        /// Notes with no match get a new PM. Existing PMs are not removed here.
        /// </summary>
        private void LoadNotes()
        {
            List<FendeVel.BlueFusionPP.Note> loadedNotes = PPDef.GetNotes();
            Dictionary<FendeVel.BlueFusionPP.Note, NotePM> oldLoadedNotes = new Dictionary<FendeVel.BlueFusionPP.Note, NotePM>();
            foreach (FendeVel.BlueFusionPP.Note node in loadedNotes)
            {
                // Find the note with the same pos and size firstly
                NotePM tempNote = null;
                foreach (NotePM pm in notePMs)
                {
                    if (IsEquale(node, pm.BFPPNode as FendeVel.BlueFusionPP.Note)
                        && !(oldLoadedNotes.Values.Contains(pm)))
                    {
                        tempNote = pm;
                        break;
                    }
                }

                if (tempNote == null)
                {
                    tempNote = new NotePM(container, node);
                    notePMs.Add(tempNote);
                    AddToSearchQueue(tempNote);
                }
                else
                {
                    tempNote.ReloadToBlueFusion(node);
                    AddToSearchQueue(tempNote);
                }

                oldLoadedNotes.Add(node, tempNote);
            }
        }

        /// <summary>
        /// Two null notes count as equal, and one null counts as unequal. Otherwise coordinates,
        /// size and title must all match.
        /// </summary>
        private bool IsEquale(FendeVel.BlueFusionPP.Note note1, FendeVel.BlueFusionPP.Note note2)
        {
            bool ret = false;

            if (note1 == null && note2 == null)
            {
                ret = true;
            }
            else if (note1 == null || note2 == null)
            {
                ret = false;
            }
            else
            {
                ret = note1.GetXCoord() == note2.GetXCoord() && note1.GetYCoord() == note2.GetYCoord() && note1.GetWidth() == note2.GetWidth() && note1.GetHeight() == note2.GetHeight() && note1.GetTitle() == note2.GetTitle();
            }

            return ret;
        }

        /// <summary>
        /// Every node-dependent command is reset first and then enabled by selection kind. The kind
        /// is the exact model type, or its direct base type, compared against DefNode, Group and
        /// Note. Leaves get open, insert and move commands, groups get insert and used-flag
        /// commands, and notes get remove and edit commands.
        /// </summary>
        private void UpdateCommandStatus()
        {
            InsertCmd.IsEnabled = false;
            RemoveCmd.IsEnabled = false;
            MoveUpCmd.IsEnabled = false;
            MoveDownCmd.IsEnabled = false;
            MoveLeftCmd.IsEnabled = false;
            MoveRightCmd.IsEnabled = false;
            EditNoteCmd.IsActive = false;
            SetUseFlagCmd.IsEnabled = false;
            SetUseFlagCmd.IsActive = false;

            EditFileCommandList.Clear();

            defCommands.OpenQKBFiles.Text = "Open";
            defCommands.OpenQKBFiles.ToolTip = "Open";
            defCommands.Insert.Text = "Insert";
            defCommands.Insert.ToolTip = "Insert";

            if (selectedNode != null && selectedNode is NodePM)
            {
                FendeVel.BlueFusionPP.DefNode node = (selectedNode as NodePM).BFPPNode;
                Type type = node.GetType();
                if (type != typeof(FendeVel.BlueFusionPP.DefNode) && type != typeof(FendeVel.BlueFusionPP.Group) && type != typeof(FendeVel.BlueFusionPP.Note))
                {
                    type = node.GetType().BaseType;
                }

                if (type == typeof(FendeVel.BlueFusionPP.DefNode))
                {
                    UpdateCommandForNode(selectedNode as INodePM);
                }
                else if (type == typeof(FendeVel.BlueFusionPP.Group))
                {
                    FendeVel.BlueFusionPP.Group group = node as FendeVel.BlueFusionPP.Group;

                    if (group.GetCanAddNode())
                    {
                        string containedTitle = group.GetContainedTypeTitle();
                        containedTitle = ConvertTitle(containedTitle);

                        if (!string.IsNullOrEmpty(containedTitle))
                        {
                            // The caption doubles underscores because WPF treats a single
                            // underscore as an access-key marker. The tooltip keeps the plain
                            // title.
                            defCommands.Insert.Text = string.Format("Insert New {0}", containedTitle.Replace("_", "__"));
                            defCommands.Insert.ToolTip = string.Format("Insert New {0}", containedTitle);
                            InsertCmd.IsEnabled = !IsReadOnly;
                        }
                    }

                    if (selectedNode is IGroupWithUsedFlagPM)
                    {
                        defCommands.SetUsedFlag.IsChecked = ((IGroupWithUsedFlagPM)selectedNode).UsedFlag;
                        defCommands.SetUsedFlag.Text = ((IGroupWithUsedFlagPM)selectedNode).UsedText;
                        SetUseFlagCmd.IsEnabled = !((INodePropertyPM)selectedNode).IsReadOnly && ((IGroupWithUsedFlagPM)selectedNode).CanSetUsedFlag;
                        SetUseFlagCmd.IsActive = true;
                    }
                }
                else if (type == typeof(FendeVel.BlueFusionPP.Note))
                {
                    RemoveCmd.IsEnabled = !IsReadOnly;
                    EditNoteCmd.IsEnabled = !IsReadOnly;
                    EditNoteCmd.IsActive = true;
                }
            }

            // Open is enabled for several openable entities even when read-only. For exactly one
            // entity it is enabled only when the definition is writable.
            openQKBFilesCmd.IsEnabled = EditFileCommandList.Count > 1 || (EditFileCommandList.Count == 1 && !IsReadOnly);
            FirePropertyChanged("EditFileCommandList");
        }

        /// <summary>
        /// Fills the open-file commands from the node's openable entities. With exactly one, the
        /// caption names its type and title. Insert, remove and move commands are enabled only
        /// inside a group and when not read-only. Up and down follow the group's move checks, and
        /// left and right copy them.
        /// </summary>
        private void UpdateCommandForNode(INodePM nodePM)
        {
            FendeVel.BlueFusionPP.DefNode node = (nodePM as NodePM).BFPPNode;

            IList<IQKBEntity> openableEntities = ((INodePropertyPM)nodePM).GetOpenableEntities();
            if (openableEntities == null)
            {
                openableEntities = new List<IQKBEntity>();
            }
            foreach (IQKBEntity entity in openableEntities)
            {
                EditFileCommandList.Add(new OpenQKBFileCommand(this.aggregator, entity) { IsReadOnly = this.IsReadOnly});
            }

            if (EditFileCommandList.Count == 1)
            {
                OpenQKBFileCommand command = EditFileCommandList[0] as OpenQKBFileCommand;
                defCommands.OpenQKBFiles.Text = string.Format("Open {0}: {1}", command.TypeName, command.Text.Replace("_", "__"));
                defCommands.OpenQKBFiles.ToolTip = string.Format("Open {0}: {1}", command.TypeName, command.Text);
            }

            FendeVel.BlueFusionPP.Group group = node.GetGroup();
            bool isInSideGroup = group != null;

            if (node.GetGroup() != null && node.GetGroup().GetCanAddNode())
            {
                string containedTitle = node.GetInsertTitle();
                containedTitle = ConvertTitle(containedTitle);
                if (!string.IsNullOrEmpty(containedTitle))
                {
                    defCommands.Insert.Text = string.Format("Insert New {0}", containedTitle.Replace("_", "__"));
                    defCommands.Insert.ToolTip = string.Format("Insert New {0}", containedTitle);
                }
            }

            // Activity comes from the node itself. Right copies left and down copies up.
            MoveLeftCmd.IsActive = node.MoveLeftRight();
            MoveUpCmd.IsActive = node.MoveUpDown();
            MoveRightCmd.IsActive = MoveLeftCmd.IsActive;
            MoveDownCmd.IsActive = MoveUpCmd.IsActive;

            if (isInSideGroup && !IsReadOnly)
            {
                InsertCmd.IsEnabled = group.GetCanAddNode();
                RemoveCmd.IsEnabled = group.GetCanRemoveNode() && node.CanRemove();

                bool isCanMoveUp = group.GetCanMoveUp(node);
                bool isCanMoveDown = group.GetCanMoveDown(node);
                MoveUpCmd.IsEnabled = isCanMoveUp;
                MoveDownCmd.IsEnabled = isCanMoveDown;
                MoveLeftCmd.IsEnabled = isCanMoveUp;
                MoveRightCmd.IsEnabled = isCanMoveDown;
            }
        }

        /// <summary>
        /// Replaces long library titles with "Regex Library" for regex-normalization and transform
        /// definitions. This applies only when the selected node's model is one of the listed
        /// library types. SelectedNode must be a NodePM here.
        /// </summary>
        private string ConvertTitle(string title)
        {
            if (definition.DefType == QKBDefinitionTypes.REGEX_NORMALIZATION || definition.DefType == QKBDefinitionTypes.TRANSFORM)
            {
                if ((((NodePM)this.SelectedNode).BFPPNode is FendeVel.BlueFusionPP.DefNodeLibRegexNormalization) ||
                    (((NodePM)this.SelectedNode).BFPPNode is FendeVel.BlueFusionPP.GroupLibRegexNormalization) ||
                    (((NodePM)this.SelectedNode).BFPPNode is FendeVel.BlueFusionPP.DefNodeLibRegexPostprocessing) ||
                    (((NodePM)this.SelectedNode).BFPPNode is FendeVel.BlueFusionPP.GroupLibRegexPostprocessing))
                {
                    if (title.Contains("Normalization Regex Library") ||
                        title.Contains("Postprocessing Regex Library"))
                    {
                        title = "Regex Library";
                    }
                }
            }

            if (definition.DefType == QKBDefinitionTypes.TRANSFORM)
            {
                if ((((NodePM)this.SelectedNode).BFPPNode is FendeVel.BlueFusionPP.DefNodeLibRegexTransform) ||
                    (((NodePM)this.SelectedNode).BFPPNode is FendeVel.BlueFusionPP.GroupLibRegexTransform))
                {
                    if (title.Contains("Transform Regex Library"))
                    {
                        title = "Regex Library";
                    }
                }
            }

            return title;
        }

        /// <summary>
        /// The definition counts as valid only if GetValid returns true with an empty message and
        /// every node is valid. An exception from GetValid counts as invalid. Node validation still
        /// runs in that case.
        /// </summary>
        private void RefreshDefValid()
        {
            string message = String.Empty;
            bool defValid = false;
            try
            {
                if (this.PPDef != null)
                {
                    defValid = this.PPDef.GetValid(ref message);
                }
            }
            catch (Exception) { }

            bool nodesValid = RefreshNodesValid(nodePMs);

            IsValid = defValid && string.IsNullOrEmpty(message) && nodesValid;
        }

        /// <summary>
        /// Visits every node even after an invalid one is found, because ValidateChanges must run
        /// on each. Children of a used group are validated before the group itself. Validity caches
        /// are reset first. The result is false if any node in the tree is invalid.
        /// </summary>
        private bool RefreshNodesValid(IList<INodePM> nodes)
        {
            bool nodesValid = true;
            foreach (INodePM pm in nodes)
            {
                pm.IsValidCacheAvaliable = pm.IsSubTextCacheAvaliable = false;
                if (pm is IGroupNodePM && ((IGroupNodePM)pm).IsUsed)
                {
                    bool childrenValid = RefreshNodesValid(((IGroupNodePM)pm).Children.Select((item) => { return item as INodePM; }).ToList());
                    if (nodesValid)
                    {
                        nodesValid = childrenValid;
                    }
                }

                ((INodePropertyPM)pm).ValidateChanges();
                if (nodesValid)
                {
                    nodesValid = pm.IsValid;
                }
            }

            return nodesValid;
        }

        /// <summary>
        /// Within one sibling list, once an invalid node has been seen, each later node of the same
        /// type as the sibling just before it is disabled. For example, with A(X, invalid), B(X),
        /// C(Y), D(Y), B and D are disabled and A and C are not. Each child list starts its own
        /// scan.
        /// </summary>
        private void RefreshNodesEnabled(IList<INodePM> nodes)
        {
            bool reset = false;
            Type preType = null;
            foreach (INodePM pm in nodes)
            {
                if (pm is IGroupNodePM && ((IGroupNodePM)pm).IsUsed)
                {
                    RefreshNodesEnabled(((IGroupNodePM)pm).Children.Select((item) => { return item as INodePM; }).ToList());
                }

                ((INodePropertyPM)pm).IsDisabledByPreviousNode = reset && pm.GetType() == preType;

                if (!reset && !pm.IsValid)
                {
                    reset = true;
                }
                preType = pm.GetType();
            }
        }

        /// <summary>
        /// A layout the user has modified is kept. Otherwise default positions are applied on every
        /// load and refresh.
        /// </summary>
        private void TryAutoArrange()
        {
            if (!PPDef.GetLayoutUserModified())
            {
                PPDef.ArrangeNodesDefault();
            }
        }

        /// <summary>
        /// The node must be inside a group, because its group's model performs the removal. The PM
        /// is hibernated and kept for undo, and removed from the cache. No reload happens here.
        /// </summary>
        private void RemoveNodeModel(PFD.IPFDNode node)
        {
            ((INodePropertyPM)node).Hibernate();
            recycledPMs.Add(node as INodePM);
            FendeVel.BlueFusionPP.DefNode bfNode = (node as NodePM).BFPPNode;
            ((node.Group as NodePM).BFPPNode as FendeVel.BlueFusionPP.Group).RemoveNode(bfNode);
            allPMCache.Remove(node as INodePM);
        }
        #endregion


        #region Implement IDisposable

        /// <summary>
        /// Disposes the PMs and then removes every subscription and command registration made in
        /// the constructor and InitCommands. The instance is not usable afterwards.
        /// </summary>
        public void Dispose()
        {
            DisposeAllPMs();
            this.nodePMs = null;
            this.allPMCache = null;
            this.nodes = null;
            this.notes = null;
            EditFileCommandList.Clear();
            EditFileCommandList = null;

            aggregator.GetEvent<PFDNodeUpdateEvent>().Unsubscribe(OnNodePropertiesUpdated);
            aggregator.GetEvent<QKBEntityRenamedEvent>().Unsubscribe(OnQKBEntityRenamed);
            aggregator.GetEvent<DefinitionDeprecateChangedEvent>().Unsubscribe(OnDefinitionDeprecatedChanged);
            aggregator.GetEvent<DefinitionActiveChangedEvent>().Unsubscribe(OnDefinitionActiveChanged);
            Properties.Settings.Default.SettingsSaving -= new SettingsSavingEventHandler(OnDefaultSettingsSaving);

            ((CompositeCommand)defCommands.OpenQKBFiles).UnregisterCommand(openQKBFilesCmd);
            ((CompositeCommand)defCommands.AddNote).UnregisterCommand(AddNoteCmd);
            ((CompositeCommand)defCommands.Insert).UnregisterCommand(InsertCmd);
            ((CompositeCommand)defCommands.Remove).UnregisterCommand(RemoveCmd);
            ((CompositeCommand)defCommands.EditNote).UnregisterCommand(EditNoteCmd);
            ((CompositeCommand)defCommands.SetUsedFlag).UnregisterCommand(SetUseFlagCmd);
            ((CompositeCommand)defCommands.Hold).UnregisterCommand(HoldCmd);
            ((CompositeCommand)defCommands.AutoLayout).UnregisterCommand(AutoLayoutCmd);
            ((CompositeCommand)defCommands.MoveUp).UnregisterCommand(MoveUpCmd);
            ((CompositeCommand)defCommands.MoveDown).UnregisterCommand(MoveDownCmd);
            ((CompositeCommand)defCommands.MoveLeft).UnregisterCommand(MoveLeftCmd);
            ((CompositeCommand)defCommands.MoveRight).UnregisterCommand(MoveRightCmd);
            ((CompositeCommand)defCommands.ZoomIn).UnregisterCommand(ZoomInCmd);
            ((CompositeCommand)defCommands.ZoomOut).UnregisterCommand(ZoomOutCmd);
            ((CompositeCommand)defCommands.ResetZoom).UnregisterCommand(ResetZoomCmd);
        }


        private void DisposeAllPMs()
        {
            DisposeNodePMs(allPMCache);
            DisposeNodePMs(recycledPMs);
        }

        /// <summary>
        /// Handlers are unhooked before disposal so that a disposed PM cannot call back into this
        /// model. Null entries skip Dispose.
        /// </summary>
        private void DisposeNodePMs(IList<INodePM> nodePMs)
        {
            foreach (var pm in nodePMs)
            {
                if (pm is IRequireReloadPM)
                {
                    ((IRequireReloadPM)pm).RequireReload -= new EventHandler<BoolEventArgs>(OnPMRequireReload);
                }

                if (pm is IRequireClearUndoPM)
                {
                    ((IRequireClearUndoPM)pm).RequireClearUndo -= new EventHandler(OnPMRequireClearUndo);
                }

                if (pm != null)
                {
                    pm.Dispose();
                }
            }
        }

        /// <summary>
        /// The modifier is stored in the BlueFusion definition as its owner.
        /// </summary>
        internal void SetModifier(string modifier)
        {
            PPDef.SetOwner(modifier);
        }

        internal string GetModifier()
        {
            return PPDef.GetOwner();
        }

        #endregion

        #region Undoable Unit

        /// <summary>
        /// Nested inside DefinitionPM, so undoables can reach private members such as name,
        /// noteOffset and the reload handlers of the owner.
        /// </summary>
        public abstract class PFDViewPMUndoable : AbstractUndoable
        {
            protected DefinitionPM owner;
            public PFDViewPMUndoable(DefinitionPM owner)
            {
                this.owner = owner;
            }
        }

        /// <summary>
        /// The old name is captured when the undoable is built, before Redo changes it.
        /// </summary>
        public class NameUndoable : PFDViewPMUndoable
        {
            private string oldName;
            private string newName;
            public NameUndoable(DefinitionPM owner, string newName)
                : base(owner)
            {
                this.oldName = this.owner.name;
                this.newName = newName;
            }

            public override void Redo()
            {
                this.owner.name = newName;
                this.owner.FirePropertyChanged("Name");
            }

            public override void Undo()
            {
                this.owner.name = oldName;
                this.owner.FirePropertyChanged("Name");
            }
        }

        /// <summary>
        /// for auto layout and/or insert new node
        /// </summary>
        public class PFDNodePosUndoable : PFDViewPMUndoable
        {
            /// <summary>
            /// The position snapshot is taken at the start of each Redo, before the change, and
            /// Undo restores it.
            /// </summary>
            protected PFDNodePositionResetters oldPositionSetters;

            public PFDNodePosUndoable(DefinitionPM owner)
                : base(owner) { }

            public override void Redo()
            {
                oldPositionSetters = new PFDNodePositionResetters(owner);
            }

            public override void Undo()
            {
                oldPositionSetters.ResetPositions();
                owner.FireNodePositionChangedEvent();
            }
        }

        /// <summary>
        /// Undo is the opposite move on the same node, so a move and its reverse must be exact
        /// inverses in the group order.
        /// </summary>
        public class MoveUpDownNodeUndoable : PFDViewPMUndoable
        {
            private FendeVel.Unity.CustomizeEditors.PFD.IPFDNode node;
            private bool isUp;

            public MoveUpDownNodeUndoable(DefinitionPM owner, FendeVel.Unity.CustomizeEditors.PFD.IPFDNode node, bool isUp)
                : base(owner)
            {
                this.node = node;
                this.isUp = isUp;
            }

            public override void Redo()
            {
                this.owner.MoveUpDownNode(node, isUp);
            }

            public override void Undo()
            {
                this.owner.MoveUpDownNode(node, !isUp);
            }
        }

        /// <summary>
        /// Created after AddNote has already added the note, so the first action on the stack is
        /// Undo. Redo recovers the same PM. noteOffset moves in step each way.
        /// </summary>
        public class AddNoteUndoable : PFDViewPMUndoable
        {
            private PFD.IPFDNote note;

            public AddNoteUndoable(DefinitionPM owner, PFD.IPFDNote note)
                : base(owner)
            {
                this.note = note;
            }

            public override void Redo()
            {
                owner.noteOffset += NOTE_INCREMENT;
                owner.RecoverNote(note);
            }

            public override void Undo()
            {
                owner.RemoveNote(note);
                owner.noteOffset -= NOTE_INCREMENT;
            }
        }

        /// <summary>
        /// The first Redo creates the node through InsertNodeAt. Later Redos bring back the same PM
        /// through RecoverNode, so undoables created after this one still refer to a live object.
        /// Undo removes the node and then restores the saved positions.
        /// </summary>
        public class InsertNodeUndoable : PFDNodePosUndoable
        {
            private PFD.IPFDNode targetObject;

            private PFD.IPFDNode insertedNode;

            public InsertNodeUndoable(PFD.IPFDNode targetObject, DefinitionPM owner)
                : base(owner)
            {
                this.targetObject = targetObject;
            }

            public override void Redo()
            {
                base.Redo();
                if (insertedNode == null)
                {
                    insertedNode = owner.InsertNodeAt(targetObject, false);
                }
                else
                {
                    owner.RecoverNode(insertedNode, targetObject, true);
                }
                owner.SelectedNode = insertedNode;
                owner.UpdateGroupTokenCombRulenNode(targetObject, true);
            }

            public override void Undo()
            {
                owner.RemoveNode(insertedNode);
                base.Undo();
                owner.SelectedNode = targetObject;
            }
        }

        /// <summary>
        /// The user-modified flag is saved at construction. Redo snapshots positions before and
        /// after arranging. If they differ, the flag is cleared so that later loads arrange by
        /// default again. Undo restores both the positions and the flag.
        /// </summary>
        public class AutoLayoutUndoable : PFDNodePosUndoable
        {
            private PFDNodePositionResetters newPositionSetters;
            private bool oldLayoutUserModifiedFlag;

            public AutoLayoutUndoable(DefinitionPM owner)
                : base(owner)
            {
                oldLayoutUserModifiedFlag = this.owner.GetLayoutUserModifiedFlag();
            }

            public override void Redo()
            {
                base.Redo();
                owner.ArrangeNodesDefault();
                newPositionSetters = new PFDNodePositionResetters(owner);
                if (IsDirty)
                {
                    owner.SetLayoutUserModifiedFlag(false);
                }
            }

            public override void Undo()
            {
                this.owner.FirePropertyChanged("NeedUpdateSelectedNodePath");

                base.Undo();

                this.owner.FirePropertyChanged("NeedUpdateSelectedNode");

                owner.SetLayoutUserModifiedFlag(oldLayoutUserModifiedFlag);
            }

            /// <summary>
            /// False before the first Redo. Afterwards it is true when the positions after layout
            /// differ from the snapshot taken before it.
            /// </summary>
            public bool IsDirty
            {
                get
                {
                    return newPositionSetters != null && !newPositionSetters.Equals(oldPositionSetters);
                }
            }
        }

        /// <summary>
        /// Undo recovers the same PM into its old place in the search queue.
        /// </summary>
        public class DeleteNoteUndoable : PFDViewPMUndoable
        {
            private PFD.IPFDNote note;

            public DeleteNoteUndoable(PFD.IPFDNote note, DefinitionPM owner)
                : base(owner)
            {
                this.note = note;
            }

            public override void Redo()
            {
                owner.RemoveNote(note);
            }

            public override void Undo()
            {
                owner.RecoverNote(note);
            }
        }

        /// <summary>
        /// The node must be in a group. The target is its next sibling, or the group itself when
        /// the node is last. For example, in [A,B,C], deleting B targets C and deleting C targets
        /// the group. The target is selected after the delete and used as the insert point on undo.
        /// </summary>
        public class DeleteNodeUndoable : PFDNodePosUndoable
        {
            private PFD.IPFDNode node;

            private PFD.IPFDNode targetObject;

            private bool isAbleToClearCache;

            public DeleteNodeUndoable(PFD.IPFDNode node, DefinitionPM owner, bool isAbleToClearCache)
                : base(owner)
            {
                this.node = node;
                this.isAbleToClearCache = isAbleToClearCache;

                IList<PFD.IPFDNode> siblings = node.Group.Children;

                if (siblings.IndexOf(this.node) == siblings.Count - 1)
                {
                    targetObject = node.Group;
                }
                else
                {
                    targetObject = siblings[siblings.IndexOf(this.node) + 1];
                }
            }

            /// <summary>
            /// For vocabulary nodes, when allowed, a forced reload follows. Its ClearStatus empties
            /// the undo stack, including this entry, which ExecuteRemoveNode recorded before
            /// calling Redo.
            /// </summary>
            public override void Redo()
            {
                base.Redo();
                owner.RemoveNode(node);
                owner.SelectedNode = targetObject;
                owner.UpdateGroupTokenCombRulenNode(node.Group, false);
                if (isAbleToClearCache)
                {
                    if (node is NodeLibVocabPM || node is NodeLibVocabNoisePM)
                    {
                        owner.OnPMRequireReload(node, new BoolEventArgs(true));
                    }
                }
            }

            public override void Undo()
            {
                owner.RecoverNode(node, targetObject, true);
                base.Undo();
                owner.SelectedNode = node;
            }
        }

        /// <summary>
        /// Built only for groups that support a used flag; any other node throws ArgumentException.
        /// Redo sets the opposite of the flag captured at construction, so repeating Redo gives the
        /// same result.
        /// </summary>
        public class SetUsedFlagUndoable : PFDViewPMUndoable
        {
            private IGroupWithUsedFlagPM groupWithUsedFlagPM;
            private bool oldFlag;

            public SetUsedFlagUndoable(DefinitionPM owner, PFD.IPFDNode node)
                : base(owner)
            {
                if (node is IGroupWithUsedFlagPM)
                {
                    groupWithUsedFlagPM = node as IGroupWithUsedFlagPM;
                    oldFlag = groupWithUsedFlagPM.UsedFlag;
                }
                else
                {
                    throw new ArgumentException("The node does not support the used flag.", "node");
                }
            }

            public override void Redo()
            {
                SetFlag(!oldFlag);
            }

            public override void Undo()
            {
                SetFlag(oldFlag);
            }

            private void SetFlag(bool usedFlag)
            {
                if (groupWithUsedFlagPM != null)
                {
                    groupWithUsedFlagPM.SetUsedFlag(usedFlag);
                }
            }
        }
        #endregion


        /// <summary>
        /// Drops the lazy lists, the search queue and the selection field but keeps every PM and
        /// the cache, so a later ReloadData can reuse them. The UNLOAD event triggers neither
        /// validation nor enabled-flag updates.
        /// </summary>
        internal void UnloadModel()
        {
            this.searchQueue.Clear();
            nodes = null;
            notes = null;
            selectedNode = null;
            FireNodesChangedEvent(NodeChangedKind.UNLOAD);
        }
    }
}
