/*
 * Shows a scheme's entries (data, standard and comments) either as a flat data grid or as a tree
 * grouped by standard, and turns user actions in either view into edits on an EntriesPM model.
 * Most edits are collected in a Hashtable that maps each old EntryPM to its replacement and are
 * passed to pm.UpdateEntriesOperator; deletions go to the model's grid or tree delete operation
 * instead. The constructor resolves the model, wires view and model events and sets up the find
 * pane, but the view receives its model only when Mapping is assigned, which also loads the
 * mapping's entries into the model. The checked state of the Group command decides which view's
 * selection drives New, Edit and Delete and the defaults those dialogs start with. Save writes
 * data/standard pairs back through the mapping and clears undo history only when that write
 * succeeds.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Controls.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using KnowledgeStudio.CommonControl;
using KnowledgeStudio.Controls;
using FendeVel.Unity.QualityKnowledgeBases.Collections;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Controls;
using FendeVel.Unity.CustomizeEditors.Resources;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Views.ContentListDialogView;
using FendeVel.Unity.CustomizeEditors.Views.EntryDialogView;
using FendeVel.Unity.CustomizeEditors.Views.FindPane;
using Unity.UIAutomationUtility;
using FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Linq;
using FendeVel.Framework.PresentationModels;
using FendeVel.Framework.Displaying;

namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
    /// <summary>
    /// Acts as the drag-drop provider for the tree, so dragging an entry node onto another node
    /// moves that entry into the target node's standard.
    /// </summary>
    public class TwoColumnPresenter : ITwoColumnPresenter, IViewPresenter, IDragDropProvider<SchemeEntryTreeViewItemPM>
    {
        #region Members
        #region Inject
        /// <summary>
        /// Used to resolve the model, the find pane presenter, icon services and a dialog presenter
        /// each time a dialog is opened.
        /// </summary>
        protected IUnityContainer container;
        /// <summary>
        /// Touched only by Save, which clears the undo history after the entries are written
        /// successfully.
        /// </summary>
        IUndoManager mgrUndo;
        protected ITwoColumnsView view;
        protected IMessageBoxService msgSvc;
        IIconService svcIcons;
        #endregion
        /// <summary>
        /// Set only through the Mapping property; Save reads and writes through it, so Mapping must
        /// be assigned before Save is called.
        /// </summary>
        IMap mapping;
        /// <summary>
        /// Holds both the flat entry list (ListPM) and the tree (TreePM); every add, edit, delete
        /// and move in this class goes through it.
        /// </summary>
        EntriesPM pm;
        /// <summary>
        /// Created with this presenter as its provider, so the tree's drag gestures call back into
        /// GetDragData, GetDropEffects and Drop.
        /// </summary>
        TreeViewDragDropManager<SchemeEntryTreeViewItemPM> mgrDropToTree;
        /// <summary>
        /// Its DicDataControls maps index 0 to the grid and 1 to the tree, and ControlIndex selects
        /// which of them the find pane works on.
        /// </summary>
        FindPanePresenter findPanePresenter;
        /// <summary>
        /// Time of the last CellEditEnding event that was not skipped; OnCellEditEnding ignores any
        /// event that arrives within 100 ms of it.
        /// </summary>
        DateTime dtLastIn;
        bool isediting;
        #endregion

        #region Commands
        #region Command Action
        public VisualCommand NewEntry { get; private set; }
        public VisualCommand Edit { get; private set; }
        public VisualCommand Delete { get; private set; }
        public VisualCommand BuildFromTable { get; private set; }
        public VisualCommand BuildFromFile { get; private set; }
        public VisualCommand BuildFromProfile { get; private set; }
        public VisualCommand Paste { get; private set; }
        public VisualCommand ImportEntriesFromTable { get; private set; }
        public VisualCommand ImportEntriesFromFile { get; private set; }
        public VisualCommand ImportEntriesFromScheme { get; private set; }
        public VisualCommand ImportEntriesFromReferenceData { get; private set; }
        public VisualCommand ImportStandards { get; private set; }
        public VisualCommand ExportEntries { get; private set; }
        public VisualCommand Print { get; private set; }
        public VisualCommand ShowComments { get; private set; }
        public VisualCommand Find { get; private set; }
        /// <summary>
        /// Checkable toggle: IsChecked true means tree mode and false means grid mode. Nearly every
        /// command handler below branches on it.
        /// </summary>
        public VisualCommand Group { get; private set; }
        public VisualCommand ExpandAll { get; private set; }
        public VisualCommand CollapseAll { get; private set; }
        /// <summary>
        /// Not created in InitCommands and has a public setter, so it stays null unless something
        /// outside this class assigns it.
        /// </summary>
        public VisualCommand OpenCluster { get; set; }
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Raised again from the model's events of the same types, so owners of this presenter see
        /// each list and content change.
        /// </summary>
        public event EntriesPM.EntriesCollectionChangedEventHandler EntriesCollectionChanged;
        public event EntriesPM.EntriesContentChangedEventHandler EntriesContentChanged;
        #endregion

        #region Constructor

        public TwoColumnPresenter(IUnityContainer container, IUndoManager mgrUndo, IIconService svcIcons, ITwoColumnsView view, ICommands commands, IMessageBoxService msgSvc)
        {
            this.container = container;
            this.mgrUndo = mgrUndo;
            this.view = view;
            this.svcIcons = svcIcons;
            this.msgSvc = msgSvc;

            // Runs after every injected field is assigned, because building the commands resolves
            // CustomizeIconService from the container and reads svcIcons.
            InitCommands(commands);            

            // The model stays empty here; its Entries are filled only when Mapping is set.
            pm = container.Resolve<EntriesPM>();
            mgrDropToTree = new TreeViewDragDropManager<SchemeEntryTreeViewItemPM>(this.view.TreeSchemeEntriesView, this);

            this.view.SelectionChangedOfGridEntry += new SelectionEventHandler(OnSelectionChangedOfGridEntry);
            this.view.SelectionChangedOfTree += new SelectionEventHandler(OnSelectionChangedOfTree);
            this.view.DoubleClickOnEntryRow += new EventHandler(OnDoubleClickOnEntryRow);
            this.view.DoubleClickOnTreeNode += new EventHandler(OnDoubleClickOnTreeNode);

            // Renames typed into tree nodes are validated by OnTreePMTreeNodeTextChanged, whose
            // bool result tells the tree whether the rename was accepted.
            pm.TreePM.TreeNodeTextChanged += new EntriesTreePM.RenameEventHandler(OnTreePMTreeNodeTextChanged);
            pm.EntriesCollectionChanged += new EntriesPM.EntriesCollectionChangedEventHandler(OnEntriesCollectionChanged);
            pm.EntriesContentChanged += new EntriesPM.EntriesContentChangedEventHandler(OnEntriesContentChanged);
            pm.EntriesDuplicated += new EntriesPM.EntriesDuplicatedEventHandler(OnEntriesDuplicated);
            // In-place grid edits and row deletes are routed through the model here, so grid
            // changes follow the same update and delete paths as the dialogs.
            this.view.CellEditEnding += new DGCommitEventHandler(OnCellEditEnding);
            this.view.RowDeleting += new DGDeleteEventHandler(OnRowDeleting);

            //init findpanel
            findPanePresenter = this.container.Resolve<FindPanePresenter>();

            // The keys 0 and 1 are the values ExecuteGroup later puts into ControlIndex, so the
            // find pane searches whichever view is on screen.
            findPanePresenter.DicDataControls.Add(0, this.view.DGSchemeEntriesView);
            findPanePresenter.DicDataControls.Add(1, this.view.TreeSchemeEntriesView);

            // Index 0 is the grid, the same view ExecuteGroup selects whenever Group is unchecked.
            findPanePresenter.ControlIndex = 0;

            // 绑定Find pane显示
            this.view.FindPane = findPanePresenter.View;
        }

        /// <summary>
        /// The model reports entries it refused as duplicates. ShowDuplicateDlg lists them, with
        /// the dialog owned by ownerView or by this view when ownerView is null.
        /// </summary>
        private void OnEntriesDuplicated(IList<string> listDuplicate, DependencyObject ownerView)
        {
            ShowDuplicateDlg(listDuplicate, ownerView);
        }

        #endregion
        #region Behaviors

        /// <summary>
        /// Each VisualCommand pairs a handler with its text, icon and tooltip. Edit and Delete
        /// start disabled and are enabled by the selection handlers; every other command built here
        /// starts enabled.
        /// </summary>
        private void InitCommands(ICommands commands)
        {
            // New Entry
            NewEntry = new VisualCommand(
                new Action(ExecuteNewEntry),
                Properties.Resources.QKBNewSchemeEntryText,
                commands.New.Icon,
                Properties.Resources.QKBNewSchemeEntryToolTip);
            NewEntry.IsEnabled = true;
          

            
            // Edit
            Edit = new VisualCommand(
                new Action(ExecuteEdit),
                "Edit…",
                container.Resolve<CustomizeIconService>().GetIcon("Edit.png"),
                "Edit");
            Edit.IsEnabled = false;
           

            // Delete
            Delete = new VisualCommand(
                new Action(ExecuteDelete),
                commands.Delete.Text,
                commands.Delete.Icon,
                commands.Delete.ToolTip);
            Delete.IsEnabled = false;

            // Build From Table
            BuildFromTable = new VisualCommand(new Action(ExcuteBuildFromTable),
                "Table…",
                null,
                "Build From Table…");
            BuildFromTable.IsEnabled = true;
            // Build From File
            BuildFromFile = new VisualCommand(
                new Action(ExcuteBuildFromFile),
                "File…",
                null,
                "Build From File…");
            BuildFromFile.IsEnabled = true;
            // Build From Profile
            BuildFromProfile = new VisualCommand(new Action(ExcuteBuildFromProfile),
                "Profile…",
                commands.ProfileTable.Icon,
                "Build From Profile…");
            BuildFromProfile.IsEnabled = true;
            // Paste
            Paste = new VisualCommand(new Action(ExecutePaste), 
                commands.Paste.Text+ " Entries",
                commands.Paste.Icon,
                commands.Paste.ToolTip);
            Paste.IsEnabled = true;

            // Import Entries From Table
            ImportEntriesFromTable = new VisualCommand(new Action(ExcuteImportEntriesFromTable),
                "Table…",
                null,
                "Import Entries From Table…");
            ImportEntriesFromTable.IsEnabled = true;
            // Import Entries From File
            ImportEntriesFromFile = new VisualCommand(new Action(ExcuteImportEntriesFromFile),
                "File…",
                null,
                "Import Entries From File…");
            ImportEntriesFromFile.IsEnabled = true;
            // Import Entries From Scheme
            ImportEntriesFromScheme = new VisualCommand(new Action(ExcuteImportEntriesFromScheme),
                "Scheme…",null,
                "Import Entries From Scheme…");
            ImportEntriesFromScheme.IsEnabled = true;
            // Import Entries From ReferenceData
            ImportEntriesFromReferenceData = new VisualCommand(new Action(ExcuteImportEntriesFromReferenceData),
                "ReferenceData…",null,
                "Import Entries From ReferenceData…");
            ImportEntriesFromReferenceData.IsEnabled = true;

            //Import Standards
            ImportStandards = new VisualCommand(new Action(ExecuteImportStandards),
                "Import Standards…",commands.Import.Icon,
                "Import Standards…");
            ImportStandards.IsEnabled = true;

            // Export
            ExportEntries = new VisualCommand(new Action(ExecuteExportEntries),
                "Export Entries…",commands.Export.Icon,
                "Export Entries…");
            ExportEntries.IsEnabled = true;

            // Print
            Print = new VisualCommand(new Action(ExecutePrint), 
                commands.Print.Text+"…", 
                commands.Print.Icon, 
                commands.Print.ToolTip);
            Print.IsEnabled = true;

            // Find
            Find = new VisualCommand(new Action(ExecuteFind), "Show FindPane",
                commands.Find.Icon,
                "Show FindPane");
            Find.IsEnabled = true;

            // Comments
            ShowComments = new VisualCommand(new Action(ExecuteShowComments),
                "Show Comments", null, "Show Comments");
            ShowComments.IsEnabled = true;
            // Group
            Group  = new VisualCommand(new Action(ExecuteGroup),
                "Tree View",
                svcIcons.GetActionIcon("ViewTree16.png"),
                "Switch List/Tree Mode");
            Group.IsEnabled = true;
            ExpandAll = new VisualCommand(new Action(ExecuteExpandAll),
                "Expand All",commands.ExpandAll.Icon,
                "Expand All");
            ExpandAll.IsEnabled = true;
            CollapseAll = new VisualCommand(new Action(ExecuteCollapseAll),
                "Collapse All",
                container.Resolve<CustomizeIconService>().GetIcon("SchemeEntryCollapseAll.png"),
                "Collapse All");
            CollapseAll.IsEnabled = true;
        }
        #endregion

        #region Methods
        #region Entries
        /// <summary>
        /// Returns the Data to offer as a default. In grid mode it is the first selected row's
        /// Data. In tree mode a child node's Name is returned, while a root node gives "", because
        /// a root node stands for a standard rather than an entry. With no selection the result is
        /// "".
        /// </summary>
        private string GetSelectedData()
        { 
            string defaultValue = "";
            if (false == Group.IsChecked)
            {
                if (view.SelectedItemsOfEntry.Count > 0)
                    defaultValue = ((EntryPM)view.SelectedItemsOfEntry[0]).Data;
            }
            else
            {
                if (null == view.SelectedItemOfTree)
                    defaultValue = "";
                else
                {
                    SchemeEntryTreeViewItemPM item = (SchemeEntryTreeViewItemPM)view.SelectedItemOfTree;
                    defaultValue = null == item.Parent ? "" : item.Name;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns the standard to offer as a default. In grid mode it is the first selected row's
        /// Standard. In tree mode a root node yields its own Name and a child yields its parent's
        /// Name: selecting entry "x" under root "S" gives "S".
        /// </summary>
        private string GetSelectedStandard()
        {
            string defaultStandard = "";
            if (false == Group.IsChecked)
            {
                if (view.SelectedItemsOfEntry.Count > 0)
                    defaultStandard = ((EntryPM)view.SelectedItemsOfEntry[0]).Standard;
            }
            else
            {
                if (null == view.SelectedItemOfTree)
                    defaultStandard = "";
                else
                {
                    SchemeEntryTreeViewItemPM item = (SchemeEntryTreeViewItemPM)view.SelectedItemOfTree;
                    defaultStandard = null == item.Parent ? item.Name : item.Parent.Name;
                }
            }
            return defaultStandard;
        }
        /// <summary>
        /// ToList builds a new list, so callers get a snapshot that does not grow or shrink with
        /// the model, though the EntryPM items are the model's own.
        /// </summary>
        public IList<EntryPM> GetEntries()
        {
            return pm.ListPM.ToList();
        }

        /// <summary>
        /// Does nothing for an empty list. Otherwise the dialog lists the refused entries with OK
        /// and Help hidden, leaving only a button relabelled Close.
        /// </summary>
        public void ShowDuplicateDlg(IList<string> listDuplicate, DependencyObject ownerView)
        {
            if (listDuplicate.Count > 0)
            {
                ContentListDialogPresenter dlg = container.Resolve<ContentListDialogPresenter>();
                if (ownerView == null)
                    ownerView = (DependencyObject)view;
                dlg.Owner = Window.GetWindow(ownerView);
                dlg.Title = "Duplicate Entries";
                // Both branches of the conditional produce the same text, so the message does not
                // change with the count.
                dlg.ListDesc = "To avoid duplicates, the following entries were " + (listDuplicate.Count == 1 ? " not added:" : " not added:");
                dlg.ListContents = listDuplicate;
                dlg.OK.Visibility = Visibility.Collapsed;
                dlg.Cancel.Text = "Close";
                dlg.Help.Visibility = Visibility.Collapsed;
                dlg.Show();
            }
        }
        #endregion


        #region Command Methods
        /// <summary>
        /// Seeds the new entry with the selected standard, converted to display form, and empty
        /// data and comments. The dialog receives the model, and the maker item receives the
        /// current list, so nothing is added in this method itself.
        /// </summary>
        void ExecuteNewEntry()
        {
            NewEntryDialogPresenter dlg = container.Resolve<NewEntryDialogPresenter>();
            string defaultStandard = StandardListHelper.ConvertSpecialStandardToDisplay(GetSelectedStandard());
            string defaultData = GetSelectedData();
            EntryMakerItem item = new EntryMakerItem(new EntryPM("", defaultStandard, ""), pm.ListPM);
            item.BtnAttachConfirm = dlg.OK;
            item.LastEnteredValue2 = pm.LastEnteredValue2;
            dlg.IsGroup = Group.IsChecked;
            dlg.SchemeEntryMakerItem = item;
            dlg.ListPM = pm;
            dlg.Owner = Window.GetWindow(view as DependencyObject);
            dlg.Width = 350;
            dlg.Height = 455;
            dlg.Cancel.Text = "Close";
            dlg.Help.Visibility = Visibility.Collapsed;
            dlg.Show();
        }

        /// <summary>
        /// Collects the old data, standard and comments from the current selection, opens the edit
        /// dialog and, on OK, builds an old-to-new map for the model. Multi-edit means a root node
        /// in tree mode (the whole standard) or more than one selected row in grid mode; it returns
        /// early when nothing is selected.
        /// </summary>
        void ExecuteEdit()
        {
            string oldData = "";
            string oldStandard = "";
            string oldComments = "";
            bool isMultiEdit = false;
            SchemeEntryTreeViewItemPM treeItemSelected = null;
            if (Group.IsChecked)
            {
                treeItemSelected = (SchemeEntryTreeViewItemPM)view.SelectedItemOfTree;
                if (null == treeItemSelected)
                    return;
                isMultiEdit = (treeItemSelected.Parent == null);
                if (null == treeItemSelected.Parent)
                {
                    oldData = "";
                    oldStandard = treeItemSelected.Name;
                }
                else
                {
                    oldData = treeItemSelected.Name;
                    oldStandard = treeItemSelected.Parent.Name;
                }
                // In tree mode the comments come from the model because a tree node carries only a
                // name. For a root node oldData is "", so this looks up the pair ("", standard).
                oldComments = pm.GetCurrentComments(oldData, oldStandard);
            }
            else
            {
                if (0 >= view.SelectedItemsOfEntry.Count)
                    return;
                isMultiEdit = view.SelectedItemsOfEntry.Count > 1;
                oldData = ((EntryPM)view.SelectedItemsOfEntry[0]).Data;
                oldStandard= ((EntryPM)view.SelectedItemsOfEntry[0]).Standard;
                oldComments = ((EntryPM)view.SelectedItemsOfEntry[0]).Comments;
            }
            oldStandard = StandardListHelper.ConvertSpecialStandardToDisplay(oldStandard);
            EntryMakerItem item = new EntryMakerItem(new EntryPM(oldData, oldStandard, oldComments), pm.ListPM);
            // Count of others
            int countOfOthers = pm.ListPM.Where(schemeEntry => oldStandard == schemeEntry.Standard)
                                         .Select(schemeEntry => schemeEntry.Data).Count() - 1;
            item.CountOfOthers = countOfOthers;
            item.LastEnteredValue2 = pm.LastEnteredValue2;
            EntryEditDialogPresenter dlg = container.Resolve<EntryEditDialogPresenter>();
            dlg.IsMultiEdit = isMultiEdit;
            dlg.OldData = oldData;
            dlg.OldStandard = oldStandard;
            dlg.IsNeedDisplayChangeOther = !isMultiEdit && countOfOthers > 0;
            item.BtnAttachConfirm = dlg.OK;
            dlg.SchemeEntryMakerItem = item;
            dlg.ListPM = pm;
            dlg.Owner = Window.GetWindow(view as DependencyObject);
            dlg.Width = 350;
            dlg.Height = countOfOthers > 0 ? 475 : 455;
            // not have help functionality yet
            dlg.Help.Visibility = Visibility.Collapsed;
            Hashtable ht = new Hashtable();
            // The map is built only when the dialog returns true; any other result leaves the
            // model untouched.
            bool isDlgOK = (bool)dlg.Show();
            if (isDlgOK)
            {
                string newData = dlg.SchemeEntryMakerItem.Data;
                string newStandard = StandardListHelper.ConvertSpecialStandardToValue(dlg.SchemeEntryMakerItem.Standard);
                oldStandard = StandardListHelper.ConvertSpecialStandardToValue(oldStandard);
                string newComment = dlg.SchemeEntryMakerItem.Comments;

                // Tree multi-edit moves every child of the selected standard node to newStandard
                // and keeps each child's data and comments. Nodes that are not expanded are
                // expanded and awaited first.
                if (Group.IsChecked && isMultiEdit) // change the tree selected item standard
                {
                    if (false == treeItemSelected.IsExpanded)
                        treeItemSelected.ExpandAndWait();
                    foreach (SchemeEntryTreeViewItemPM child in treeItemSelected.Children)
                    {
                        ht.Add(new EntryPM(child.Name, child.Parent.Name, pm.GetCurrentComments(child.Name, child.Parent.Name)), 
                            new EntryPM(child.Name, newStandard, pm.GetCurrentComments(child.Name, child.Parent.Name)));
                    }
                }
                else if (Group.IsChecked && !isMultiEdit) // change the tree selected item data and standard
                {
                    // With "change others" checked, every sibling under the same parent moves to
                    // newStandard, and the edited entry also gets the new data and comment.
                    // Without it, only the edited entry changes.
                    if (dlg.IsChangeOthers)
                    {
                        foreach (SchemeEntryTreeViewItemPM child in treeItemSelected.Parent.Children)
                        {
                            if (child.Name == oldData && child.Parent.Name == oldStandard)
                                ht.Add(new EntryPM(child.Name, child.Parent.Name, pm.GetCurrentComments(child.Name, child.Parent.Name)), 
                                    new EntryPM(newData, newStandard, newComment));
                            else
                                ht.Add(new EntryPM(child.Name, child.Parent.Name, pm.GetCurrentComments(child.Name, child.Parent.Name)), 
                                    new EntryPM(child.Name, newStandard, pm.GetCurrentComments(child.Name, child.Parent.Name)));
                        }
                    }
                    else
                        ht.Add(new EntryPM(oldData, oldStandard, pm.GetCurrentComments(oldData, oldStandard)), 
                            new EntryPM(newData, newStandard, newComment));
                }
                else if (false == Group.IsChecked && isMultiEdit) // change the grid selected item standard
                {
                    // Grid multi-edit changes only the standard of each selected row. New data and
                    // comment typed in the dialog are not applied to these rows.
                    foreach (EntryPM selectedItem in view.SelectedItemsOfEntry)
                        ht.Add(new EntryPM(selectedItem.Data, selectedItem.Standard, pm.GetCurrentComments(selectedItem.Data, selectedItem.Standard)), 
                            new EntryPM(selectedItem.Data, newStandard, pm.GetCurrentComments(selectedItem.Data, selectedItem.Standard)));
                }
                else if (false == Group.IsChecked && false == isMultiEdit) // change the grid selected item data standard
                {
                    // Scans the whole list. The entry matching both old data and old standard gets
                    // the full replacement, and with "change others" the remaining entries of that
                    // standard move too. For example, editing (a,S) to (a2,U) in the list
                    // (a,S),(b,S),(c,T) gives (a2,U),(b,U),(c,T).
                    foreach (EntryPM entry in pm.ListPM)
                        if (entry.Data == oldData && entry.Standard == oldStandard)
                            ht.Add(new EntryPM(entry.Data, entry.Standard, pm.GetCurrentComments(entry.Data, entry.Standard)), 
                                new EntryPM(newData, newStandard, newComment));
                        else if (dlg.IsChangeOthers && entry.Standard == oldStandard)
                            ht.Add(new EntryPM(entry.Data, entry.Standard, pm.GetCurrentComments(entry.Data, entry.Standard)), 
                                new EntryPM(entry.Data, newStandard, pm.GetCurrentComments(entry.Data, entry.Standard)));
                }
                // The new standard is remembered as LastEnteredValue2 only when the model accepts
                // the update; later New and Edit dialogs start from it.
                if (pm.UpdateEntriesOperator(ht))
                    pm.LastEnteredValue2 = newStandard;
            }
        }


        void ExecuteDelete()
        {
            DeleteOperate();
        }

        /// <summary>
        /// Deletes the current selection through the model and returns the model's result, or false
        /// when nothing is selected. In grid mode it then selects the row now at the old position.
        /// </summary>
        bool DeleteOperate()
        {
            bool isDeleteSuccessed = false;
            if (false == Group.IsChecked)
            {
                if (0 >= view.DGSchemeEntriesView.SelectedItems.Count)
                    return false;
                // The index is read before deleting because the selected item is no longer in the
                // grid afterwards.
                int nIndex = view.DGSchemeEntriesView.Items.IndexOf(view.DGSchemeEntriesView.SelectedItems[0]);
                int count = view.SelectedItemsOfEntry.Count;
                // The selection is copied into a separate list so the model works on a fixed set
                // rather than on the grid's live SelectedItems.
                IList<EntryPM> listEntriesSelected = new List<EntryPM>();
                foreach (EntryPM p in view.SelectedItemsOfEntry)
                    listEntriesSelected.Add(p);
                isDeleteSuccessed = pm.DeleteEntriesByGridOperate(listEntriesSelected);
                // Clamps the old position to the new last row. With 5 rows and row 4 deleted, 4
                // rows remain and index 4 becomes 3. An empty list gives -1, which disables Edit
                // and Delete instead.
                if (nIndex >= pm.ListPM.Count)
                    nIndex = pm.ListPM.Count - 1;
                if (nIndex >= 0)
                    view.DGSchemeEntriesView.SelectedIndex = nIndex;
                else
                {
                    Edit.IsEnabled = false;
                    Delete.IsEnabled = false;
                }
            }
            else
            {
                // In tree mode the selected node is passed to the model as is, whether it is a
                // standard node or an entry node.
                SchemeEntryTreeViewItemPM treeItemDeleted = (SchemeEntryTreeViewItemPM)view.SelectedItemOfTree;
                if (null == treeItemDeleted)
                    return false;
                isDeleteSuccessed = pm.DeleteEntriesByTreeOperate(treeItemDeleted);
            }
            return isDeleteSuccessed;
        }

        void ExcuteBuildFromTable()
        {
            msgSvc.Show("Under Construction...");
        }
        void ExcuteBuildFromFile()
        {
            msgSvc.Show("Under Construction...");
        }
        void ExcuteBuildFromProfile()
        {
            msgSvc.Show("Under Construction...");
        }
        void ExecutePaste()
        {
            msgSvc.Show("Under Construction...");
        }
        void ExcuteImportEntriesFromTable()
        {
            msgSvc.Show("Under Construction...");
        }
        void ExcuteImportEntriesFromFile()
        {
            msgSvc.Show("Under Construction...");
        }
        void ExcuteImportEntriesFromScheme()
        {
            msgSvc.Show("Under Construction...");
        }
        void ExcuteImportEntriesFromReferenceData()
        {
            msgSvc.Show("Under Construction...");
        }

        void ExecuteImportStandards()
        {
            msgSvc.Show("Under Construction...");
        }

        void ExecuteExportEntries()
        {
            msgSvc.Show("Under Construction...");
        }

        /// <summary>
        /// The pane's visibility follows the checked state of the Find toggle.
        /// </summary>
        void ExecuteFind()
        {
            view.IsShowFindPane = Find.IsChecked;
        }
        void ExecutePrint()
        {
            msgSvc.Show("Under Construction...");
        }
        /// <summary>
        /// The model's IsShowComments follows the checked state of the ShowComments toggle.
        /// </summary>
        void ExecuteShowComments()
        {
            pm.IsShowComments = ShowComments.IsChecked;
        }

        /// <summary>
        /// Switches the visible view and points the find pane at the matching control: 1 for the
        /// tree, 0 for the grid.
        /// </summary>
        void ExecuteGroup()
        {
            view.GroupTo = Group.IsChecked;
            findPanePresenter.ControlIndex = Group.IsChecked?1:0;
        }
        void ExecuteExpandAll()
        {
            pm.TreePM.ExpandAll();
        }
        void ExecuteCollapseAll()
        {
            pm.TreePM.CollapseAll();
        }
        #endregion
        #endregion

        #region Events Registry Methods
        /// <summary>
        /// Enables Edit and Delete whenever the model holds any entry, whatever is selected.
        /// ExecuteEdit and DeleteOperate handle an empty selection by returning early.
        /// </summary>
        void OnSelectionChangedOfGridEntry(object source, SelectionEventArgs e)
        {
            bool bNoDataInGrid = pm.ListPM.Count > 0;
            Edit.IsEnabled = bNoDataInGrid;
            Delete.IsEnabled = bNoDataInGrid;
        }

        void OnSelectionChangedOfTree(object source, SelectionEventArgs e)
        {
            bool bNoDataInGrid = pm.ListPM.Count > 0;
            Edit.IsEnabled = bNoDataInGrid;
            Delete.IsEnabled = bNoDataInGrid;
        }
        #endregion
        /// <summary>
        /// Commits a grid cell edit as a one-entry update. Events within 100 ms of the last one
        /// that was not skipped are ignored, so after an event at t, one at t+80 ms is skipped and
        /// one at t+150 ms is handled. The column is picked by header text compared in upper case,
        /// and an unchanged value does nothing.
        /// </summary>
        void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DateTime dtNow = DateTime.Now;
            if (((TimeSpan)(dtNow - dtLastIn)).TotalMilliseconds <= 100)
                return;
            // The timestamp is updated before the EditAction check, so a cancelled edit also
            // restarts the 100 ms window.
            dtLastIn = dtNow;
            if (DataGridEditAction.Commit == e.EditAction)
            {
                EntryPM oldEntry = (EntryPM)e.Row.Item;
                string strColumnHeader = e.Column.Header.ToString();
                // The editing element is cast to TextBox, so this handler expects text-box columns
                // only.
                string strNewText = ((TextBox)e.EditingElement).Text;
                Hashtable ht = new Hashtable();
                if (strColumnHeader.ToUpper() == "DATA")
                {
                    if (oldEntry.Data != strNewText)
                    {
                        // An empty value is rejected: the old text is put back and the edit is
                        // cancelled. The same rule holds for the Standard and Comments columns, so
                        // a comment cannot be cleared from the grid.
                        if (string.IsNullOrEmpty(strNewText))
                        {
                            ((TextBox)e.EditingElement).Text = oldEntry.Data;
                            e.Cancel = true;
                            return;
                        }
                        ht.Add(new EntryPM(oldEntry.Data, oldEntry.Standard, oldEntry.Comments),
                            new EntryPM(strNewText, oldEntry.Standard, oldEntry.Comments));
                        // New data already present in the model is refused before any update. The
                        // old text is restored, the duplicate dialog is shown, and the popup time
                        // is stored in view.Lastpop.
                        if (pm.IsExistSameData(strNewText))
                        {
                            ((TextBox)e.EditingElement).Text = oldEntry.Data;
                            IList<string> listDuplicate = new List<string>();
                            listDuplicate.Add(strNewText);
                            ShowDuplicateDlg(listDuplicate,(DependencyObject)view);
                            view.Lastpop = DateTime.Now;
                        }
                        else
                        {
                            pm.UpdateEntriesOperator(ht);
                        }
                        return;
                    }
                }
                else if (strColumnHeader.ToUpper() == "STANDARD")
                {
                    if (oldEntry.Standard != strNewText)
                    {
                        if (string.IsNullOrEmpty(strNewText))
                        {
                            ((TextBox)e.EditingElement).Text = oldEntry.Standard;
                            e.Cancel = true;
                            return;
                        }
                        ht.Add(new EntryPM(oldEntry.Data, oldEntry.Standard, oldEntry.Comments),
                            new EntryPM(oldEntry.Data, strNewText, oldEntry.Comments));
                        // For Standard and Comments the model decides whether the change is
                        // accepted, and a refusal cancels the cell edit.
                        if (false == pm.UpdateEntriesOperator(ht))
                        {
                            e.Cancel = true;
                        }
                        return;
                    }
                }
                else if (strColumnHeader.ToUpper() == "COMMENTS")
                {
                    if (oldEntry.Comments != strNewText)
                    {
                        if (string.IsNullOrEmpty(strNewText))
                        {
                            ((TextBox)e.EditingElement).Text = oldEntry.Comments;
                            e.Cancel = true;
                            return;
                        }
                        ht.Add(new EntryPM(oldEntry.Data, oldEntry.Standard, oldEntry.Comments), 
                            new EntryPM(oldEntry.Data, oldEntry.Standard, strNewText));
                        if (false == pm.UpdateEntriesOperator(ht))
                        {
                            e.Cancel = true;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The grid's delete is replaced by DeleteOperate, and ret tells the grid whether entries
        /// were removed.
        /// </summary>
        private void OnRowDeleting(out bool ret)
        {
            ret = DeleteOperate();
        }

        /// <summary>
        /// A double-click on a row opens the same dialog as the Edit command, using the grid or
        /// tree selection depending on Group.
        /// </summary>
        void OnDoubleClickOnEntryRow(object sender, EventArgs e)
        {
            ExecuteEdit();
            
        }

        void OnDoubleClickOnTreeNode(object sender, EventArgs e)
        {
            ExecuteEdit();
        }

        /// <summary>
        /// Forwards the change, then selects the inserted entries in the grid so newly added rows
        /// are highlighted. The deleted list is only forwarded.
        /// </summary>
        void OnEntriesCollectionChanged(IList<EntryPM> listDelete, IList<EntryPM> listInsert)
        {
            EntriesCollectionChanged(listDelete, listInsert);

            if (listInsert != null)
            {
                view.DGSchemeEntriesView.SelectedItems.Clear();
                foreach (EntryPM entry in listInsert)
                {
                    view.DGSchemeEntriesView.SelectedItems.Add(entry);
                }
            }
        }

        /// <summary>
        /// Forwards the update, then selects the new versions (the Hashtable values) of the
        /// replaced entries and focuses the grid.
        /// </summary>
        void OnEntriesContentChanged(Hashtable listUpdate)
        {
            EntriesContentChanged(listUpdate);
            if (listUpdate != null)
            {
                view.DGSchemeEntriesView.SelectedItems.Clear();
                foreach (DictionaryEntry entry in listUpdate)
                {
                    EntryPM oldEntry = entry.Key as EntryPM;
                    EntryPM newEntry = entry.Value as EntryPM;
                    view.DGSchemeEntriesView.SelectedItems.Add(newEntry);
                }
            }
            view.DGSchemeEntriesView.Focus();
        }

        /// <summary>
        /// A child node's rename changes that entry's data. A root node's rename moves all of its
        /// children to the standard newName, expanding the node first if needed. An empty name is
        /// refused, and the model's result decides the rest. reasonFailed always holds the same
        /// fixed text.
        /// </summary>
        bool OnTreePMTreeNodeTextChanged(object objectToRename, string newName, out string reasonFailed)
        {
            reasonFailed = "Update Faild";
            SchemeEntryTreeViewItemPM renameItem = (SchemeEntryTreeViewItemPM)objectToRename;
            Hashtable ht = new Hashtable();
            string comments = "";
            if (renameItem.Parent != null)
            {
                comments = pm.GetCurrentComments(renameItem.Name, renameItem.Parent.Name);
                ht.Add(new EntryPM(renameItem.Name, renameItem.Parent.Name, comments), 
                    new EntryPM(newName, renameItem.Parent.Name, comments));
            }
            else
            {
                if (false == renameItem.IsExpanded)
                    renameItem.ExpandAndWait();
                foreach (SchemeEntryTreeViewItemPM treeItem in renameItem.Children)
                {
                    comments = pm.GetCurrentComments(treeItem.Name, treeItem.Parent.Name);
                    ht.Add(new EntryPM(treeItem.Name, treeItem.Parent.Name, comments), 
                        new EntryPM(treeItem.Name, newName, comments));
                }
            }
            if (string.IsNullOrEmpty(newName))
                return false;
            return pm.UpdateEntriesOperator(ht);
        }


        #region Implementation of IDragDropProvider<SchemeEntryTreeViewItemPM>

        /// <summary>
        /// Builds the drag payload from the tree's current selection rather than from draggedItem.
        /// Only an entry node (one with a parent) can be dragged; a root node yields null. The
        /// entry is stored under the IList&lt;IEntity&gt; type key that Drop reads back.
        /// </summary>
        public IDataObject GetDragData(SchemeEntryTreeViewItemPM draggedItem)
        {
            if (draggedItem != null)
            {
                DataObject dataObject = new DataObject();
                dataObject.SetText(draggedItem.GetType().ToString(), TextDataFormat.Text);
                List<IEntity> list = new List<IEntity>();

                // An exception while reading the selection is rethrown as a plain Exception whose
                // message is the original exception's Source.
                try
                {
                    ITreeViewItemPM treeItem = (ITreeViewItemPM)view.SelectedItemOfTree;
                    if (treeItem.Parent != null)
                        list.Add(new EntryPM(treeItem.Name, treeItem.Parent.Name, 
                            pm.GetCurrentComments(treeItem.Name, treeItem.Parent.Name)));
                    else
                        return null;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Source);
                }

                dataObject.SetData(typeof(IList<IEntity>), list);
                return dataObject;
            }

            return null;
        }

        /// <summary>
        /// Every target accepts the drag as a move; Drop then works out the standard.
        /// </summary>
        public DragDropEffects GetDropEffects(IDataObject dragData, SchemeEntryTreeViewItemPM dropTarget)
        {
            return DragDropEffects.Move;
        }

        /// <summary>
        /// Moves the first dragged entry to the target's standard, keeping its data and comments. A
        /// child node target gives its parent's name and a root target gives its own, so dropping
        /// (x,A) onto an entry under B yields (x,B).
        /// </summary>
        public void Drop(IDataObject dragData, SchemeEntryTreeViewItemPM dropTarget)
        {
            IList<IEntity> items = dragData.GetData(typeof(IList<IEntity>)) as IList<IEntity>;
            if (items != null)
            {
                string standard = string.Empty;
                if (dropTarget.Parent != null)
                    standard = dropTarget.Parent.Name;
                else
                    standard = dropTarget.Name;
                if (0 < items.Count && items[0] is EntryPM)
                {
                    EntryPM entry = (EntryPM)items[0];
                    Hashtable ht = new Hashtable();
                    string comments = pm.GetCurrentComments(entry.Data, entry.Standard);
                    ht.Add(new EntryPM(entry.Data, entry.Standard, comments), 
                        new EntryPM(entry.Data, standard, comments));
                    pm.UpdateEntriesOperator(ht);
                }
            }
        }

        /// <summary>
        /// No extra step follows a drop, because Drop has already updated the model.
        /// </summary>
        public void DragComplete(IDataObject dragData)
        {

        }
        #endregion

        /// <summary>
        /// Assigning a mapping loads its entries into the model first, then binds the view to the
        /// model and to this presenter as its command source.
        /// </summary>
        public IMap Mapping
        {
            get
            {
                return mapping;
            }
            set
            {
                mapping = value;
                pm.Entries = mapping.Entries;
                view.Model = pm;
                view.Commands = this;
            }
        }

        #region ITwoColumnPresenter Members

        /// <summary>
        /// New entries go through the model's add operation, the same path used by the rest of the
        /// editor.
        /// </summary>
        public void AddEntries(IList<EntryPM> entities)
        {
            pm.AddEntriesOperate(entities);
        }

        #endregion

        #region ITwoColumnPresenter Members

        /// <summary>
        /// Exposed as object so callers such as the find pane do not depend on the concrete control
        /// types.
        /// </summary>
        public object DGSchemeEntriesView
        {
            get { return view.DGSchemeEntriesView; }
        }

        public object TreeSchemeEntriesView
        {
            get { return view.TreeSchemeEntriesView; }
        }

        #endregion

        #region ITwoColumnPresenter Members

        // Save.
        public bool Save()
        {
            // Filled by mapping.SaveEntries with the error text shown to the user when saving
            // fails.
            string rowval = string.Empty;
            IList<StringPair> entrylist = new List<StringPair>();
            // Only data and standard pairs are written, so comments are not part of what Save
            // passes to the mapping.
            foreach (EntryPM item in pm.ListPM)
            {
                entrylist.Add(new StringPair(item.Data, item.Standard));
            }
            // On success the undo history is cleared, so edits made before the save can no longer
            // be undone.
            bool bret = mapping.SaveEntries(entrylist, out rowval);
            if (bret == true)
            {
                mgrUndo.Clear();
                return bret;
            }
            else
            {
                msgSvc.Show("Error occurred while Save Entries: " + rowval, "Save Failed");
                return bret;
            }
        }

        #endregion

        #region IViewPresenter Members

        /// <summary>
        /// Returns the injected view, which IViewPresenter callers use to place this presenter's
        /// UI.
        /// </summary>
        public object View
        {
            get { return this.view; }
        }

        #endregion
    }
}
