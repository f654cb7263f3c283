/*
 * Presenter that connects a PFD diagram view to a DefinitionPM model. The constructor wires the
 * view's events and registers six command handlers with the shared definition commands, and
 * Dispose unhooks all of them. Model property changes are pushed into the view, such as selection,
 * zoom, edit commands and the search for free space. View selection changes flow back into
 * model.SelectedNode and decide which commands are enabled. A node drag becomes one undo step: a
 * preview-move snapshot records where the nodes started, and a one-shot 200 ms timer after the
 * last move records where they ended. Colour edits and grid options go through dialogs, and grid
 * options are also kept in application settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.GridOptionDialogView;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.NodeColorDialogView;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.PFDDiagram.Shapes;
using Point = System.Windows.Point;
using LinearGradientBrush = System.Windows.Media.LinearGradientBrush;

namespace FendeVel.Unity.CustomizeEditors.Views.PFDView
{
    #region PFD Presenter

    public class PFDPresenter : IPFDPresenter
    {
        #region Private vars

        private IIconService svcIcon;
        private IUndoManager mgrUndo;
        private IMessageBoxService svcMessageBox;
        /// <summary>
        /// Used only to resolve the grid-option and colour-chooser dialog presenters each time one
        /// is opened.
        /// </summary>
        private IUnityContainer container = null;

        private ICommands commands = null;
        private IDefinitionCommands defCommands = null;
        private ICustomizeCommands cusCommands = null;
        private IPFDView view;

        #region Drag N Drop Vars

        /// <summary>
        /// Time of the last preview-move event. A gap of more than 100 ms since this time marks the
        /// start of a new drag.
        /// </summary>
        private DateTime dtPreviewMoveLast = new DateTime();
        /// <summary>
        /// Time of the last NodeMoved event. It starts at DateTime's default value, so the first
        /// move never counts as part of a burst.
        /// </summary>
        private DateTime dtMovedLast = new DateTime();
        TimerCallback tc;
        /// <summary>
        /// One-shot timer that turns a burst of NodeMoved events into a single undo step. It is
        /// replaced on every move.
        /// </summary>
        System.Threading.Timer objTimer;
        /// <summary>
        /// Dispatcher of the thread that built the presenter. Timer callbacks run on a pool thread
        /// and use it to get back to the UI thread.
        /// </summary>
        System.Windows.Threading.Dispatcher uiDispatcher = null;

        #endregion

        #region Command handlers

        /// <summary>
        /// Handlers created in InitCommands. Selection and expand/collapse events switch their
        /// IsEnabled flags on and off.
        /// </summary>
        AgentCommand2 gridOptionCmd = null;
        AgentCommand2 stepToNextCommand = null;
        AgentCommand2 stepToPreviousCommand = null;
        AgentCommand2 collapseCmd = null;
        AgentCommand2 expandCmd = null;
        AgentCommand2 colorSelectionCmd = null;

        #endregion
        //--------------------------------Model -------------------------
        private DefinitionPM model;
        #endregion

        #region public parameters

        public DefinitionPM Model
        {
            // Null is ignored, so the current model stays in place. The view receives the model
            // before the presenter starts listening to its PropertyChanged.
            set
            {
                if (value != null)
                {
                    model = value;
                    view.Model = model;
                    model.PropertyChanged += OnModelPropertyChanged;
                }
            }
        }

        public PFDSelectionPath SelectedPath
        {
            // Passes straight through to the view. The presenter keeps no copy of the path.
            get { return view.SelectedPath; }
            set { view.SelectedPath = value; }
        }

        #endregion

        /// <summary>
        /// Must run on the UI thread, because the dispatcher captured at the end is where drag undo
        /// steps are later posted. Grid options from settings are applied here, before any model is
        /// assigned.
        /// </summary>
        public PFDPresenter (
            IIconService svcIcon,
            IUndoManager mgrUndo,
            IMessageBoxService svcMessageBox,
            ICommands commands,
            IDefinitionCommands defCommands,
            ICustomizeCommands cusCommands,
            IUnityContainer container,
            IRegionManager mgrRegions,
            IPFDView view)
        {
            this.svcIcon = svcIcon;
            this.svcMessageBox = svcMessageBox;
            this.container = container;
            this.mgrUndo = mgrUndo;
            this.commands = commands;
            this.defCommands = defCommands;
            this.view = view;

            this.view.RegionManager = mgrRegions;
            this.view.Commands = this.defCommands;
            this.cusCommands = cusCommands;

            this.view.PreviewNodeMove += new EventHandler(OnViewNodePreviewMoveDIACtrlEx);
            this.view.NodeMoved += new ObjectChangedEventHandler(OnViewNodeMovedDIACtrlEx);
            this.view.SelectionChanged += OnViewSelectionChanged;
            this.view.PFDLoaded += new EventHandler(OnPFDLoaded);
            this.view.PFDNodeCollapsedOrExpended += new EventHandler<BoolEventArgs>(OnViewPFDNodeCollapsedOrExpended); ;
            this.view.PFDPreviewKeyDown += new PreviewKeyDownEventHandler(OnViewPFDPreviewKeyDown);
            this.view.NodeDoubleClicked += new EventHandler(OnViewPFDNodeDoubleClicked);
            
            InitCommands();
            LoadGridOption();

            uiDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Each handler is registered with the matching composite command in defCommands. Dispose
        /// unregisters these same instances, so they must not be replaced after this point.
        /// </summary>
        private void InitCommands()
        {
            stepToNextCommand = new AgentCommand2(new Action(ExecuteStepToNext), true);
            stepToNextCommand.IsActive = true;
            this.defCommands.StepToNext.RegisterCommand(stepToNextCommand);

            stepToPreviousCommand = new AgentCommand2(new Action(ExecuteStepToPrevious), true);
            stepToPreviousCommand.IsActive = true;
            this.defCommands.StepToPrevious.RegisterCommand(stepToPreviousCommand);

            gridOptionCmd = new AgentCommand2(new Action(ExecuteGridOption), true);
            gridOptionCmd.IsActive = true;
            defCommands.GridOption.RegisterCommand(gridOptionCmd);
            
            collapseCmd = new AgentCommand2(new Action(ExecuteCollapseNode), false);
            collapseCmd.IsActive = true;
            defCommands.Collapse.RegisterCommand(collapseCmd);

            expandCmd = new AgentCommand2(new Action(ExecuteExpandNode), false);
            expandCmd.IsActive = true;
            defCommands.Expand.RegisterCommand(expandCmd);

            colorSelectionCmd = new AgentCommand2(new Action(ExecuteColorSelection), false);
            colorSelectionCmd.IsActive = true;
            defCommands.ColorSelection.RegisterCommand(colorSelectionCmd);
        }

        /// <summary>
        /// Acts only on the first selected item and replaces the whole selection with its
        /// NextStepNode. OnModelPropertyChanged enables this command only while the selected node
        /// has such a successor.
        /// </summary>
        private void ExecuteStepToNext()
        {
            if (view.SelectedItems == null || view.SelectedItems.Count == 0)
            {
                return;
            }
            PFD.IPFDNode nextNode = (view.SelectedItems[0] as PFD.IPFDNode).NextStepNode;
            view.SelectedItems = new List<PFD.IPFDNode>(){nextNode};
        }

        private void ExecuteStepToPrevious()
        {
            if (view.SelectedItems == null || view.SelectedItems.Count == 0)
            {
                return;
            }
            PFD.IPFDNode previousNode = (view.SelectedItems[0] as PFD.IPFDNode).PreviousStepNode;
            view.SelectedItems = new List<PFD.IPFDNode>(){previousNode};
        }

        /// <summary>
        /// Resolves a fresh dialog presenter each time and seeds it with the view's current grid
        /// settings. Values are copied back and saved only when Show returns true; a cancelled
        /// dialog changes nothing.
        /// </summary>
        private void ExecuteGridOption()
        {            
            GridOptionDialogPresenter gridOptionPresenter = container.Resolve<GridOptionDialogPresenter>();

            gridOptionPresenter.SelectedGridSize = view.GridSize;
            gridOptionPresenter.SelectedGridStyleValue = view.GridStyle;
            gridOptionPresenter.GridSnap = view.GridSnap;
            gridOptionPresenter.GridVisible = view.GridVisible;

            if (gridOptionPresenter.Show())
            {
                view.GridSize = gridOptionPresenter.SelectedGridSize;
                view.GridStyle= gridOptionPresenter.SelectedGridStyleValue;
                view.GridSnap = gridOptionPresenter.GridSnap;
                view.GridVisible = gridOptionPresenter.GridVisible;

                SaveGridOption();
            }
        }

        private void ExecuteCollapseNode()
        {
            SetExpand(false);
        }

        private void ExecuteExpandNode()
        {
            SetExpand(true);
        }

        /// <summary>
        /// Keeps exactly one of the two commands enabled. For example, SetExpand(false) collapses
        /// the group, disables Collapse and enables Expand.
        /// </summary>
        private void SetExpand(Boolean isExpand)
        {
            view.IsGroupExpanded = isExpand;
            collapseCmd.IsEnabled = isExpand;
            expandCmd.IsEnabled = !isExpand;
        }

        /// <summary>
        /// Recolours only the first selected node. The border colour is saved before the dialog
        /// opens, and both undoables reapply that same value in either direction.
        /// </summary>
        private void ExecuteColorSelection()
        {            
            if (view.SelectedItems != null && view.SelectedItems.Count > 0)
            {
                PFD.IPFDNode node = view.SelectedItems[0] as PFD.IPFDNode;

                Color originalBorderColor = node.BorderColor;
                IColorChooserDialogPresenter chooserPresenter = container.Resolve<ColorChooserDialogPresenter>();
                chooserPresenter.Title = node.Name + " - Change Color";
                // Null unless the background exactly matches one of the palette colours.
                BackgroundNodeColor? s = Translate2ColorName(node.BackgroundColor);
                if (s.HasValue)
                {
                    chooserPresenter.SelectedColor = s.Value;
                }
                // The dialog's default is the palette entry nearest to the node's default
                // background, so a default with no exact palette match still gets an entry.
                chooserPresenter.DefaultColor = FindClosestPFDColorInRGBSpace(node.DefaultBackgroundColor);

                // The dialog is parented to the WPF window that holds the view.
                chooserPresenter.Owner = Window.GetWindow(view as DependencyObject);
                if (chooserPresenter.Show())
                {
                    IUndoable undoable = null;
                    // A non-palette background is kept as a raw Color so that Undo can restore it
                    // exactly. A palette background is kept as its enum value.
                    if (!s.HasValue)
                    {
                        undoable = new UpdateNodeColorUndoable(view, node, node.BackgroundColor, chooserPresenter.SelectedColor, originalBorderColor);
                    }
                    else
                    {
                        undoable = new UpdateNodePFDColorUndoable(view, node, s.Value, chooserPresenter.SelectedColor, originalBorderColor);
                    }
                    // The change is applied through Redo first and only then recorded, so Undo and
                    // Redo share a single code path.
                    undoable.Redo();
                    mgrUndo.AddUndoable(undoable);
                }
            }
        }

        /// <summary>
        /// Compares the colour with the last gradient stop of each palette brush and ignores alpha.
        /// The strict less-than keeps the earliest enum value when distances tie. For example,
        /// (200,0,0) against a stop of (255,0,0) gives a distance of 55.
        /// </summary>
        private BackgroundNodeColor FindClosestPFDColorInRGBSpace(Color color)
        {
            double closeness = double.MaxValue;
            BackgroundNodeColor theClosestColor = BackgroundNodeColor.PFD_NONAME;
            foreach (BackgroundNodeColor c in Enum.GetValues(typeof(BackgroundNodeColor)))
            {
                LinearGradientBrush lgb = (ColorManager.GetBrushFor(c) as LinearGradientBrush);
                System.Windows.Media.Color c1= lgb.GradientStops[lgb.GradientStops.Count - 1].Color;
                double temp = DeltaE(color.R, color.G, color.B, c1.R, c1.G, c1.B);
                if (temp < closeness)
                {
                    closeness = temp;
                    theClosestColor = c;
                }
            }
            return theClosestColor;
        }

        /// <summary>
        /// Plain Euclidean distance over three components. The callers pass R, G and B values here.
        /// For example, (0,0,0) against (3,4,0) gives 5.
        /// </summary>
        private double DeltaE(double L1, double a1, double b1, double L2, double a2, double b2)
        {
            return Math.Sqrt(Math.Pow((L1 - L2), 2) + Math.Pow((a1 - a2), 2) + Math.Pow((b1 - b2), 2));
        }

        /// <summary>
        /// Requires an exact A, R, G and B match with a brush's last gradient stop. The loop never
        /// breaks, so if several entries share that colour, the last one in enum order wins.
        /// Returns null when nothing matches.
        /// </summary>
        private BackgroundNodeColor? Translate2ColorName(Color color)
        {
            BackgroundNodeColor? ret = null;
            foreach (BackgroundNodeColor c in Enum.GetValues(typeof(BackgroundNodeColor)))
            {
                LinearGradientBrush lgb = (ColorManager.GetBrushFor(c) as LinearGradientBrush);
                if (color.A == lgb.GradientStops[lgb.GradientStops.Count - 1].Color.A)
                {
                    if (color.R == lgb.GradientStops[lgb.GradientStops.Count - 1].Color.R)
                    {
                        if (color.G == lgb.GradientStops[lgb.GradientStops.Count - 1].Color.G)
                        {
                            if (color.B == lgb.GradientStops[lgb.GradientStops.Count - 1].Color.B)
                            {
                                ret = c;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Dispatches on property names written as string literals, so renaming a model property
        /// silently stops the matching branch from running.
        /// </summary>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "EditFileCommandList")
            {
                view.EditFileCommandList = model.EditFileCommandList;
            }
            else if (e.PropertyName == "ZoomValue")
            {
                view.ZoomFactor = model.ZoomValue;
            }
            else if (e.PropertyName == "SelectedNode" || e.PropertyName == "FocusNode")
            {
                // SelectedNode and FocusNode both reset the view selection. Collapse and expand
                // are recomputed only for groups; for other nodes they keep their previous state.
                view.SelectedItems = new List<PFD.IPFDNode>() { model.SelectedNode };
                if (model.SelectedNode is PFD.IPFDGroup)
                {
                    collapseCmd.IsEnabled = view.IsGroupExpanded;
                    expandCmd.IsEnabled = !collapseCmd.IsEnabled;
                }

                stepToNextCommand.IsEnabled = model.SelectedNode != null && model.SelectedNode.NextStepNode != null;
                stepToPreviousCommand.IsEnabled = model.SelectedNode != null && model.SelectedNode.PreviousStepNode != null;
            }
            else if (e.PropertyName == "NeedEmptyAreaLocation")
            {
                // Searches outward along quarter-circle arcs: radius 10, 30, 50 and so on up to
                // 9990, at angles 0 to 80 degrees in 10-degree steps (90 is excluded). The first
                // free area of note-default size is written to EmptyAreaLocation. If none is
                // found, that property is left unchanged.
                double maxLength = 10000;
                int x = -1, y = -1;
                for (int i = 10; i < maxLength; i += 20)
                {
                    bool found = false;
                    for (int j = 0; j < 90; j += 10)
                    {
                        double angle = Math.PI / 180 * j;
                        double xx = i * Math.Cos(angle);
                        double yy = i * Math.Sin(angle);
                        {
                            // Skips a candidate whose truncated integer coordinates equal the last
                            // one tested, so the same pixel is not checked twice. At radius 10,
                            // for example, 0° gives (10,0) and 10° gives (9.85,1.74), which
                            // truncates to (9,1) and is tested.
                            if (x != (int)xx || y != (int)yy)
                            {
                                x = (int)xx;
                                y = (int)yy;
                                if (view.IsEmptyArea(xx, yy, model.NoteDefaultWidth, model.NoteDefaultHeight))
                                {
                                    model.EmptyAreaLocation = new Point(xx, yy);
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Stops the radius loop as soon as the angle loop finds a spot.
                    if (found)
                    {
                        break;
                    }
                }
            }
        }

        private void OnViewSelectionChanged(object source, SelectionEventArgs e)
        {
            // All three commands start disabled, so an empty selection leaves them that way.
            expandCmd.IsEnabled = false;
            collapseCmd.IsEnabled = false;
            colorSelectionCmd.IsEnabled = false;
            if (view.SelectedItems != null && view.SelectedItems.Count > 0)
            {
                PFD.IPFDNode node = view.SelectedItems[0] as PFD.IPFDNode;
                // Pushes the view's selection back into the model. Only the first selected item is
                // used.
                model.SelectedNode = node;
                if (node is PFD.IPFDGroup)
                {
                    collapseCmd.IsEnabled = view.IsGroupExpanded;
                    expandCmd.IsEnabled = !collapseCmd.IsEnabled;
                }
                bool isMyLayoutOnly = false;
                // A group with IsUsed false counts as layout-only and cannot be recoloured. A
                // read-only model also blocks recolouring.
                if (node is PFD.IPFDGroup && !((PFD.IPFDGroup)node).IsUsed)
                {
                    isMyLayoutOnly = true;
                }
                colorSelectionCmd.IsEnabled = node != null && !model.IsReadOnly && !isMyLayoutOnly;
            }
        }

        private void OnPFDLoaded(Object sender, EventArgs e)
        {
            // Once the diagram loads, the first model node is selected, provided the model has any
            // nodes.
            if (model.Nodes != null && model.Nodes.Count > 0)
            {
                view.SelectedItems = new List<PFD.IPFDNode>() { model.Nodes[0]};
            }
        }

        /// <summary>
        /// Preview events closer than 100 ms together count as one drag and keep the first snapshot
        /// as the undo 'before' state. For example, events at 0, 50 and 90 ms take one snapshot,
        /// and an event at 400 ms takes a new one. Duration() makes the gap absolute.
        /// </summary>
        private void OnViewNodePreviewMoveDIACtrlEx(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            TimeSpan ti = dt.Subtract(dtPreviewMoveLast);
            ti = ti.Duration();
            if (ti.TotalMilliseconds > 100)
            {
                previousPositionSetters = new PFDNodePositionResetters(model);
            }
            dtPreviewMoveLast = dt;
        }
        private void OnViewNodeMovedDIACtrlEx(object o)
        {

            DateTime dt = DateTime.Now;
            TimeSpan ti = dt.Subtract(dtMovedLast);
            ti = ti.Duration();
            // A move within 100 ms of the previous one cancels the pending timer, so only the last
            // move in a burst produces an undo step.
            if (ti.TotalMilliseconds < 100)
            {
                objTimer.Dispose();
            }
            dtMovedLast = dt;

            tc = OnTimerCallback;

            objTimer = new System.Threading.Timer(tc);
            // Fires once, 200 ms after this move; the infinite period means it never repeats.
            objTimer.Change(200, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the work is posted to the UI dispatcher. The null check
        /// covers a Dispose that happens between the timer firing and the posted work running.
        /// </summary>
        private void OnTimerCallback(object obj)
        {
            uiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                (System.Threading.ThreadStart)(() =>
                {
                    if (model == null || view == null)
                    {
                        return;
                    }
                    // The current positions form the 'after' snapshot. They are paired with the
                    // 'before' snapshot taken at the start of the drag.
                    PFDNodePositionResetters currentPositionSetter = new PFDNodePositionResetters(model);
                    IUndoable changeUndoable = new NodesPositionChangeUndoable(view, previousPositionSetters, currentPositionSetter, model);
                    changeUndoable.Redo();
                    mgrUndo.AddUndoable(changeUndoable);
                }));
        }

        /// <summary>
        /// Keeps the commands in line with the new state and mirrors it into the group's
        /// IsCollapsed flag. The sender is treated as an IPFDGroup.
        /// </summary>
        private void OnViewPFDNodeCollapsedOrExpended(Object sender, BoolEventArgs isExpanded)
        {
            expandCmd.IsEnabled = !isExpanded.Value;
            collapseCmd.IsEnabled = isExpanded.Value;

            (sender as PFD.IPFDGroup).IsCollapsed = !isExpanded.Value;
        }

        private void OnViewPFDPreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                // F5 runs Refresh only when its first registered handler exists and is enabled.
                if (cusCommands.Refresh.RegisteredCommands.Count != 0 && ((AgentCommand2)cusCommands.Refresh.RegisteredCommands[0]).IsEnabled)
                {
                    cusCommands.Refresh.Execute(null);
                }
            }
            else if (e.KeyCode == Keys.Tab)
            {
                var node = view.SelectedItems != null && view.SelectedItems.Count > 0 ? view.SelectedItems[0] as PFD.IPFDNode : null;
                if (node != null)
                {
                    // Tab moves to NextNode and Shift+Tab to PreviousNode. The modifier test is an
                    // exact equality, so other combinations that include Shift move forward.
                    PFD.IPFDNode nextNode = e.Modifiers == Keys.Shift ? node.PreviousNode : node.NextNode;
                    if (nextNode != null)
                    {
                        view.SelectedItems = new List<PFD.IPFDNode>() { nextNode };
                        // Marking Tab as an input key keeps it from being used for focus
                        // navigation, but only when the selection actually moved.
                        e.IsInputKey = true;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the presenter's own NodeDoubleClicked event with the original sender and
        /// arguments.
        /// </summary>
        private void OnViewPFDNodeDoubleClicked(Object sender, EventArgs e)
        {
            if (NodeDoubleClicked != null)
            {
                NodeDoubleClicked(sender, e);
            }
        }
        
        /// <summary>
        /// Writes the view's grid state into user settings and saves them, so LoadGridOption
        /// restores it the next time a presenter is built.
        /// </summary>
        private void SaveGridOption()
        {
            Settings.Default.PFDGridSize = view.GridSize;
            Settings.Default.PFDGridStyle = view.GridStyle;
            Settings.Default.PFDIsGridSnap = view.GridSnap;
            Settings.Default.PFDIsGridVisible = view.GridVisible;

            Settings.Default.Save();
        }

        private void LoadGridOption()
        {
            view.GridSize = Settings.Default.PFDGridSize;
            view.GridStyle = Settings.Default.PFDGridStyle;
            view.GridSnap = Settings.Default.PFDIsGridSnap;
            view.GridVisible = Settings.Default.PFDIsGridVisible;
        }

        public event EventHandler NodeDoubleClicked;

        
        /// <summary>
        /// 'Before' snapshot from the most recent drag start. The timer callback reads it when
        /// building the undo step.
        /// </summary>
        private PFDNodePositionResetters previousPositionSetters;
        /// <summary>
        /// Undo step that holds node positions before and after a drag. Each direction resets the
        /// positions and refreshes the view.
        /// </summary>
        public class NodesPositionChangeUndoable : AbstractUndoable
        {
            private IPFDView view;
            private PFDNodePositionResetters oldSetter;
            private PFDNodePositionResetters newSetter;
            private DefinitionPM model;
            private Boolean isNode;
            private Boolean oldLayoutUserModifiedFlag;

            public NodesPositionChangeUndoable(IPFDView view, PFDNodePositionResetters oldSetter, PFDNodePositionResetters newSetter, DefinitionPM model)
            {
                this.view = view;
                this.oldSetter = oldSetter;
                this.newSetter = newSetter;
                this.model = model;

                // Worked out once, from the model's selection at the time of the drag. Dragging a
                // note never touches the layout-user-modified flag.
                this.isNode = !(model.SelectedNode is PFD.IPFDNote);
                // Captured before Redo sets the flag to true, so Undo can restore whatever it was
                // beforehand.
                this.oldLayoutUserModifiedFlag = model.GetLayoutUserModifiedFlag();
            }

            public override void Redo()
            {
                this.newSetter.ResetPositions();
                this.view.Refresh();
                if (this.isNode)
                {
                    this.model.SetLayoutUserModifiedFlag(true);
                }
            }

            public override void Undo()
            {
                this.oldSetter.ResetPositions();
                this.view.Refresh();
                if (this.isNode)
                {
                    this.model.SetLayoutUserModifiedFlag(this.oldLayoutUserModifiedFlag);
                }
            }
        }

        /// <summary>
        /// Undo step whose old and new backgrounds are both palette entries. Each direction paints
        /// the brush's last gradient stop colour, reapplies the saved border, refreshes the view
        /// and reselects the node.
        /// </summary>
        public class UpdateNodePFDColorUndoable : AbstractUndoable
        {
            private IPFDView view;
            private PFD.IPFDNode node;
            private BackgroundNodeColor oldBackgroundColor;
            private BackgroundNodeColor newBackgroundColor;
            private Color borderColor;

            public UpdateNodePFDColorUndoable(IPFDView view, PFD.IPFDNode node, BackgroundNodeColor oldBackgroundColor, BackgroundNodeColor newBackgroundColor, Color borderColor)
            {
                this.view = view;
                this.node = node;
                this.oldBackgroundColor = oldBackgroundColor;
                this.newBackgroundColor = newBackgroundColor;
                this.borderColor = borderColor;
            }

            public override void Redo()
            {
                SetColor(this.newBackgroundColor, this.borderColor);
            }

            public override void Undo()
            {
                SetColor(this.oldBackgroundColor, this.borderColor);
            }

            void SetColor(BackgroundNodeColor backgroundColor, Color borderColor)
            {
                LinearGradientBrush brush = (ColorManager.GetBrushFor(backgroundColor) as LinearGradientBrush);
                Color leftBottomColor = Color.FromArgb(
                    brush.GradientStops[brush.GradientStops.Count-1].Color.A,
                    brush.GradientStops[brush.GradientStops.Count - 1].Color.R,
                    brush.GradientStops[brush.GradientStops.Count - 1].Color.G,
                    brush.GradientStops[brush.GradientStops.Count - 1].Color.B);
                this.node.BackgroundColor = leftBottomColor;
                this.node.BorderColor = borderColor;

                this.view.Refresh();
                this.view.SelectedItems = new List<PFD.IPFDNode>() { node };
            }
        }
        /// <summary>
        /// Undo step for a node whose old background was not a palette colour. Undo calls the Color
        /// overload and Redo calls the palette overload, chosen by argument type.
        /// </summary>
        public class UpdateNodeColorUndoable : AbstractUndoable
        {
            private IPFDView view;
            private PFD.IPFDNode node;
            private Color oldBackgroundColor;
            private BackgroundNodeColor newBackgroundColor;
            private Color borderColor;

            public UpdateNodeColorUndoable(IPFDView view, PFD.IPFDNode node, Color oldBackgroundColor, BackgroundNodeColor newBackgroundColor, Color borderColor)
            {
                this.view = view;
                this.node = node;
                this.oldBackgroundColor = oldBackgroundColor;
                this.newBackgroundColor = newBackgroundColor;
                this.borderColor = borderColor;
            }

            public override void Redo()
            {
                SetColor(this.newBackgroundColor, this.borderColor);
            }

            public override void Undo()
            {
                SetColor(this.oldBackgroundColor, this.borderColor);
            }

            /// <summary>
            /// Shared tail of both overloads: set the border, refresh the view and reselect the
            /// node.
            /// </summary>
            void SetColorBase(Color borderColor)
            {
                this.node.BorderColor = borderColor;

                this.view.Refresh();
                this.view.SelectedItems = new List<PFD.IPFDNode>() { node };
            }

            void SetColor(BackgroundNodeColor backgroundColor, Color borderColor)
            {
                LinearGradientBrush brush = (ColorManager.GetBrushFor(backgroundColor) as LinearGradientBrush);
                Color leftBottomColor = Color.FromArgb(
                    brush.GradientStops[brush.GradientStops.Count-1].Color.A,
                    brush.GradientStops[brush.GradientStops.Count - 1].Color.R,
                    brush.GradientStops[brush.GradientStops.Count - 1].Color.G,
                    brush.GradientStops[brush.GradientStops.Count - 1].Color.B);
                this.node.BackgroundColor = leftBottomColor;
                SetColorBase(borderColor);
            }

            void SetColor(Color backgroundColor, Color borderColor)
            {
                this.node.BackgroundColor = backgroundColor;
                SetColorBase(borderColor);
            }
        }

        #region IDisposable members

        #region IDisposable Members

        /// <summary>
        /// Stops any pending drag timer, unregisters the same command instances that were
        /// registered, and unhooks model and view events. Removing a handler through a new delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        public void Dispose()
        {
            if (objTimer != null)
            {
                objTimer.Dispose();
            }
            this.defCommands.StepToNext.UnregisterCommand(stepToNextCommand);
            this.defCommands.StepToPrevious.UnregisterCommand(stepToPreviousCommand);
            this.defCommands.GridOption.UnregisterCommand(gridOptionCmd);
            this.defCommands.Collapse.UnregisterCommand(collapseCmd);
            this.defCommands.Expand.UnregisterCommand(expandCmd);
            this.defCommands.ColorSelection.UnregisterCommand(colorSelectionCmd);
            if (this.model != null)
            {
                this.model.PropertyChanged -= OnModelPropertyChanged;
            }
            this.model = null;

            this.view.PreviewNodeMove -= new EventHandler(OnViewNodePreviewMoveDIACtrlEx);
            this.view.NodeMoved -= new ObjectChangedEventHandler(OnViewNodeMovedDIACtrlEx);
            this.view.SelectionChanged -= OnViewSelectionChanged;
            this.view.PFDLoaded -= new EventHandler(OnPFDLoaded);
            this.view.PFDNodeCollapsedOrExpended -= new EventHandler<BoolEventArgs>(OnViewPFDNodeCollapsedOrExpended); ;
            this.view.PFDPreviewKeyDown -= new PreviewKeyDownEventHandler(OnViewPFDPreviewKeyDown);
            this.view.NodeDoubleClicked -= new EventHandler(OnViewPFDNodeDoubleClicked);
            this.view.Dispose();
            // Nulling the view and model makes a timer callback that is already queued return
            // without doing anything.
            this.view = null;
        }

        #endregion

        #endregion

        #region IViewPresenter Members

        public object Header
        {
            // Fixed header text shown for this presenter.
            get { return "PFD"; }
        }

        public object View
        {
            // Returns the injected view object itself, which is null after Dispose.
            get { return view; }
        }

        #endregion
    }

    #endregion
}
