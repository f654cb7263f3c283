/*
 * User control around a grid and its toolbar. Add and delete act on the grid directly, while move
 * up and move down are only re-raised as this control's own events, which leaves the reordering to
 * whoever subscribes. Columns are supplied from code through AddColumn and InsertColumn.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Controls.TokenMapping;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls
{
    /// <summary>
    /// Interaction logic for TokenMapping.xaml
    /// </summary>
    public partial class TokenMapping : UserControl
    {
        public event RoutedEventHandler ClickMoveUpButton;
        public event RoutedEventHandler ClickMoveDownButton;

        public TokenMapping()
        {
            InitializeComponent();
            toolBar.ClickAddButton += new RoutedEventHandler(toolBar_ClickAddButton);
            toolBar.ClickDeleteButton += new RoutedEventHandler(toolBar_ClickDeleteButton);
            toolBar.ClickMoveDownButton += new RoutedEventHandler(toolBar_ClickMoveDownButton);
            toolBar.ClickMoveUpButton += new RoutedEventHandler(toolBar_ClickMoveUpButton);
        }

        /// <summary>
        /// With no subscribers a move click does nothing, although the toolbar still recomputes its
        /// button state after the move.
        /// </summary>
        void toolBar_ClickMoveUpButton(object sender, RoutedEventArgs e)
        {
            if (this.ClickMoveUpButton != null)
            {
                this.ClickMoveUpButton(sender, e);
            }
        }

        void toolBar_ClickMoveDownButton(object sender, RoutedEventArgs e)
        {
            if (this.ClickMoveDownButton != null)
            {
                this.ClickMoveDownButton(sender, e);
            }
        }
        void toolBar_ClickDeleteButton(object sender, RoutedEventArgs e)
        {
            grid.Delete();
        }
        void toolBar_ClickAddButton(object sender, RoutedEventArgs e)
        {
            grid.AddNewRow();
        }
        /// <summary>
        /// Column order is up to the caller, and InsertColumn throws if index is outside 0..Count.
        /// </summary>
        public void AddColumn(DataGridColumn column)
        {
            this.grid.Columns.Add(column);
        }
        public void InsertColumn(int index, DataGridColumn item)
        {
            this.grid.Columns.Insert(index, item);
        }
    }
}
