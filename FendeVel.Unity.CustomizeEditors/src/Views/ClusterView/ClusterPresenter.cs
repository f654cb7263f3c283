/*
 * Drives the cluster analysis editor. It builds the view's commands, loads report rows from a file
 * into the model, and lets the user change the suggested standard of selected rows or return every
 * changed row to its original standard. Each such change goes through UpdateClustersOperate, which
 * applies a table of (Data, standard) mappings with UpdateClustersReal and records it as an
 * UpdateClusterUndoable, so Undo and Redo replay the same table in reverse or forward. The undo
 * history also serves as the unsaved-change marker: it enables Save, triggers the close prompt,
 * and is cleared on save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Controls;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Views.DataGridDragDropManager;
using FendeVel.Unity.CustomizeEditors.Views.EntryDialogView;
using FendeVel.Unity.CustomizeEditors.Views.FindPane;
using FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView;
using FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView;

namespace FendeVel.Unity.CustomizeEditors.Views.ClusterView {

    public class ClusterPresenter : IClusterPresenter, IViewPresenter, IDragDropProvider<IEntity> {

        /// <summary>
        /// InitCommands reads the container field, so the field assignments must come first. The
        /// model is handed to the view before the drag manager and event handlers attach to the
        /// view's grid. The find pane is given that grid under index 0 and told to search it.
        /// </summary>
        public ClusterPresenter(IUnityContainer container, IUndoManager mgrUndo, IClusterView view, IMessageBoxService msgSvc, ICommands commands) {
            this.container = container;
            this.mgrUndo = mgrUndo;
            this.view = view;
            this.msgSvc = msgSvc;

            InitCommands(commands);

            Model = container.Resolve<ClusterModel>();

            this.view.Model = Model;

            mgrDrag = new DataGridDragDropManager<IEntity>(this.view.DGReportView, this, true);

            this.view.SelectionChanged += OnSelectionChanged;
            this.view.DoubleClickOnRow += OnDoubleClickOnRow;

            // Any change in the undo manager re-evaluates which save and reset commands are
            // enabled.
            mgrUndo.PropertyChanged += HandleUndoManagerPropertyChanges;

            findPanePresenter = container.Resolve<FindPanePresenter>();

            findPanePresenter.DicDataControls.Add(0, this.view.DGReportView);
            findPanePresenter.ControlIndex = 0;
            this.view.FindPane = findPanePresenter.View;
        }

        private void HandleUndoManagerPropertyChanges(object sender, PropertyChangedEventArgs e) {
            // With history to undo there are unsaved changes, so Save is enabled and Reset keeps
            // the state UpdateClustersReal last set. With no history there is nothing to save, so
            // both Save and Reset are turned off.
            if (mgrUndo.CanUndo) {
                SaveCluster.IsEnabled = true;
            } else {
                SaveCluster.IsEnabled = false;
                ResetStandards.IsEnabled = false;
            }
        }

        /// <summary>
        /// Save starts disabled until an undoable change exists, while every other command here
        /// starts enabled. Save, Save As, Print, Find and Reset reuse icons from the shared command
        /// set.
        /// </summary>
        private void InitCommands(ICommands commands) {
            Edit = new VisualCommand(ExecuteEdit, "Edit Item…", container.Resolve<CustomizeIconService>().GetIcon("Edit.png"),
                                                          "Edit");
            Edit.IsEnabled = true;

            ShowSource = new VisualCommand(ExecuteShowSource, "Show Source Records…", container.Resolve<CustomizeIconService>().GetIcon("SchemeShowSource.png"),
                                                           "Show Source Records");
            ShowSource.IsEnabled = true;

            HideMoved = new VisualCommand(ExecuteHideMoved, "Hide Moved Items", null, "Hide Moved Items");
            HideMoved.IsEnabled = true;

            ResetStandards = new VisualCommand(ExecuteResetStandards, "Reset Standards", commands.ZoomReset.Icon, "Reset Standards");
            ResetStandards.IsEnabled = true;


            SaveCluster = new VisualCommand(ExecuteSaveCluster, "Save Cluster Analysis", commands.Save.Icon, commands.Save.ToolTip);
            SaveCluster.IsEnabled = false;

            SaveClusterAs = new VisualCommand(ExecuteSaveClusterAs,
                                                            "Save Cluster Analysis As…", commands.SaveAs.Icon, commands.SaveAs.ToolTip);
            SaveClusterAs.IsEnabled = true;

            Print = new VisualCommand(ExecutePrint, "Print Cluster Analysis…", commands.Print.Icon, "Print");
            Print.IsEnabled = true;

            Find = new VisualCommand(ExecuteFind, "Show FindPane", commands.Find.Icon, "Show FindPane");
            Find.IsEnabled = true;

        }

        /// <summary>
        /// UpdateClustersReal returns true in every case, so each applied table becomes one undo
        /// step. The undoable keeps this same Hashtable, whose keys now hold the rows that were
        /// changed.
        /// </summary>
        private void UpdateClustersOperate(Hashtable updateList) {
            if (UpdateClustersReal(updateList, true)) {
                mgrUndo.AddUndoable(new UpdateClusterUndoable(updateList, this));
            }
        }

        /// <summary>
        /// Applies each mapping in the table: old pair to new pair when isLeft2Right is true, and
        /// the reverse otherwise, which is how Undo runs. A row changes only when both its Data and
        /// its current standard match the "from" side. For example, with Key (Data "A", Standard
        /// "X") and Value (Data "A", Standard "Y"), forward turns "A"/"X" into "Y" and reverse
        /// turns "A"/"Y" back to "X". Rows sharing Data and standard all change together. Each row
        /// takes only the first mapping that matches it, and the reverse changes only the rows the
        /// forward pass changed through that mapping.
        /// </summary>
        public bool UpdateClustersReal(Hashtable updateList, bool isLeft2Right) {
            bool isShowResetNeeded = false;

            foreach (IReportItem item in Model.ListRep) {
                foreach (DictionaryEntry kvp in updateList) {

                    ClusterChangeItem fromItem = isLeft2Right ? (ClusterChangeItem)kvp.Key : (ClusterChangeItem)kvp.Value;
                    ClusterChangeItem toItem = isLeft2Right ? (ClusterChangeItem)kvp.Value : (ClusterChangeItem)kvp.Key;

                    ClusterChangeItem keyItem = (ClusterChangeItem)kvp.Key;

                    if (item.Data == fromItem.Data && item.SuggestedStandard == fromItem.Standard
                        && (isLeft2Right || keyItem.Rows.Contains(item))) {
                        item.SuggestedStandard = toItem.Standard;
                        if (isLeft2Right) {
                            // Rows is a HashSet, so when Redo adds the same rows again the set
                            // does not change.
                            keyItem.Rows.Add(item);
                        }
                        // Stopping at the first match keeps a row from being chained through
                        // mappings. For example, with A/X→Y and A/Y→Z in one table, a row A/X ends
                        // as Y rather than Z.
                        break;
                    }
                }

                // This runs for every row, so Reset Standards ends up enabled exactly when at
                // least one row differs from its original standard.
                if (item.SuggestedStandard != item.OriSuggestedStandard) {
                    isShowResetNeeded = true;
                }

            }

            ResetStandards.IsEnabled = isShowResetNeeded;

            return true;
        }


        /// <summary>
        /// Applies the same rule as the tail of UpdateClustersReal, but stops at the first changed
        /// row. It runs after a file path is set.
        /// </summary>
        private void RefreshResetStatus() {
            bool isHasChanged = false;

            foreach (IReportItem reportItem in Model.ListRep) {
                if (reportItem.SuggestedStandard != reportItem.OriSuggestedStandard) {
                    isHasChanged = true;
                    break;
                }
            }

            ResetStandards.IsEnabled = isHasChanged;
        }


        /// <summary>
        /// Does nothing when no row is selected. The dialog opens on the first selected row's
        /// standard in display form, and its choices are built from all model rows. On OK, each
        /// selected row gets a mapping from its own Data and current standard to the chosen
        /// standard in stored form.
        /// </summary>
        private void ExecuteEdit() {
            if (view.SelectedItems.Count < 1) {
                return;
            }
            // 获取对话框
            var dlg = container.Resolve<EntryEditDialogPresenter>();

            // 设置当前条目的Standard
            String suggestedStandard = StandardListHelper.ConvertSpecialStandardToDisplay(((IReportItem)view.SelectedItems[0]).SuggestedStandard);

            dlg.IsMultiEdit = true;
            var entriesItems = StandardListHelper.MakeClusterStandardsListForEdit(Model.ListRep);

            EntryMakerItem item = new EntryMakerItem(suggestedStandard, entriesItems);

            dlg.IsNeedDisplayChangeOther = false;

            dlg.SchemeEntryMakerItem = item;

            dlg.Owner = Window.GetWindow(view as DependencyObject);
            dlg.Title = "Edit Standard";

            dlg.Width = 350;
            dlg.Height = 450;

            dlg.Help.Visibility = Visibility.Collapsed;

            // 显示对话框
            if (dlg.Show()) {
                Hashtable updateList = new Hashtable();

                // ClusterChangeItem does not override equality, so each new key is distinct. Two
                // selected rows with the same Data and standard therefore make two entries rather
                // than a duplicate-key error.
                foreach (IReportItem each in view.SelectedItems) {
                    string standard = StandardListHelper.ConvertSpecialStandardToValue((dlg.SchemeEntryMakerItem).Standard);

                    updateList.Add(new ClusterChangeItem(each.Data, each.SuggestedStandard),
                                   new ClusterChangeItem(each.Data, standard)
                                   );
                }
                UpdateClustersOperate(updateList);
            }
        }

        private void ExecuteShowSource() {
            msgSvc.Show("Under Construction...");
        }

        private void ExecuteFind() {
            // Find works as a toggle, and its checked state decides whether the find pane shows.
            view.IsShowFindPane = Find.IsChecked;
        }

        private void ExecuteHideMoved() {
            // Copies the Hide Moved checked state onto every model row. This change is not
            // recorded for undo.
            foreach (Object item in this.ReportItems) {
                ((IReportItem)item).IsNeedHide = HideMoved.IsChecked;
            }
        }

        /// <summary>
        /// Maps each changed row from its current standard back to its original one. The table is
        /// applied through UpdateClustersOperate, so a reset can itself be undone. When no row has
        /// changed, nothing is applied or recorded.
        /// </summary>
        private void ExecuteResetStandards() {
            Hashtable updateList = new Hashtable();

            foreach (IReportItem item in Model.ListRep) {
                if ((item.SuggestedStandard != item.OriSuggestedStandard)) {
                    updateList.Add(new ClusterChangeItem(item.Data, item.SuggestedStandard),
                                   new ClusterChangeItem(item.Data, item.OriSuggestedStandard)
                                   );
                }
            }

            // 更新
            if (0 < updateList.Count) {
                UpdateClustersOperate(updateList);
            }
        }

        private void ExecuteSaveCluster() {
            Save();
        }

        private void ExecuteSaveClusterAs() {
            // Cancelling the dialog leaves the current path unchanged and saves nothing.
            OpenFileName ofn = LibWrap.InitOpenFileName("C:\\", "Save ClusterData", new string[] { "All", "arp" });
            if (LibWrap.GetSaveFileName(ofn)) {
                this.filePath = ofn.file;
            } else {
                return;
            }

            SaveClusterData();

        }


        private void ExecutePrint() {
            msgSvc.Show("Under Construction...");
        }

        /// <summary>
        /// Re-raises the view's double-click with the original sender and arguments.
        /// </summary>
        private void OnDoubleClickOnRow(object sender, EventArgs e) {
            if (DoubleClickOnRow != null) {
                DoubleClickOnRow(sender, e);
            }
        }

        /// <summary>
        /// Re-raises selection changes with the presenter as the source, so listeners read
        /// SelectedItems through the presenter.
        /// </summary>
        private void OnSelectionChanged(object source, SelectionEventArgs e) {
            if (SelectionChanged != null) {
                SelectionChanged(this, new SelectionEventArgs(this));
            }
        }

        #region event

        public event SelectionEventHandler SelectionChanged;

        public event EventHandler DoubleClickOnRow;

        #endregion event


        #region IEditorPresenter 成员

        public Object View {
            get {
                return view;
            }
        }

        #endregion

        #region property

        public VisualCommand Edit { get; private set; }

        public VisualCommand ShowSource { get; private set; }

        public VisualCommand HideMoved { get; private set; }

        public VisualCommand ResetStandards { get; private set; }

        public VisualCommand SaveCluster { get; private set; }

        public VisualCommand SaveClusterAs { get; private set; }

        public VisualCommand Print { get; private set; }

        public VisualCommand Find { get; private set; }

        /// <summary>
        /// Unlike the commands above, these three are publicly settable and are not created by
        /// InitCommands.
        /// </summary>
        public VisualCommand MoveSelected { get; set; }

        public VisualCommand MoveAll { get; set; }

        public VisualCommand MoveAllExcludeUnique { get; set; }

        public ClusterModel Model {
            get {
                return model;
            }
            set {
                model = value;
            }
        }

        /// <summary>
        /// A non-empty path is imported right away. After any set, the reset state is recomputed
        /// and the presenter becomes the binding source of the view's context menu.
        /// </summary>
        public string FilePath {
            get {
                return this.filePath;
            }
            set {
                this.filePath = value;
                if ("" != this.filePath) {
                    ImportFromFile(this.filePath);

                }
                RefreshResetStatus();
                view.Commands = this;
            }
        }

        /// <summary>
        /// A successful import disables Save and returns true. A failed import changes nothing here
        /// and returns false.
        /// </summary>
        public bool ImportFromFile(string filePath) {
            if (Model.ImportFromFile(filePath)) {
                SaveCluster.IsEnabled = false;
                return true;
            }

            return false;

        }

        public IEnumerable ReportItems {
            get {
                return Model.ListRep;
            }
        }

        public IList SelectedItems {
            get {
                return view.SelectedItems;
            }
        }

        /// <summary>
        /// With no path yet, the user is asked for one, and cancelling returns false. After that,
        /// data is written again only while undoable changes remain, so with nothing to save the
        /// result is true.
        /// </summary>
        public bool Save() {
            bool ret = true;

            OpenFileName ofn = null; ;

            if (string.IsNullOrEmpty(filePath)) {
                ofn = LibWrap.InitOpenFileName("C:\\", "Save ClusterData", new string[] { "All", "arp" });
                if (LibWrap.GetSaveFileName(ofn)) {
                    this.filePath = ofn.file;
                    ret = SaveClusterData();
                } else {
                    return false;
                }

            } 
            // 保存

            if (mgrUndo.CanUndo){
                ret = SaveClusterData();
            }

            return ret;
        }

        /// <summary>
        /// Clearing the undo history is what the save and close logic read as saved. The message
        /// reports the model's row count and the current path.
        /// </summary>
        private bool SaveClusterData() {
            mgrUndo.Clear();

            MessageBox.Show(this.model.ListRep.Count.ToString() + "ClusterItem(s) save to " + this.filePath);
            return true;
        }

        /// <summary>
        /// Prompts only when undo history exists. Cancel blocks the close, Yes closes only if Save
        /// succeeds, and No discards the history and allows the close.
        /// </summary>
        public bool CanClose() {
            if (mgrUndo.CanUndo) {
                MessageBoxResult dlgResult = msgSvc.Show(Window.GetWindow(view as DependencyObject),
                string.Format(CultureInfo.CurrentCulture, FendeVel.Unity.Common.Properties.Resources.AbstractEditorPresenterSaveChanges, FilePath),
                FilePath,
                MessageBoxButton.YesNoCancel,
                MessageBoxImage.Exclamation);

                if (dlgResult == MessageBoxResult.Cancel) {
                    return false;
                }

                if (dlgResult == MessageBoxResult.Yes) {
                    return this.Save();
                }

                if (dlgResult == MessageBoxResult.No) {
                    mgrUndo.Clear();
                }
            }
            return true;
        }

        #endregion IEditorPresenter 成员

        #region IDragDropProvider<IEntity> 成员

        /// <summary>
        /// The text format carries only the dragged item's Type. The typed payload is every
        /// selected row, not just the dragged one. A null dragged item yields no drag data.
        /// </summary>
        public IDataObject GetDragData(IEntity draggedItem) {
            if (draggedItem != null) {
                DataObject dataObject = new DataObject();
                dataObject.SetText(draggedItem.Type.ToString(), TextDataFormat.Text);
                List<IEntity> list = new List<IEntity>();
                try {
                    foreach (IReportItem item in view.SelectedItems)
                        list.Add((IEntity)item);
                } catch (Exception e) {
                    throw new Exception(e.Source);
                }                
                dataObject.SetData(typeof(IList<IEntity>), list);
                return dataObject;
            }
            return null;
        }

        /// <summary>
        /// Every drop target is offered the Move effect.
        /// </summary>
        public DragDropEffects GetDropEffects(IDataObject dragData, IEntity dropTarget) {
            return DragDropEffects.Move;
        }

        public void Drop(IDataObject dragData, IEntity dropTarget) {

        }

        public void DragComplete(IDataObject dragData) {

        }

        #endregion

        private IUnityContainer container;

        private IUndoManager mgrUndo;

        private IClusterView view;

        private IMessageBoxService msgSvc;

        private String filePath;

        private DataGridDragDropManager<IEntity> mgrDrag;

        private ClusterModel model;
        private FindPanePresenter findPanePresenter = null;
    }

    /// <summary>
    /// One side of a standard change, identified by a row's Data and a standard. As a Hashtable key
    /// it is compared by reference.
    /// </summary>
    public class ClusterChangeItem {
        public ClusterChangeItem(string data, string standard) {
            Data = data;
            Standard = standard;
        }
        public string Data;
        public string Standard;
        /// <summary>
        /// Filled only on the key item during forward passes, so that the reverse pass changes only
        /// rows this mapping actually moved.
        /// </summary>
        public HashSet<IReportItem> Rows = new HashSet<IReportItem>();
    }

    /// <summary>
    /// One undo step for a mapping table. Undo and Redo call back into the presenter with the same
    /// table, reversed or forward.
    /// </summary>
    public class UpdateClusterUndoable : AbstractUndoable {

        public UpdateClusterUndoable(Hashtable updateList, ClusterPresenter clusterPresenter) {
            this.updateList = updateList;
            this.clusterPresenter = clusterPresenter;
        }

        public override void Redo() {
            clusterPresenter.UpdateClustersReal(updateList, true);
        }

        public override void Undo() {
            clusterPresenter.UpdateClustersReal(updateList, false);
        }

        private Hashtable updateList;
        private ClusterPresenter clusterPresenter;
    }
}
