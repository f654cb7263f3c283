/*
 * Code-behind for a view that shows the same entries either as a flat DataGrid or as a grouped
 * TreeView, switched by GroupTo, with an optional find pane. It turns control events (selection
 * changes, double clicks, cell edit ending, the Delete key) into its own events for a listening
 * layer. It receives its model and command objects through write-only properties. Right-click and
 * keyboard menu handling rearranges the list and tree context menus by index: it takes out the
 * third item and keeps a copy in shared fields, so that the next menu request can put it back. A
 * static DataContext hook passes each grid's data context down to its columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Controls.Tree;

namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
    using TreeView = System.Windows.Controls.TreeView;
    /// <summary>
    /// Interaction logic for TwoColumnsView.xaml
    /// </summary>
	public partial class TwoColumnView : System.Windows.Controls.UserControl, ITwoColumnsView
    {
        /// <summary>
        /// True while NewMIOwner is missing its item at index 2. Every menu handler inserts NewMI
        /// back there first, so the index-based lookups that follow see the full menu.
        /// </summary>
        private bool isRemoveControl;
        private MenuItem NewMI;
        private ItemsControl NewMIOwner;
        /// <summary>
        /// Time supplied from outside through Lastpop. Cell edit endings within 100 ms of it are
        /// not forwarded.
        /// </summary>
        private DateTime lastpop;

        /// <summary>
        /// Delegate type for the deferred tree selection queued in GroupTo.
        /// </summary>
        private delegate void FocusDelegate();

        /// <summary>
        /// ListGrid选择的行更改事件
        /// </summary>
		public event SelectionEventHandler SelectionChangedOfGridEntry;

        /// <summary>
        /// TreeView选择的项更改事件
        /// </summary>
		public event SelectionEventHandler SelectionChangedOfTree;

        /// <summary>
        /// 双击ListGrid的行发生的事件
        /// </summary>
		public event EventHandler DoubleClickOnEntryRow;

        /// <summary>
        /// 双击TreeView的项发生的事件
        /// </summary>
		public event EventHandler DoubleClickOnTreeNode;

        public event DGCommitEventHandler CellEditEnding;

        public event DGDeleteEventHandler RowDeleting;

        public TwoColumnView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.DGSchemeEntries.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(DGSchemeEntries_CellEditEnding);
            this.DGSchemeEntries.PreviewKeyDown += new KeyEventHandler(HandlePreviewKeyDown);
            this.DGSchemeEntries.MouseRightButtonDown += new MouseButtonEventHandler(OnListMouseRightButtonDown);
            this.TreeSchemeEntries.MouseRightButtonUp += new MouseButtonEventHandler(TreeSchemeEntries_MouseRightButtonUp);
            // HandlePreviewKeyDown leaves the Apps and System keys unhandled, so they still reach
            // this handler. It is added without handledEventsToo, so keys marked handled earlier
            // never arrive here.
            this.DGSchemeEntries.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(HandleKeyDownEvent));
            // The DataContext hook changes property metadata for the type, not for this instance.
            // Any exception from it is swallowed so that construction still completes.
            try
            {
                this.AddDataGridListener();
            }
            catch (Exception)
            {
                
            }
        }
       

        /// <summary>
        /// 得到点击的右键菜单所对应的UI元素的数据,如果没有点击到UI元素则返回null
        /// </summary>
        /// <param name="itemsControl">右键处于的ItemsControl</param>
        /// <param name="point">当前右键按下的坐标</param>
        private object GetElementFromPoint(ItemsControl itemsControl, Point point)
        {
            // Starts at the element under the point and walks up the visual tree until it finds a
            // container generated for an item.
            UIElement element = itemsControl.InputHitTest(point) as UIElement;

            while (element != null)
            {
                if (element == itemsControl)
                {
                    return null;
                }
                // ItemFromContainer returns UnsetValue for anything that is not an item container.
                // Reaching the control itself first means a blank area was clicked, which gives
                // null.
                object item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                if (!item.Equals(DependencyProperty.UnsetValue))
                {
                    return item;
                }
                element = (UIElement)VisualTreeHelper.GetParent(element);
            }

            return null;
        }


        /// <summary>
        ///  查找指定类型的可视父元素
        /// </summary>
        private static T FindVisualParent<T>(UIElement element)
                    where T : UIElement
        {
            // Starts with the element itself, so an element that is already a T is returned
            // unchanged.
            UIElement parent = element;
            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }

            return null;
        }
        private static T FindVisualChild<T>(UIElement depObj)
               where T : UIElement
        {
            if (depObj != null)
            {
                // Depth-first: each child's whole subtree is searched before the next sibling, and
                // the first match found is returned.
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    UIElement child = VisualTreeHelper.GetChild(depObj, i) as UIElement;

                    if (child != null && child is T)
                        return (T)child;
                    else
                    {
                        T childOfChild = FindVisualChild<T>(child);
                        if (childOfChild != null)
                            return childOfChild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 增加单元格内容属性的监视器,主要为了修改初始显示时单元格内容看不见
        /// </summary>
        private void AddDataGridListener()
        {
            // DataGridColumn is not in the visual tree and so inherits no DataContext. Giving it
            // the property, and copying the grid's value in OnDataContextChanged, lets column
            // bindings resolve against the grid's data.
            FrameworkElement.DataContextProperty.AddOwner(typeof(DataGridColumn));
            DataGrid.DataContextProperty.OverrideMetadata(
               typeof(DataGrid),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnDataContextChanged)));
        }

        /// <summary>
        /// DataGrid的列表数据或者丢失焦点时，引发的事件
        /// </summary>
        private static void OnDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Runs for every DataGrid, because the override applies to the type. Each column gets
            // the new context, so bindings on columns see the same data as the rows.
            DataGrid dataGrid = d as DataGrid;
            if (dataGrid != null)
            {
                foreach (DataGridColumn column in dataGrid.Columns)
                {
                    column.SetValue(System.Windows.FrameworkElement.DataContextProperty, e.NewValue);
                }
            }
        }

        /// <summary>
        /// 设置ListGrid首次显示时为焦点
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {            
            // With no selection the first row is selected before focusing, so keyboard navigation
            // starts from a row.
            if (DGSchemeEntries.SelectedIndex == -1)
            {
                DGSchemeEntries.SelectedIndex = 0;
                    
            }
            DGSchemeEntries.Focus();
        }

        /// <summary>
        /// 碰到第三方软件的点击的情况会触发此事件
        /// </summary>
        private void DGSchemeEntries_LostFocus(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// 预处理Delete键 选择行被删除
        /// </summary>
        private void HandlePreviewKeyDown(object sender, KeyEventArgs e)
        {
            DataGrid dg=sender as DataGrid;
            // The container of the selected row is null with no selection or an unrealised row;
            // such a row is not in edit mode.
            DataGridRow selectedRow = dg == null ? null : dg.ItemContainerGenerator.ContainerFromIndex(dg.SelectedIndex) as DataGridRow;
            if (dg != null && (selectedRow == null || !selectedRow.IsEditing))
            {
                // RowDeleting decides the outcome. When it sets the out flag true, the key is
                // marked handled and goes no further, so the grid does not act on it itself; false
                // lets the key continue.
                if (e.Key == Key.Delete)
                {
                    bool isContinue=false;
                    this.RowDeleting(out isContinue);
                    e.Handled = isContinue;
                }
                else if (e.Key != Key.Up && e.Key != Key.Down && e.Key != Key.Left && e.Key != Key.Right
                    && e.Key != Key.Tab && e.Key != Key.Apps && e.Key != Key.System)
                {
                    // Other keys, apart from navigation and menu keys, are swallowed while the row
                    // is not in edit mode.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 切换为键盘右键菜单显示模式
        /// </summary>
        private void HandleKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Parses as (Shift and System) or Apps. Either key arranges the list menu as a
            // right-click on a row does: only items 1 and 2 stay visible.
            if (Keyboard.IsKeyDown(Key.LeftShift) && e.Key == Key.System || (e.Key == Key.Apps))
            {
                if (isRemoveControl)
                {
                    // Put back the item taken out by an earlier blank-area right-click before any
                    // index is used.
                    NewMIOwner.Items.Insert(2, NewMI);
                    isRemoveControl = false;
                }
                foreach (Control item in CTXMenuOfList.Items)
                {
                    item.Visibility = Visibility.Collapsed;
                }
                ((Control)CTXMenuOfList.Items[1]).Visibility = Visibility.Visible;
                ((Control)CTXMenuOfList.Items[2]).Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 防止编辑DataGrid时出现异常，但即使没出现异常也有这种bug
        /// </summary>
        void DGSchemeEntries_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Edit endings close to Lastpop are dropped. With Lastpop at 12:00:00.000, an ending
            // at .050 is ignored and one at .150 is forwarded.
            if ((DateTime.Now - this.lastpop).TotalMilliseconds > 100)
            {
                this.CellEditEnding(sender, e);
            }
            
        }
        /// <summary>
        /// 处理鼠标右键事件
        /// </summary>
        private void TreeSchemeEntries_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.TreeSchemeEntries.Visibility == Visibility.Visible)
            {
                object obj = GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));
                // Restore first: the removal below shifts later items down one index, and Items[1]
                // and Items[2] must refer to the full menu.
                if (this.isRemoveControl)
                {
                    this.NewMIOwner.Items.Insert(2, this.NewMI);
                    this.isRemoveControl = false;
                }
                // Blank area: every item is shown except item 1, and item 2 is removed. A new
                // MenuItem copying its icon, data context, command and header is kept in NewMI so
                // it can be inserted at index 2 next time. With items 0 to 4, the menu then shows
                // 0, 3 and 4.
                if (obj == null)
                {
                    foreach (Control item in this.CTXMenuOfTree.Items)
                    {
                        item.Visibility = Visibility.Visible;
                    }
                    ((Control)this.CTXMenuOfTree.Items[1]).Visibility = Visibility.Collapsed;
                    MenuItem temp=(MenuItem)this.CTXMenuOfTree.Items[2];
                    this.CTXMenuOfTree.Items.RemoveAt(2);
                    this.NewMIOwner = this.CTXMenuOfTree;
                    this.NewMI = new MenuItem();
                    this.NewMI.Icon = temp.Icon;
                    this.NewMI.DataContext = temp.DataContext;
                    this.NewMI.Command = temp.Command;
                    this.NewMI.Header = temp.Header;
                    this.isRemoveControl = true;
                    
                }
                else
                {
                    // On a node, only items 1 and 2 stay visible.
                    foreach (Control item in this.CTXMenuOfTree.Items)
                    {
                        item.Visibility = Visibility.Collapsed;
                    }
                    ((Control)this.CTXMenuOfTree.Items[1]).Visibility = Visibility.Visible;
                    ((Control)this.CTXMenuOfTree.Items[2]).Visibility = Visibility.Visible;
              
                }
            }
        }

        /// <summary>
        /// 处理鼠标右键事件
        /// </summary>
        private void OnListMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.DGSchemeEntries.Visibility == Visibility.Visible)
            {
                // Same arrangement as for the tree, applied to the list menu. NewMIOwner records
                // which menu lost its item, so the later restore goes to the right one.
                object obj = GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));
                if (this.isRemoveControl)
                {
                    this.NewMIOwner.Items.Insert(2, this.NewMI);
                    this.isRemoveControl = false;
                }
                if (obj == null)
                {
                    foreach (Control item in this.CTXMenuOfList.Items)
                    {
                        item.Visibility = Visibility.Visible;
                    }
                    ((Control)this.CTXMenuOfList.Items[1]).Visibility = Visibility.Collapsed;
                    MenuItem temp = (MenuItem)this.CTXMenuOfList.Items[2];
                    this.CTXMenuOfList.Items.RemoveAt(2);
                    this.NewMIOwner = this.CTXMenuOfList;
                    this.NewMI = new MenuItem();
                    this.NewMI.Icon = temp.Icon;
                    this.NewMI.DataContext = temp.DataContext;
                    this.NewMI.Command = temp.Command;
                    this.NewMI.Header = temp.Header;
                    this.isRemoveControl = true;
                }
                else
                {
                    foreach (Control item in this.CTXMenuOfList.Items)
                    {
                        item.Visibility = Visibility.Collapsed;
                    }
                    ((Control)this.CTXMenuOfList.Items[1]).Visibility = Visibility.Visible;
                    ((Control)this.CTXMenuOfList.Items[2]).Visibility = Visibility.Visible;

                }
            }
        }

        /// <summary>
        /// 为右键菜单项添加命令源,重定义了commands的set访问器，所以在外面不能通过给TwoColumnsView的DataContext赋值设置commands
        /// </summary>
        public object Commands
        {
            set
            {
                // Both context menus bind against this object, so their commands come from here
                // and not from the view's DataContext.
                this.CTXMenuOfList.DataContext = value;
                this.CTXMenuOfTree.DataContext = value;
            }
        }
        /// <summary>
        /// 设置下级用户控件的数据上下文,重定义了数据上下文的set访问器，外部可以访问到DataContext的不少接口，但不能赋值
        /// </summary>
        public object Model
        {
            set
            {
                // Sets the view's own DataContext, which both controls inherit unless they set
                // their own.
                this.DataContext = value;

            }
        }
        /// <summary>
        /// 设置分组显示或平铺显示
        /// </summary>
        public bool GroupTo
        {
            set
            {
                if (value)
                {
                    this.DGSchemeEntries.Visibility = Visibility.Collapsed;
                    this.TreeSchemeEntries.Visibility = Visibility.Visible;
                    // Selecting the first node is queued at Loaded priority so it runs after the
                    // tree has generated its item containers. Before that, ContainerFromItem can
                    // return null.
                    FocusDelegate focusDelegate = new FocusDelegate(() =>
                    {
                        if (this.TreeSchemeEntries.Items.Count>0)
                        {
                            ((System.Windows.Controls.TreeViewItem)this.TreeSchemeEntries.ItemContainerGenerator.ContainerFromItem(this.TreeSchemeEntries.Items[0])).IsSelected = true;
                            this.TreeSchemeEntries.Focus();//通过业务层的依赖私有属性是否为null来显示选中项
                        } 
                        
                    });
                    this.TreeSchemeEntries.Dispatcher.BeginInvoke(focusDelegate, System.Windows.Threading.DispatcherPriority.Loaded);
               
                }
                else
                {
                    this.DGSchemeEntries.Visibility = Visibility.Visible;
                    this.TreeSchemeEntries.Visibility = Visibility.Collapsed;
                    // The grid is focused at once, with its selection left as it was.
                    this.DGSchemeEntries.Focus();
                }
            }
        }
        /// <summary>
        /// 获取或设置查找面板
        /// </summary>
        public object FindPane
        {
            set
            {
                FindPaneRegion.Content = value;
            }
        }
        /// <summary>
        /// 设置是否显示查找面板
        /// </summary>
        public bool IsShowFindPane
        {
            set
            {
                // Collapsed rather than Hidden, so a hidden pane takes no layout space.
                FindPaneRegion.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 返回ListEntries的引用
        /// </summary>
        public DataGrid DGSchemeEntriesView { get { return this.DGSchemeEntries; } set { } }
        /// <summary>
        /// 返回TreeEntries的引用
        /// </summary>
        public TreeView TreeSchemeEntriesView { get { return this.TreeSchemeEntries; } set { } }
        /// <summary>
        /// 返回ListEntries中选中的项的集合 ， 暂时被代替
        /// </summary>
        public IList SelectedItemsOfEntry { get { return this.DGSchemeEntries.SelectedItems; } set { } }
        /// <summary>
        /// 返回TreeEntries中选中的项 ， 暂时被代替
        /// </summary>
        public object SelectedItemOfTree { get { return this.TreeSchemeEntries.SelectedItem; } set { } }

        void OnTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (SelectionChangedOfTree != null)
            {
                // Passes the tree's single selected item.
                SelectionChangedOfTree(this, new SelectionEventArgs(this.SelectedItemOfTree));
            }
        }
        /// <summary>
        /// 当项更改时 发布此事件
        /// </summary>
        void OnEntrySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChangedOfGridEntry != null)
            {
                // Passes the grid's whole SelectedItems list, so listeners see multi-row
                // selections.
                SelectionChangedOfGridEntry(this, new SelectionEventArgs(this.DGSchemeEntries.SelectedItems));
            }
        }

        void OnEntryMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.DoubleClickOnEntryRow != null)
            {
                // Forwards the original sender and arguments, so the listener gets the control
                // that raised the click rather than this view.
                this.DoubleClickOnEntryRow(sender, e);
            }

        }

        void OnTreeMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.DoubleClickOnTreeNode != null)
            {
                this.DoubleClickOnTreeNode(sender, e);
            }
        }

        private void DGSE_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            // A left click on an editable, non-editing cell of an already selected row moves focus
            // to that cell, so the click lands on the cell and not only on the row.
            if (cell != null && !cell.IsEditing && !cell.IsReadOnly)
            {
                DataGridRow dataGridRow = FindVisualParent<DataGridRow>(cell);
                if (dataGridRow != null && dataGridRow.IsSelected && !cell.IsFocused)
                {
                    cell.Focus();
                }
            }
        }

        /// <summary>
        /// Set by outside code; read only by the cell-edit filter above.
        /// </summary>
        public DateTime Lastpop
        {
            get { return lastpop; }
            set { lastpop = value; }
        }
    }
}
