/*
 * Shows database tables in a grid and reports the user's choices to a presenter. The presenter is
 * assigned through Model. It becomes the DataContext, feeds TableConnectionItems to the grid and
 * decides whether the filter area shows. Commands separately becomes the binding source of the
 * toolbar and the grid. Selecting rows whose first selected item is an ITable raises
 * SelectionChanged and records SelectedItem. A later double click raises ConnectionClicked only
 * once such an item has been recorded.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DatabaseConnection.Views.DBItemsListView;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesListView
{
    /// <summary>
    /// TablesListView.xaml 的交互逻辑
    /// </summary>
    public partial class TablesListView : UserControl, ITableItemsListView
    {
        #region Fields (4)

        /// <summary>
        /// Object last assigned to Commands; the same object is pushed as DataContext to the
        /// toolbar and the grid.
        /// </summary>
        private object _commands;
        private ImageSource _icon;
        private IList _selectedItems;
        /// <summary>
        /// Set only by the selection handler when the first selected item is an ITable; the
        /// double-click handler does nothing while it is null.
        /// </summary>
        private IEntity _selectedItem;

        #endregion Fields

        public TablesListView()
        {
            this.InitializeComponent();
        }

        #region IDBItemsListView Members

        /// <summary>
        /// 获取或设置Model
        /// </summary>
        public IDBItemsListSubPresenter Model
        {
            get
            {
                return this.DataContext as IDBItemsListSubPresenter;
            }
            set
            {
                // The value must not be null: the following lines read TableConnectionItems, and
                // SetFilterVisible reads Model back.
                this.DataContext = value;
                FilterOutputField.DataContext = value;
                outputFields.ItemsSource = value.TableConnectionItems;
                SetFilterVisible();
            }
        }

        /// <summary>
        /// 获取父窗口对象
        /// </summary>
        public Window GetParentWindow
        {
            get
            {
                // Climbs the logical Parent chain from the grid's parent to the topmost element
                // and returns it if it is a Window, otherwise null; a grid with no parent also
                // yields null.
                FrameworkElement o = VisualToPrint.Parent as FrameworkElement;
                FrameworkElement o1 = o;
                while (o != null)
                {
                    o1 = o;
                    o = o1.Parent as FrameworkElement;
                }
                return o1 as Window;
            }
        }

        /// <summary>
        /// 筛选是否可显示
        /// </summary>
        public void SetFilterVisible()
        {
            // Only Collapsed hides the filter field and its info panel; Visible and Hidden both
            // show them. Model must already be set.
            if (this.Model.DataFilterVisible == Visibility.Collapsed)
            {
                this.FilterOutputField.Visibility = Visibility.Collapsed;
                this.FilterInforPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.FilterOutputField.Visibility = Visibility.Visible;
                this.FilterInforPanel.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 获取或设置命令属性
        /// </summary>
        public object Commands
        {
            get
            {
                return this._commands;
            }
            set
            {
                this._commands = value;
                // Giving the toolbar and grid their own DataContext makes their bindings resolve
                // against the command object instead of the Model they would inherit from this
                // control.
                this.toolsOutputField.DataContext = value;
                this.outputFields.DataContext = value;
            }
        }

        /// <summary>
        /// 获取打印界面
        /// </summary>
        public FrameworkElement VisualToPrint
        {
            get
            {
                return this.outputFields;
            }
        }

        /// <summary>
        /// 获取或设置Icon
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
            }
        }

        /// <summary>
        /// 获取或设置Title
        /// </summary>
        public string Title
        {
            get
            {
                // Title always reads as null, and assigned values are discarded.
                return null;
            }
            set
            {
            }
        }

        #region SelectionChanged
        /// <summary>
        /// SelectionChanged事件
        /// </summary>
        private void _connectionsTable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Without a SelectionChanged subscriber nothing is recorded, so SelectedItem stays
            // null and double clicks are ignored as well.
            if (this.SelectionChanged != null)
            {
                this.SelectedItems = e.AddedItems;
                // Stops when the grid has nothing selected.
                if (SelectedItems.Count == 0)
                {
                    return;
                }

                // Only the first item of the grid's selection is checked; if it is not an ITable,
                // the event is not raised and SelectedItem keeps its previous value.
                ITable obj = this.SelectedItems[0] as ITable;
                if (obj != null)
                {
                    // The event is raised before SelectedItem is updated, so handlers still see
                    // the previous SelectedItem.
                    this.SelectionChanged(this, new SelectionEventArgs(this.SelectedItems));
                    this.SelectedItem = obj;
                }
            }
        }

        /// <summary>
        /// 选择改变后的方法
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// 获取或设置选择项集合
        /// </summary>
        public IList SelectedItems
        {
            get
            {
                // Reads the grid's live selection.
                return this.outputFields.SelectedItems;
            }
            set
            {
                _selectedItems = value;
            }
        }

        /// <summary>
        /// 获取或设置选择项
        /// </summary>
        public IEntity SelectedItem
        {
            get
            {
                return this._selectedItem;
            }
            set
            {
                this._selectedItem = value;
            }
        }
        #endregion

        #region Connections Clicked
        /// <summary>
        /// 鼠标双击事件
        /// </summary>
        private void outputFields_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Needs an earlier ITable selection recorded by the selection handler; the event
            // carries the grid's whole current selection, not only SelectedItem.
            if (this.SelectedItem != null && this.ConnectionClicked != null)
            {
                // Raised only when a ConnectionClicked handler is attached.
                this.ConnectionClicked(this, new DefaultActionEventArgs(this.outputFields.SelectedItems));
            }
        }

        /// <summary>
        /// 重新排序选择列集合
        /// </summary>
        void _reorderColumnsSelected(object sender, System.Windows.Controls.DataGridColumnReorderingEventArgs e)
        {

        }

        /// <summary>
        /// 输出字段并将其设置为滚动条位置
        /// </summary>
        private void outputFields_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// 选择连接后的方法
        /// </summary>
        public event DefaultActionEventHandler ConnectionClicked;
        #endregion

        public object DBItemsView
        {
            get;
            set;
        }

        public object ProgressIndicator
        { set; get; }
        #endregion
        /// <summary>
        /// 初始化View，获取焦点
        /// </summary>
        private void Code_isVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Moves keyboard focus to the grid, then detaches itself so that only the first
            // visibility change of the grid does this.
            this.outputFields.Focus();
            this.outputFields.IsVisibleChanged -= Code_isVisibleChanged;
        }

        event DependencyPropertyChangedEventHandler IDBItemsListView.IsVisibleChanged
        {
            add
            {
                // Forwards to the control's own IsVisibleChanged, so subscribers through the
                // interface are told when this whole control changes visibility, not just the
                // grid.
                this.IsVisibleChanged += value;
            }
            remove
            {
                this.IsVisibleChanged -= value;
            }
        }
    }
}
