/*
 * Hosts a cluster analysis pane beside a scheme entries editor and moves cluster report items into
 * the scheme as entries. Most commands it exposes are forwarded from the cluster presenter or the
 * entries presenter. The move and open commands are built here and handed to those presenters.
 * When entries are added, removed or changed, events re-mark which report items are already added,
 * and the move commands are enabled or disabled from that state. Once the view supplies its window
 * source, the presenter joins the clipboard viewer chain to keep the paste command in step with
 * text on the clipboard, and Dispose leaves that chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Practices.Unity;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Controls.Tree;
using System.Windows;
using FendeVel.Unity.Common.Controls;
using FendeVel.Unity.CustomizeEditors.Objects;
using System.Text.RegularExpressions;
using FendeVel.Unity.CustomizeEditors.Models.TwoColumnsModel;
using FendeVel.Unity.CustomizeEditors.Views.ClusterView;
using FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView;
using System.Windows.Controls.Primitives;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Commands;
using System.Windows.Threading;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Analysis;
using FendeVel.Unity.CustomizeEditors.Views.FindTermView;
using FendeVel.Unity.CustomizeEditors.Views.CommonView;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Collections;
using FendeVel.Unity.CustomizeEditors.Views.DataGridDragDropManager;
using FendeVel.Unity.CustomizeEditors.Views.ImportEntriesView;


namespace FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView
{
    using TreeView = System.Windows.Controls.TreeView;
    /// <summary>
    /// Acts as the drop provider for both the entries grid and the entries tree, so report items
    /// dragged from the cluster pane can land in either view.
    /// </summary>
    public class SchemeStandardsPresenter : ISchemeStandardsPresenter, IQKBEntityPresenter,
        IDragDropProvider<EntriesPM>,
        IDragDropProvider<SchemeEntryTreeViewItemPM>
    {
        #region Feild
        protected ISchemeStandardsView view;
        protected IUnityContainer container;
        protected IMessageBoxService svcMsg;
        
        private IIconService svcIcons;
        private IEntity scheme;

        private DataGridDragDropManager<EntriesPM> mgrDropToGrid;
        private TreeViewDragDropManager<SchemeEntryTreeViewItemPM> mgrDropToTree;

        /// <summary>
        /// Holds the last clipboard object read by UpdatePasteStatus and is kept between calls.
        /// </summary>
        private IDataObject clipDataObject;

        /// <summary>
        /// Stays null until the view raises HwndSetted; Dispose checks it to know whether the hook
        /// and clipboard registration were made.
        /// </summary>
        private HwndSource hwnd;
        /// <summary>
        /// Next window in the clipboard viewer chain, first taken from SetClipboardViewer and
        /// replaced when the chain changes; clipboard messages are passed on to it.
        /// </summary>
        private IntPtr nextClipboardViewer;

        #region dll声明
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        protected static extern int SetClipboardViewer(int hWndNewViewer);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(

        IntPtr hWndRemove, // handle to window to remove

        IntPtr hWndNewNext  // handle to next window
        );

        // Define the imported method to call from the DLL.
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(
                                IntPtr hwnd,
                                // handle to destination window
       int wMsg,         // message
       IntPtr wParam,     // first message parameter
       IntPtr lParam      // second message parameter
        );
        #endregion



        #endregion

        #region 属性
        public VisualCommand CloseCluster { get; private set; }
        public VisualCommand EditCluster
        {
            get { return clusterPresenter.Edit; }
        }

        public VisualCommand ShowSource
        {
            get { return clusterPresenter.ShowSource; }
        }

        public VisualCommand MoveSelected { get; private set; }
        public VisualCommand MoveAll { get; private set; }
        public VisualCommand MoveAllExcludeUnique { get; private set; }

        public VisualCommand HideMoved
        {
            get { return clusterPresenter.HideMoved; }
        }

        public VisualCommand ResetStandards
        {
            get { return clusterPresenter.ResetStandards; }
        }

        public VisualCommand SaveCluster
        {
            get { return clusterPresenter.SaveCluster; }
        }

        public VisualCommand SaveClusterAs
        {
            get { return clusterPresenter.SaveClusterAs; }
        }

        public VisualCommand PrintCluster
        {
            get { return clusterPresenter.Print; }
        }

        public VisualCommand FindCluster
        {
            get { return clusterPresenter.Find; }
        }

        public VisualCommand NewEntry
        {
            get { return entriesPresenter.NewEntry; }
        }

        public VisualCommand EditEntry
        {
            get { return entriesPresenter.Edit; }
        }

        public VisualCommand Delete
        {
            get { return entriesPresenter.Delete; }
        }

        public VisualCommand Paste
        {
            get { return entriesPresenter.Paste; }
        }

        public VisualCommand BuildFromTable
        {
            get { return entriesPresenter.BuildFromTable; }
        }

        public VisualCommand BuildFromFile
        {
            get { return entriesPresenter.BuildFromFile; }
        }

        public VisualCommand BuildFromProfile
        {
            get { return entriesPresenter.BuildFromProfile; }
        }

        public VisualCommand ImportEntriesFromTable
        {
            get { return entriesPresenter.ImportEntriesFromTable; }
        }

        public VisualCommand ImportEntriesFromFile
        {
            get { return entriesPresenter.ImportEntriesFromFile; }
        }

        public VisualCommand ImportEntriesFromScheme
        {
            get { return entriesPresenter.ImportEntriesFromScheme; }
        }

        public VisualCommand ImportEntriesFromReferenceData
        {
            get { return entriesPresenter.ImportEntriesFromReferenceData; }
        }

        public VisualCommand ImportStandards
        {
            get { return entriesPresenter.ImportStandards; }
        }

        public VisualCommand ExportEntries
        {
            get { return entriesPresenter.ExportEntries; }
        }

        public VisualCommand ShowComments
        {
            get { return entriesPresenter.ShowComments; }
        }

        public VisualCommand FindEntry
        {
            get { return entriesPresenter.Find; }
        }

        public VisualCommand Group
        {
            get { return entriesPresenter.Group; }
        }

        public VisualCommand PrintEntries
        {
            get { return entriesPresenter.Print; }
        }


        public event EntriesPM.EntriesCollectionChangedEventHandler EntriesCollectionChanged;
        public event EntriesPM.EntriesContentChangedEventHandler EntriesContentChanged;

        /// <summary>
        /// Most command properties above read through these two fields, so they must be assigned
        /// before any of those getters are used.
        /// </summary>
        public FendeVel.Unity.CustomizeEditors.Views.ClusterView.IClusterPresenter clusterPresenter;
        public FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView.ITwoColumnPresenter entriesPresenter;

        public VisualCommand OpenCluster { get; private set; }
        public VisualCommand ExpandAll { get { return entriesPresenter.ExpandAll; } }
        public VisualCommand CollapseAll { get { return entriesPresenter.CollapseAll; } }
        #endregion


        #region 构造函数
        public SchemeStandardsPresenter(
            IUnityContainer container,
            IIconService svcIcons,
            IMessageBoxService svcMsg,
            ISchemeStandardsView view,
            IClusterPresenter clusterPresenter,
            ITwoColumnPresenter entriesPresenter,
            ICommands commands
            )
        {

            // The container must be set before InitCommands, which resolves the icon service from
            // it.
            this.container = container;
            this.svcIcons = svcIcons;
            this.svcMsg = svcMsg;
            this.view = view;

            // Runs before the presenters are wired because the move and open commands it creates
            // are handed to them.
            InitCommands(commands);

            this.clusterPresenter = clusterPresenter;
            this.entriesPresenter = entriesPresenter;

            this.view.ClusterDataView = clusterPresenter.View;
            this.view.EntriesView = entriesPresenter.View;
            // The view binds its buttons and menus to this presenter's command properties.
            this.view.Commands = this;

            clusterPresenter.MoveSelected = MoveSelected;
            clusterPresenter.MoveAll = MoveAll;
            clusterPresenter.MoveAllExcludeUnique = MoveAllExcludeUnique;

            entriesPresenter.OpenCluster = OpenCluster;

            // The path starts out empty, and HideCluster gets false here and after a file is
            // opened, but true when the cluster is closed.
            clusterPresenter.FilePath = string.Empty;
            this.view.HideCluster(false);

            // These casts throw InvalidCastException unless the entries views are a DataGrid and a
            // TreeView; this presenter is passed in as the provider, so the Drop methods below
            // handle the drops.
            mgrDropToGrid = new DataGridDragDropManager<EntriesPM>((DataGrid)entriesPresenter.DGSchemeEntriesView, this, false);
            mgrDropToTree = new TreeViewDragDropManager<SchemeEntryTreeViewItemPM>((TreeView)entriesPresenter.TreeSchemeEntriesView, this);

          
            this.clusterPresenter.SelectionChanged += new SelectionEventHandler(OnClusterSelectionChanged);
            this.clusterPresenter.DoubleClickOnRow += new EventHandler(OnClusterDoubleClickOnRow);
            this.view.HwndSetted += new HwndSettedEventHandler(OnHwndSetted);
            entriesPresenter.EntriesCollectionChanged += new EntriesPM.EntriesCollectionChangedEventHandler(OnEntriesCollectionChanged);
            entriesPresenter.EntriesContentChanged += new EntriesPM.EntriesContentChangedEventHandler(OnEntriesContentChanged);
        }

        private void OnHwndSetted(HwndSource hwnd)
        {
            this.hwnd = hwnd;
            hwnd.AddHook(myHwndSourceHook);
            // The hook is added before registering so that clipboard messages arriving right after
            // registration are caught; the returned handle becomes the window that later messages
            // are passed to.
            nextClipboardViewer = (IntPtr)SetClipboardViewer((int)hwnd.Handle);
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommands(ICommands commands)
        {
            CloseCluster = new VisualCommand(ExcuteCloseCluster, (ImageSource)null, "Close Cluster");
            CloseCluster.IsEnabled = true;
            // The icon service is resolved from the container for each command that needs an
            // image.
            MoveSelected = new VisualCommand(ExecuteMoveSelected, "Move To Scheme", container.Resolve<CustomizeIconService>().GetIcon("SchemeEntryMoveSelected.png"), "Move To Scheme");
            MoveSelected.IsEnabled = true;
            MoveAll = new VisualCommand(ExecuteMoveAll, "Move All To Items", container.Resolve<CustomizeIconService>().GetIcon("SchemeEntryMoveAll.png"), "Move All To Scheme"); 
            MoveAll.IsEnabled = true;
            MoveAllExcludeUnique = new VisualCommand(ExcuteMoveExcludeUnique, "Exclude Unique Items", (ImageSource)null, "Exclude Unique Items");
            MoveAllExcludeUnique.IsEnabled = true;

            OpenCluster = new VisualCommand(ExecuteOpenCluster, "Open Cluster Analysis…", (ImageSource)null, "Open Cluster Analysis…");
            OpenCluster.IsEnabled = true;
        }

        /// <summary>
        /// Each entity is cast to IReportItem, so a non-report item throws. Each one becomes an
        /// entry built from its Data and SuggestedStandard with a fixed source text, and an empty
        /// input gives an empty list.
        /// </summary>
        private IList<EntryPM> TransToSchemeEntris(IList<IEntity> entities)
        {
            IList<EntryPM> list = new List<EntryPM>();
            foreach (IReportItem item in entities)
            {
                list.Add(new EntryPM(item.Data, item.SuggestedStandard, "From ClusterData"));
            }
            return list;
        }


        /// <summary>
        /// Marks report items as added or not by matching the entries' Data with ==, then derives
        /// command states. For example, if one item is not added and has Count 1, MoveAll and
        /// MoveAllExcludeUnique are enabled; if every item is added, only HideMoved stays enabled.
        /// </summary>
        private void RefreshAddedStatus(IList<EntryPM> listDelete, IList<EntryPM> listInsert)
        {
            bool newEntry = false;
            bool hideMoved = false;
            bool excludeUnique = false;

            // Deletions are applied before insertions for each item, so an item whose Data is in
            // both lists ends up added.
            foreach (IReportItem reportItem in clusterPresenter.Model.ListRep)
            {
                // delete
                if (listDelete != null && listDelete.Count > 0)
                {
                    foreach (EntryPM entry in listDelete)
                    {
                        if (entry.Data == reportItem.Data)
                        {
                            reportItem.IsAdded = false;
                        }
                    }
                }

                // insert
                if (listInsert != null && listInsert.Count > 0)
                {
                    foreach (EntryPM entry in listInsert)
                    {
                        if (entry.Data == reportItem.Data)
                        {
                            reportItem.IsAdded = true;
                        }
                    }
                }

              

                // newEntry means something is still left to move, excludeUnique means a
                // not-yet-added item was seen exactly once, and hideMoved means at least one item
                // is added.
                if (!reportItem.IsAdded)
                {
                    newEntry = true;
                    if (reportItem.Count == 1)
                    {
                        excludeUnique = true;
                    }
                }
                else
                {
                    hideMoved = true;
                }
            }

            MoveAll.IsEnabled = newEntry;
            HideMoved.IsEnabled = hideMoved;
            MoveAllExcludeUnique.IsEnabled = excludeUnique;

            // Recomputes MoveSelected for the current selection; the handler does not use its
            // arguments, so nulls are passed.
            OnClusterSelectionChanged(null, null);
        }

        private void ExcuteCloseCluster()
        {
            // The pane is hidden only if the cluster presenter agrees it can close.
            if (this.clusterPresenter.CanClose())
            {
                this.view.HideCluster(true);
            }
        }
        private void ExecuteMoveSelected()
        {
            IList<IEntity> listEntity = new List<IEntity>();
            foreach (IReportItem item in this.clusterPresenter.SelectedItems)
            {
                listEntity.Add(item);
            }

            entriesPresenter.AddEntries(TransToSchemeEntris(listEntity));
        }

        private void ExecuteMoveAll()
        {
            IList<IEntity> listEntity = new List<IEntity>();
            // Items already added are skipped, so running the command again adds nothing new.
            foreach (IReportItem item in this.clusterPresenter.ReportItems)
            {
                if (!item.IsAdded)
                    listEntity.Add(item);
            }

            entriesPresenter.AddEntries(TransToSchemeEntris(listEntity));
        }

        /// <summary>
        /// Picks every item seen more than once that is not added yet, as MoveAll skips added
        /// items.
        /// </summary>
        private void ExcuteMoveExcludeUnique()
        {
            IList<IEntity> listEntity = new List<IEntity>();
            foreach (IReportItem item in this.clusterPresenter.ReportItems)
            {
                // An item with Count 1 is skipped, as is any item already added.
                if (!item.IsAdded && item.Count > 1)
                    listEntity.Add(item);
            }

            entriesPresenter.AddEntries(TransToSchemeEntris(listEntity));
        }

        private void ExecuteOpenCluster()
        {
            OpenFileName theDialog = new OpenFileName();
            // The dialog structure must carry its own size before the API call.
            theDialog.structSize = Marshal.SizeOf(theDialog);
            // filter is list of pairs, terminated with NULL, ending with double NULL
            theDialog.filter = @"All" + '\0' + @"*.*" + '\0' + @"Text" + '\0' + @"*.TXT" + '\0';
            // The 256-character buffer caps the length of the chosen path, and after a successful
            // call it holds that path.
            theDialog.file = new String(new char[256]);
            theDialog.maxFile = theDialog.file.Length;
            theDialog.fileTitle = new String(new char[64]);
            theDialog.maxFileTitle = theDialog.fileTitle.Length;
            theDialog.initialDir = @"C:\";  // default dir if nothing else
            theDialog.title = "Open Project";
            theDialog.defExt = "xml";
            if (LibWrap.GetOpenFileName(theDialog))
            {

                // The current cluster is replaced only if it can close; passing every existing
                // entry as an insert then marks matching report items as added.
                if (this.clusterPresenter.CanClose())
                {
                    clusterPresenter.FilePath = theDialog.file;
                    this.view.HideCluster(false);
                    RefreshAddedStatus(null, entriesPresenter.GetEntries());
                }
                
            }
        }

        private void OnClusterDoubleClickOnRow(object sender, EventArgs e)
        {
          
            clusterPresenter.Edit.Execute(sender);
        }

        private void OnClusterSelectionChanged(object source, SelectionEventArgs e)
        {

            // With more than one item selected, ShowSource is disabled; this handler does not
            // re-enable it.
            if (1 < clusterPresenter.SelectedItems.Count)
            {
                ShowSource.IsEnabled = false;
            }



            // MoveSelected is enabled as soon as one selected item is not yet added; with no
            // selection, or with only added items selected, it is disabled.
            if (0 < clusterPresenter.SelectedItems.Count)
            {
                foreach (var item in clusterPresenter.SelectedItems)
                {
                    IReportItem ir = (IReportItem)item;
                    if (!ir.IsAdded)
                    {
                        MoveSelected.IsEnabled = true;
                        return;
                    }

                }
          
            }
            MoveSelected.IsEnabled = false;
        }



        //接受从Windows发送的所有消息
        private IntPtr myHwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only two messages are handled; every message returns zero and leaves handled
            // unchanged, so the window still processes it.
            switch (msg)
            {
                // Refreshes the paste state, then passes the message on to the next viewer in the
                // chain.
                case 0x0308:
                    UpdatePasteStatus();
                    if (nextClipboardViewer == hwnd)
                    {
                        ChangeClipboardChain(this.hwnd.Handle, nextClipboardViewer);
                    }
                    else
                    {
                        SendMessage(nextClipboardViewer, msg, wParam, lParam);
                    }
                    break;
                case 0x030D:
                    // When the removed window is this window's successor, its own successor from
                    // lParam takes its place; otherwise the change is passed down the chain.
                    if (wParam == nextClipboardViewer)
                        nextClipboardViewer = lParam;
                    else
                        SendMessage(nextClipboardViewer, msg, wParam, lParam);
                    break;
            }

            return IntPtr.Zero;

        }

        private void UpdatePasteStatus()
        {
            try
            {

                // If reading the clipboard throws, the object from the previous call is checked
                // instead.
                clipDataObject = System.Windows.Clipboard.GetDataObject();
            }
            catch (Exception ex)
            {
                //注：还是有权限问题
            }
            if (clipDataObject != null && clipDataObject.GetDataPresent(DataFormats.Text))
            {
                try
                {
                    // The text is read to confirm it can be fetched; if that throws, Paste keeps
                    // its previous state.
                    String str = (String)clipDataObject.GetData(DataFormats.Text);

                    this.Paste.IsEnabled = true;
                }
                catch (Exception eee)
                {
                }
            }
            else
            {
                this.Paste.IsEnabled = false;
            }
        }

        private void OnEntriesCollectionChanged(IList<EntryPM> listDelete, IList<EntryPM> listInsert)
        {
            RefreshAddedStatus(listDelete, listInsert);
        }

        /// <summary>
        /// Keys are the old entries and values are the new ones. Passing the old entries as
        /// deletions and the new ones as insertions means an edit that keeps Data the same leaves
        /// the matching report item added.
        /// </summary>
        private void OnEntriesContentChanged(Hashtable listUpdate)
        {
            IList<EntryPM> listOld = new List<EntryPM>();
            IList<EntryPM> listNew = new List<EntryPM>();

            foreach (DictionaryEntry de in listUpdate)
            {
                listOld.Add(de.Key as EntryPM);
                listNew.Add(de.Value as EntryPM);
            }

            RefreshAddedStatus(listOld, listNew);
        }
        #endregion

        #region IQKBEntityPresenter 成员

        public IEntity ActiveItem
        {
            set
            {
                // A value that is not an IMap gives a null mapping; the added status is then
                // rebuilt, with all current entries treated as inserted.
                entriesPresenter.Mapping = value as IMap;
                RefreshAddedStatus(null, entriesPresenter.GetEntries());
            }
        }

        #endregion

        #region IDragDropProvider<EntriesPM> 成员

        public IDataObject GetDragData(EntriesPM draggedItem)
        {
            // Drags starting in the entries grid supply no data, so this presenter only receives
            // drops.
            return null;
        }

        public DragDropEffects GetDropEffects(IDataObject dragData, EntriesPM dropTarget)
        {
            // Every target accepts a move, whatever the data is.
            return DragDropEffects.Move;
        }

        public void Drop(IDataObject dragData, EntriesPM dropTarget)
        {
            // Only data stored under the IList<IEntity> type is used; any other drag data is
            // ignored.
            IList<IEntity> listEntity = dragData.GetData(typeof(IList<IEntity>)) as IList<IEntity>;

            if (listEntity != null)
                entriesPresenter.AddEntries(TransToSchemeEntris(listEntity));
        }

        public void DragComplete(IDataObject dragData)
        {
           
        }
        #endregion

        #region IDragDropProvider<SchemeEntryTreeViewItemPM> 成员

        public IDataObject GetDragData(SchemeEntryTreeViewItemPM draggedItem)
        {
            return null;
        }

        public DragDropEffects GetDropEffects(IDataObject dragData, SchemeEntryTreeViewItemPM dropTarget)
        {
            return DragDropEffects.Move;
        }

        public void Drop(IDataObject dragData, SchemeEntryTreeViewItemPM dropTarget)
        {
            IList<IEntity> listEntity = dragData.GetData(typeof(IList<IEntity>)) as IList<IEntity>;

            // Only the first element is checked for being a ReportItem; the conversion still casts
            // every element.
            if (listEntity != null
                && listEntity.Count > 0
                && listEntity[0] is ReportItem)
            {
                entriesPresenter.AddEntries(TransToSchemeEntris(listEntity));
            }
        }

        #endregion
        #region IViewPresenter 成员

        public bool CanClose()
        {
            // Only the cluster presenter decides whether the whole view can close.
            return clusterPresenter.CanClose();
        }

        public bool Save()
        {
            // Entries are saved before the cluster, and true is returned whatever either save
            // does.
            entriesPresenter.Save();
            clusterPresenter.Save();
            return true;
        }

        public object View
        {
            get { return view; }
        }

        #endregion

        #region IDisposable 成员

        public void Dispose()
        {

            // The hook is removed and the window leaves the clipboard chain only if a window
            // source was ever received.
            if (hwnd != null)
            {
                hwnd.RemoveHook(myHwndSourceHook);
                //禁止Form监控Clipboard
                ChangeClipboardChain(hwnd.Handle, nextClipboardViewer);
            }
           
        }

        #endregion
    }
}
