/*
 * Shows the nodes and notes of an IPFDModel as a diagram in a WPF user control, using a WinForms
 * diagram control (DIACtrlEx) hosted in the WindowsFormsHost WinFH. Setting Model subscribes to
 * the model's change notifications and builds the diagram through Reload (Unload, create every
 * node and note, reattach diagram handlers) followed by Refresh. Later notifications choose
 * between a plain refresh, adding a single note, a full reload, or an unload. Diagram events are
 * re-raised as the view's own events, and the context menu is rebuilt for each node from the
 * commands given through Commands. Selection is exposed both as a one-element list and as an index
 * path that can be turned back into a node.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Controls;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PFD.Commands;
using FendeVel.Unity.CustomizeEditors.Views.PFDView;
using DIALib;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Events;

namespace FendeVel.Unity.CustomizeEditors.Views.PFDView
{
    /// <summary>
    /// Interaction logic for PFDView.xaml
    /// </summary>
    public partial class PFDView : UserControl, IPFDView
    {
        /// <summary>
        /// Both styles are loaded from application resources in InitializeDIAControl; the checked
        /// style is used for toggle commands in the context menu.
        /// </summary>
        Style boundMenuStyle;
        Style boundCheckedMenuStyle;
        /// <summary>
        /// Captured in the constructor and used to defer focus changes until after rendering.
        /// </summary>
        private Dispatcher uiDispatcher;

        DIACtrlEx diaCtrlEx;
        IPFDModel model;
        /// <summary>
        /// Index in the mapping saved by SaveIndexOfSelectedNode; -1 means nothing has been saved,
        /// and SetSelectedNodeAtSavedIndex then does nothing.
        /// </summary>
        int indexOfCurrentNode = -1;

        /// <summary>
        /// Becomes true on the first visibility change; until then selection changes do not scroll
        /// the diagram.
        /// </summary>
        bool isReady = false;
        /// <summary>
        /// Set first thing in Dispose so that a pending menu-closed handler leaves the released
        /// diagram control alone.
        /// </summary>
        bool isDisposing = false;
        /// <summary>
        /// Tracks whether WinFH holds keyboard focus, so a popup menu knows whether focus must be
        /// restored when it closes.
        /// </summary>
        bool isFocusOnPFD = false;
        /// <summary>
        /// Set the first time WinFH raises ContextMenuOpening and never cleared here; once set,
        /// popups opened by mouse are placed at the pointer.
        /// </summary>
        bool isHasOpenMenuByAPP = false;

        IDefinitionCommands commands;

        #region construct
        public PFDView()
        {
            // WinFH and the other named elements exist only after InitializeComponent, so the
            // diagram control must be created after it.
            InitializeComponent();
            InitializeDIAControl();
            this.uiDispatcher = Dispatcher.CurrentDispatcher;
            this.IsVisibleChanged += OnIsVisibleChanged;

            this.WinFH.LostFocus += OnWinFHLostFocus;
            this.WinFH.GotFocus += OnWinFHGotFocus;
            this.WinFH.ContextMenuOpening += OnWinFHContextMenuOpening;
            this.WinFH.ContextMenuClosing += OnWinFHContextMenuClosing;

            this.CTXMenuForWinFH.Opened += OnCTXMenuForWinFHOpened;
        }

        private void InitializeDIAControl()
        {
            // Creates the diagram control and puts it in the host. The defaults are a visible
            // 10-unit solid-line grid without snapping and a zoom factor of 1.0. Initialize is
            // called after these properties are set.
            diaCtrlEx = new DIACtrlEx();
            WinFH.Child = diaCtrlEx;

            diaCtrlEx.GridShown = true;
            diaCtrlEx.GridSize = 10;
            diaCtrlEx.GridSnap = false;
            diaCtrlEx.GridStyle = "SolidLine";
            diaCtrlEx.Location = new System.Drawing.Point(0, 0);
            diaCtrlEx.Name = "diaCtrlEx1";
            diaCtrlEx.Size = new System.Drawing.Size(30, 20);
            diaCtrlEx.TabIndex = 1;
            diaCtrlEx.ZoomFactor = 1.0;

            diaCtrlEx.Initialize();
            // The as-casts leave a style null if the resource is not a Style.
            boundMenuStyle = Application.Current.FindResource("BoundMenuItemStyle") as Style;
            boundCheckedMenuStyle = Application.Current.FindResource("BoundCheckedMenuItemStyle") as Style;
        }

        #endregion

        #region handle events from winformcontrols

        /// <summary>
        /// Runs when the diagram asks for a node menu. If WinFH had focus, the focused element is
        /// remembered and focus moves to DP1 while the menu is open. The menu is then rebuilt for
        /// the node and opened. When it closes, the one-shot handler restores focus to the saved
        /// element and the diagram, then detaches itself.
        /// </summary>
        private void OnDiaCtrlExPopupMenuOnNodeEx(Object node)
        {
            bool isPreviousFocusOnWinFH = isFocusOnPFD;
            IInputElement focusedItemOnPFD = null;
            if (isPreviousFocusOnWinFH)
            {
                focusedItemOnPFD = Keyboard.FocusedElement;
            }

            // Declared before the lambda is assigned so the lambda can refer to itself and
            // unsubscribe.
            RoutedEventHandler eventHandler = null;
            eventHandler= (s, e) =>
                 {
                     // After Dispose the diagram control is null, so focus is only restored while
                     // the view is alive.
                     if (!isDisposing)
                     {
                         if (isPreviousFocusOnWinFH)
                         {
                             Keyboard.Focus(focusedItemOnPFD);
                             diaCtrlEx.Focus();
                         }
                         CTXMenuForWinFH.Closed -= eventHandler;
                     }
                 };

            if (isPreviousFocusOnWinFH)
            {
                Keyboard.Focus(DP1);
            }

            UpdateMenuByNode(node);

            // For a menu not opened with the Apps key, once WinFH has raised ContextMenuOpening at
            // least once, the menu is placed at the mouse pointer relative to DP1.
            if (!diaCtrlEx.IsPressingApps && isHasOpenMenuByAPP)
            {
                //hasOpened
                CTXMenuForWinFH.Placement = PlacementMode.MousePoint;
                CTXMenuForWinFH.PlacementTarget = DP1;
            }

            CTXMenuForWinFH.IsOpen = true;

            CTXMenuForWinFH.Closed += eventHandler;
        }


        /// <summary>
        /// Rebuilds the context menu from scratch for one node; a null command adds a separator. A
        /// note gets a short menu: property view, separator, edit, remove.
        /// </summary>
        void UpdateMenuByNode(Object node)
        {
            CTXMenuForWinFH.Items.Clear();

            if (node is IPFDNote)
            {
                UpdateMenuItem(commands.ShowPropView, boundCheckedMenuStyle);
                UpdateMenuItem(null);
                UpdateMenuItem(commands.EditNote);
                UpdateMenuItem(commands.Remove);
                return;
            }

            // With more than one edit-file command, each becomes a child of the Open entry. For
            // example, 3 commands give Open with three sub-items. With one command or none, Open
            // is a plain entry without children.
            if (EditFileCommandList.Count > 0)
            {
                var itemOpen = UpdateMenuItem(CTXMenuForWinFH.Items, commands.OpenQKBFiles);

                if (EditFileCommandList.Count > 1)
                {
                    foreach (var item in EditFileCommandList)
                        UpdateMenuItem(itemOpen.Items, item);
                }
            }
            else
            {
                UpdateMenuItem(commands.OpenQKBFiles);
            }

            UpdateMenuItem(commands.ShowPropView, boundCheckedMenuStyle);
            UpdateMenuItem(commands.ShowTestView, boundCheckedMenuStyle);
            UpdateMenuItem(null);
            UpdateMenuItem(commands.SetUsedFlag, boundCheckedMenuStyle);
            UpdateMenuItem(commands.Insert);
            UpdateMenuItem(commands.Remove);
            UpdateMenuItem(commands.MoveUp);
            UpdateMenuItem(commands.MoveDown);
            UpdateMenuItem(commands.MoveLeft);
            UpdateMenuItem(commands.MoveRight);
            UpdateMenuItem(null);
            UpdateMenuItem(commands.ColorSelection);
            UpdateMenuItem(null);
            UpdateMenuItem(commands.Collapse);
            UpdateMenuItem(commands.Expand);
        }

        /// <summary>
        /// Creates a menu item whose bindings come from the command set as its DataContext, styles
        /// it with the plain bound style, and adds it to the given collection. The item is returned
        /// so callers can add sub-items or restyle it.
        /// </summary>
        private MenuItem UpdateMenuItem(ItemCollection owner, IVisualCommand command)
        {
            MenuItem itemOpenFileFirst = new MenuItem
            {
                Style=this.boundMenuStyle,
                DataContext=command
            };
            owner.Add(itemOpenFileFirst);
            return itemOpenFileFirst;
        }
        /// <summary>
        /// Same as the overload below, but the added item takes the given style, used for the
        /// checkable commands.
        /// </summary>
        private void UpdateMenuItem(IVisualCommand command, Style menuStyle)
        {
            if (command == null)
            {
                CTXMenuForWinFH.Items.Add(new SuperSeparator());
                return;
            }

            var item = UpdateMenuItem(CTXMenuForWinFH.Items,command);
            item.Style = menuStyle;
        }

        /// <summary>
        /// Appends a separator for null, otherwise a plainly styled item at the top level of the
        /// menu.
        /// </summary>
        private void UpdateMenuItem(IVisualCommand command)
        {
            if (command == null)
            {
                CTXMenuForWinFH.Items.Add(new SuperSeparator());
                return;
            }
            UpdateMenuItem(CTXMenuForWinFH.Items, command);
        }

        /// <summary>
        /// Re-raises diagram selection changes with this view as sender and null arguments; the
        /// argument is not used.
        /// </summary>
        private void OnDiaCtrlExSelectionChangedDIACtrlEx(Object o)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, null);
            
        }

        /// <summary>
        /// Only groups are handled. The group is selected first, so listeners see it as the current
        /// item. The argument is true when the group is now expanded, because the control's
        /// collapsed state is negated.
        /// </summary>
        private void OnDiaCtrlExNodeCollapsedOrExpended(Object sender, EventArgs e)
        {
            if (sender != null && sender is IPFDGroup)
            {
                IPFDGroup group = sender as IPFDGroup;
                SelectedItems = new List<IPFDNode> { group };
                if (PFDNodeCollapsedOrExpended != null)
                    PFDNodeCollapsedOrExpended(group, new BoolEventArgs(!diaCtrlEx.mapping.GetCtrlByDef(group).DIANode.GetGroupCollapsedState()));
            }
        }

        /// <summary>
        /// Forwards the diagram's event with null sender and arguments.
        /// </summary>
        private void OnNodePreviewMoveDIACtrlEx(object sender, EventArgs e)
        {
            if (PreviewNodeMove != null)
                PreviewNodeMove(null, null);
        }

        /// <summary>
        /// Forwards the diagram's node move with a null argument.
        /// </summary>
        private void OnNodeMovedDIACtrlEx(object o)
        {
            if (NodeMoved != null)
                NodeMoved(null);
        }
        
        /// <summary>
        /// Notifications raised while the model is refreshing are ignored. For ADD only the first
        /// item is inspected: a note is added on its own, and anything else causes a full reload,
        /// followed by a refresh in both cases. UNLOAD only clears the diagram, and every other
        /// kind reloads and refreshes.
        /// </summary>
        private void OnNodesChangedEvent(NodesChangedEventArgs args)
        {
            if (!model.IsRefreshing)
            {
                if (args.Kind == NodeChangedKind.NODE_CHANGED || args.Kind == NodeChangedKind.REFRESH)
                {
                    Refresh();
                }
                else if (args.Kind == NodeChangedKind.ADD)
                {
                    IPFDNode added = args.Items[0];
                    if (added is IPFDNote)
                    {
                        AddNoteToView(added as IPFDNote);
                    }
                    else
                    {
                        Reload();
                    }
                    Refresh();
                }
                else if (args.Kind == NodeChangedKind.UNLOAD)
                {
                    Unload();
                }
                else
                {
                    Reload();
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Empties the mapping and the diagram and copies the model's hold and read-only flags. It
        /// also detaches every diagram handler, so that Reload, which always calls this first,
        /// leaves each handler attached exactly once.
        /// </summary>
        private void Unload()
        {
            diaCtrlEx.mapping.Clear();
            diaCtrlEx.Clear();
            diaCtrlEx.IsHolded = model.IsHolded;
            diaCtrlEx.IsReadOnly = model.IsReadOnly;

            diaCtrlEx.SelectionChangedDIACtrlEx -= OnDiaCtrlExSelectionChangedDIACtrlEx;
            diaCtrlEx.PopupMenuOnNodeEx -= OnDiaCtrlExPopupMenuOnNodeEx;
            diaCtrlEx.NodeCollapsedOrExpended -= OnDiaCtrlExNodeCollapsedOrExpended;
            diaCtrlEx.NodeMovedDIACtrlEx -= OnNodeMovedDIACtrlEx;
            diaCtrlEx.NodePreviewMoveDIACtrlEx -= OnNodePreviewMoveDIACtrlEx;
            diaCtrlEx.DIAPreviewKeyDown -= OnDIAPreviewKeyDown;
            diaCtrlEx.NodeDoubleClicked -= OnNodeDoubleClicked;
        }

        /// <summary>
        /// Reacts only to IsHolded; the read-only flag is copied only during Unload.
        /// </summary>
        void OnIsHoldChanged(Object owner,PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsHolded")
                diaCtrlEx.IsHolded = model.IsHolded;
        }

        private void OnDIAPreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (PFDPreviewKeyDown != null)
                PFDPreviewKeyDown(sender, e);
        }

        /// <summary>
        /// The currently selected node is passed as the sender.
        /// </summary>
        private void OnNodeDoubleClicked(object sender, EventArgs e)
        {
            if (NodeDoubleClicked != null)
                NodeDoubleClicked(SelectedItems[0], null);
        }

        /// <summary>
        /// Runs its body only once, on the first visibility change. PFDLoaded is raised, focus is
        /// queued at Render priority so it is set after layout, and the menu is prebuilt for the
        /// current selection.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!isReady)
            {
                if (PFDLoaded != null)
                    PFDLoaded(this, null);

                this.uiDispatcher.BeginInvoke(DispatcherPriority.Render, new System.Threading.ThreadStart(() =>
                {
                    WinFH.Focus();
                    diaCtrlEx.Focus();
                }));
                isReady = true;

                UpdateMenuByNode(SelectedItems[0]);
             }
        }

        private void OnWinFHGotFocus(object sender, RoutedEventArgs e)
        {
            isFocusOnPFD = true;
        }

        private void OnWinFHLostFocus(object sender, RoutedEventArgs e)
        {
            isFocusOnPFD = false;
        }

        /// <summary>
        /// Closes the menu at once when nothing is selected. For the Apps key the menu is rebuilt
        /// here, because the diagram's popup event covers the mouse case. Invoke at Send priority
        /// moves focus to WinFH before the menu shows.
        /// </summary>
        private void OnWinFHContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            isHasOpenMenuByAPP = true;
            if (SelectedItems.Count == 0 || SelectedItems[0] == null)
            {
                CTXMenuForWinFH.IsOpen = false;
                return;
            }

            if (diaCtrlEx.IsPressingApps)
            {
                UpdateMenuByNode(SelectedItems[0]);
            }
            
            Dispatcher.Invoke(DispatcherPriority.Send, new System.Threading.ThreadStart(() =>
            {
                Keyboard.Focus(WinFH);
            }));
        }
        /// <summary>
        /// Clears the Apps-key flag and returns keyboard focus to the diagram synchronously.
        /// </summary>
        private void OnWinFHContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            if (diaCtrlEx.IsPressingApps)
            {
                diaCtrlEx.IsPressingApps = false;
            }
            Dispatcher.Invoke(DispatcherPriority.Send, new System.Threading.ThreadStart(() =>
                        {
                            diaCtrlEx.Focus();
                        }));
        }

        /// <summary>
        /// Repeats the empty-selection check once the menu is open, closing it and clearing the
        /// Apps-key flag.
        /// </summary>
        private void OnCTXMenuForWinFHOpened(object sender, RoutedEventArgs e)
        {
            if (SelectedItems.Count == 0 || SelectedItems[0] == null)
            {
                CTXMenuForWinFH.IsOpen = false;
                
                if (diaCtrlEx.IsPressingApps)
                {
                    diaCtrlEx.IsPressingApps = false;
                }
                
                return;
            }
        }

        #endregion

        #region load def & update view
        /// <summary>
        /// Rebuilds the whole diagram from the model: it clears it, creates all nodes before all
        /// notes, then reattaches the diagram event handlers.
        /// </summary>
        void Reload()
        {
            Unload();

            foreach (var node in model.Nodes)
            {
                diaCtrlEx.CreateNode(node);
            }
            foreach (var note in model.Notes)
            {
                AddNoteToView(note);
            }

            diaCtrlEx.SelectionChangedDIACtrlEx += OnDiaCtrlExSelectionChangedDIACtrlEx;
            diaCtrlEx.PopupMenuOnNodeEx += OnDiaCtrlExPopupMenuOnNodeEx;
            diaCtrlEx.NodeCollapsedOrExpended += OnDiaCtrlExNodeCollapsedOrExpended;
            diaCtrlEx.NodeMovedDIACtrlEx += OnNodeMovedDIACtrlEx;
            diaCtrlEx.NodePreviewMoveDIACtrlEx += OnNodePreviewMoveDIACtrlEx;
            diaCtrlEx.DIAPreviewKeyDown += OnDIAPreviewKeyDown;
            diaCtrlEx.NodeDoubleClicked += OnNodeDoubleClicked;
        }

        void AddNoteToView(IPFDNote note)
        {
            diaCtrlEx.CreateNote(note);
        }

        /// <summary>
        /// Remembers the selected node's position in the mapping; with no selection the previous
        /// value is kept.
        /// </summary>
        void SaveIndexOfSelectedNode()
        {
            IPFDNode currentSelected = diaCtrlEx.GetCurrentSelectedNode();
            if (currentSelected != null)
                indexOfCurrentNode = diaCtrlEx.mapping.GetIndexOfDefNode(currentSelected);
        }

        /// <summary>
        /// Selects whatever node sits at the saved index, so after a rebuild the same position is
        /// selected.
        /// </summary>
        void SetSelectedNodeAtSavedIndex()
        {
            if (indexOfCurrentNode >= 0)
            {
                IPFDNode node = diaCtrlEx.mapping.GetDefNodeAtIndex(indexOfCurrentNode);
                diaCtrlEx.SelectNode(diaCtrlEx.mapping.GetCtrlByDef(node));
            }
        }
        #endregion


        #region attributes
        /// <summary>
        /// Stored as the attached RegionManager property on this control.
        /// </summary>
        public IRegionManager RegionManager
        {
            get
            {
                return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this);
            }
            set
            {
                Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value);
            }
        }

        /// <summary>
        /// Write-only; null is ignored. The model's notifications are subscribed before the diagram
        /// is built, and the edit-file command list starts empty afterwards.
        /// </summary>
        public IPFDModel Model
        {
            set
            {
                if (value != null)
                {
                    this.model = value;
                    model.NodesChangedEvent += OnNodesChangedEvent;
                    model.PropertyChanged += OnIsHoldChanged;
                    Reload();
                    Refresh();
                    // Menus for non-note nodes read this list's Count, so it must be assigned,
                    // here or through the property, before such a menu is built.
                    EditFileCommandList = new List<IVisualCommand>();
                }
            }
        }

        /// <summary>
        /// Must be set before any context menu is built, since UpdateMenuByNode reads the commands
        /// from it.
        /// </summary>
        public IDefinitionCommands Commands
        {
            set
            {
                this.commands = value;
            }
        }

        /// <summary>
        /// Pushes model data into the mapping first, then redraws and refreshes the diagram in this
        /// order.
        /// </summary>
        public void Refresh()
        {
            diaCtrlEx.mapping.UpdatePFDData();
            diaCtrlEx.Redraw();
            diaCtrlEx.Refresh();
            diaCtrlEx.Redraw();
        }

        public bool IsEmptyArea(double x, double y, double width, double height)
        {
            return diaCtrlEx.IsEmptyArea(x, y, width, height);
        }
        #endregion

        #region IPFDView
        //IPFDView
        public event EventHandler PreviewNodeMove;
        public event ObjectChangedEventHandler NodeMoved;
        public event EventHandler PFDLoaded;
        public event EventHandler<BoolEventArgs> PFDNodeCollapsedOrExpended;
        public event System.Windows.Forms.PreviewKeyDownEventHandler PFDPreviewKeyDown;
        public event EventHandler NodeDoubleClicked;

        public bool GridVisible
        {
            get
            {
                return diaCtrlEx.GridShown;
            }
            set
            {
                diaCtrlEx.GridShown = value;
            }
        }
        public bool GridSnap
        {
            get
            {
                return diaCtrlEx.GridSnap;
            }
            set
            {
                diaCtrlEx.GridSnap = value;
            }
        }
        public int GridSize
        {
            get
            {
                return diaCtrlEx.GridSize;
            }
            set
            {
                diaCtrlEx.GridSize = value;
            }
        }
        public string GridStyle
        {
            get
            {
                return diaCtrlEx.GridStyle;
            }
            set
            {
                diaCtrlEx.GridStyle = value;
            }
        }
        /// <summary>
        /// The getter reads the collapsed state of the selected node's control and negates it. The
        /// setter acts only when the selection is a group, expanding or collapsing it and
        /// refreshing the diagram.
        /// </summary>
        public bool IsGroupExpanded
        {
            get
            {
                IPFDNode currentSelected = diaCtrlEx.GetCurrentSelectedNode();
                return !diaCtrlEx.mapping.GetCtrlByDef(currentSelected).DIANode.GetGroupCollapsedState();
            }
            set
            {
                IPFDNode currentSelected = diaCtrlEx.GetCurrentSelectedNode();
                if (currentSelected is IPFDGroup)
                {
                    DIACtrlGroup diaNode = diaCtrlEx.mapping.GetCtrlByDef(currentSelected) as DIACtrlGroup;
                    if (value)
                        diaNode.Expand();
                    else
                        diaNode.Collapse();
                    diaCtrlEx.Refresh();
                }
            }
        }

        public DIAObjectMapping NodeMapping
        {
            get { return diaCtrlEx.mapping; }
        }
        /// <summary>
        /// Extra open-file commands shown under the Open menu entry when there are two or more.
        /// </summary>
        public IList<IVisualCommand> EditFileCommandList { get; set; }

        public double ZoomFactor
        {
            get
            {
                return diaCtrlEx.ZoomFactor;
            }
            set
            {
                diaCtrlEx.ZoomFactor = value;
            }
        }
        #endregion

        #region ISelectionManager

        public event SelectionEventHandler SelectionChanged;
        /// <summary>
        /// The getter always returns a new list with exactly one element, which is null when
        /// nothing is selected. The setter reads only the first element. A node with a control is
        /// selected and scrolled into view, but only after the first visibility change and not
        /// right after a right click. Anything else clears the selection. SelectionChanged is
        /// raised in both cases.
        /// </summary>
        public IList SelectedItems
        {
            get
            {
                return new List<object> { diaCtrlEx.GetCurrentSelectedNode() };
            }
            set
            {
                IPFDNode currentSelected = value[0] as IPFDNode;
                DIACtrlObject diaNode = null;
                if (currentSelected != null)
                    diaNode = diaCtrlEx.mapping.GetCtrlByDef(currentSelected);

                if (diaNode != null)
                {
                    diaCtrlEx.SelectNode(diaNode);
                    if (!diaCtrlEx.IsJustRightClick && isReady) diaCtrlEx.ScrollToNode(diaNode.DIANode);
                }
                else
                {
                    diaCtrlEx.UnSelectAllNodes();
                    diaCtrlEx.SelectNode(null);
                }

                OnDiaCtrlExSelectionChangedDIACtrlEx(currentSelected);

           }
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Sets isDisposing first, detaches every diagram, host, menu and model handler, then drops
        /// the model, commands and command list and disposes the diagram control. The view cannot
        /// be used afterwards because these references are null.
        /// </summary>
        public void Dispose()
        {
            isDisposing = true;

            diaCtrlEx.SelectionChangedDIACtrlEx -= OnDiaCtrlExSelectionChangedDIACtrlEx;
            diaCtrlEx.PopupMenuOnNodeEx -= OnDiaCtrlExPopupMenuOnNodeEx;
            diaCtrlEx.NodeCollapsedOrExpended -= OnDiaCtrlExNodeCollapsedOrExpended;
            diaCtrlEx.NodeMovedDIACtrlEx -= OnNodeMovedDIACtrlEx;
            diaCtrlEx.NodePreviewMoveDIACtrlEx -= OnNodePreviewMoveDIACtrlEx;
            diaCtrlEx.DIAPreviewKeyDown -= OnDIAPreviewKeyDown;
            diaCtrlEx.NodeDoubleClicked -= OnNodeDoubleClicked;

            this.WinFH.LostFocus -= OnWinFHLostFocus;
            this.WinFH.GotFocus -= OnWinFHGotFocus;
            this.WinFH.ContextMenuOpening -= OnWinFHContextMenuOpening;
            this.WinFH.ContextMenuClosing -= OnWinFHContextMenuClosing;
            this.CTXMenuForWinFH.Opened -= OnCTXMenuForWinFHOpened;

            this.IsVisibleChanged -= OnIsVisibleChanged;
            model.NodesChangedEvent -= OnNodesChangedEvent;
            model.PropertyChanged -= OnIsHoldChanged;
            model = null;
            Commands = null;
            EditFileCommandList.Clear();
            EditFileCommandList = null;
            diaCtrlEx.Dispose();
            diaCtrlEx = null;
        }
        #endregion

        #region ISelectionProvider

        public PFDSelectionPath SelectedPath
        {
            get
            {
                // Null when nothing is selected.
                return this.GetPathByNode(SelectedItems[0] as IPFDNode);
            }
            set
            {
                // Ignored without a model or a path; a note path is looked up among the notes,
                // anything else among the nodes.
                if (model != null && value != null)
                {
                    IPFDNode node = value.IsNote ? this.GetNoteByPath(value.IndexesPath) : this.GetNodeByPath(value.IndexesPath);
                    SelectedItems = new List<Object> { node };
                }
            }
        }

        /// <summary>
        /// Return NULL if node is NULL
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private PFDSelectionPath GetPathByNode(IPFDNode node)
        {
            // A note's path is its single index in the model's notes. A node's path is built leaf
            // to root and then reversed. For example, the third child (index 2) of the group at
            // root index 1 collects [2, 1] and yields [1, 2].
            PFDSelectionPath path = null;

            if (node != null)
            {
                if (node is IPFDNote)
                {
                    path = new PFDSelectionPath(true);
                    path.IndexesPath.Add(this.model.Notes.IndexOf(node as IPFDNote));
                }
                else
                {
                    IList<Int32> rvsPaths = new List<int>();
                    IPFDNode root = node;

                    do
                    {
                        IList<IPFDNode> children = (root.Group == null) ? model.Nodes : root.Group.Children;
                        rvsPaths.Add(children.IndexOf(root));
                        root = root.Group;
                    } while (root != null);

                    path = new PFDSelectionPath(rvsPaths.Reverse().ToList(), false);
                }
            }

            return path;
        }

        /// <summary>
        /// Walks the path from the model's root nodes into group children. An index past a group's
        /// children stops the walk and returns the deepest node reached so far. For example, [1, 5]
        /// returns root node 1 when it has three children. Any exception, such as a bad root index
        /// or a non-group node on the way, gives null.
        /// </summary>
        private IPFDNode GetNodeByPath(IList<Int32> iList)
        {
            IPFDNode abv = null;

            try
            {
                foreach (Int32 index in iList)
                {
                    if (abv == null)
                    {
                        abv = this.model.Nodes[index];
                    }
                    else
                    {
                        if ((abv as IPFDGroup).Children.Count <= index)
                        {
                            break;
                        }
                        abv = (abv as IPFDGroup).Children[index];
                    }
                }
            }
            catch (Exception)
            {
                abv = null;
            }

            return abv;
        }

        private IPFDNode GetNoteByPath(IList<Int32> iList)
        {
            // Only the first index is used; an index outside the notes falls back to the first
            // root node.
            Int32 index = iList[0];
            if (index < 0 || index >= this.model.Notes.Count)
            {
                return this.model.Nodes[0];
            }
            else
            {
                return this.model.Notes[index];
            }
        }

        #endregion
    }
}
