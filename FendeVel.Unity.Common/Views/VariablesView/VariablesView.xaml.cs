/*
 * A WPF control that implements IVariablesView over a DataGrid named grid, an element named hint
 * and a column named valueColumn. Model is the control's DataContext. The hint and value-column
 * flags map straight onto those elements. The description, external-use, delete, clear and toolbar
 * flags are only stored here. The grid's selection and key handlers forward to this control's
 * events.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FendeVel.Unity.Common.Views.VariablesView
{
    /// <summary>
    /// Grid of variables with a name and a value column.
    /// </summary>
    public partial class VariablesView : UserControl, IVariablesView
    {
        public VariablesView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        public IList SelectedItems
        {
            // Returns the grid's live list, not a copy, so its contents follow later selection
            // changes.
            get { return grid.SelectedItems; }
        }

        public bool IsEditable
        {
            get { return !grid.IsReadOnly; }
            set { grid.IsReadOnly = !value; }
        }

        public bool IsHintVisible
        {
            get { return hint.Visibility == Visibility.Visible; }
            // Collapsed, unlike Hidden, also frees the space the hint takes.
            set { hint.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsValueReadOnly
        {
            get { return valueColumn.IsReadOnly; }
            // Affects only the value column; IsEditable locks the whole grid.
            set { valueColumn.IsReadOnly = value; }
        }

        public bool IsValueVisible
        {
            get { return valueColumn.Visibility == Visibility.Visible; }
            set { valueColumn.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsDescriptionVisible { get; set; }
        public bool IsExternalUseVisible { get; set; }
        public bool IsDeleteVisible { get; set; }
        public bool IsClearVisible { get; set; }
        public bool IsToolbarVisible { get; set; }

        public event SelectionEventHandler SelectionChanged;
        public event EventHandler<KeyEventArgs> DeleteKeyDown;
        public event EventHandler<KeyEventArgs> RenameKeyDown;

        public void ScrollToItem(object item)
        {
            // Only scrolls; the selection is left as it is.
            grid.ScrollIntoView(item);
        }

        public void FocusItem(object item)
        {
            // Replaces any multi-row selection with this one item. When that changes the
            // selection, grid_SelectionChanged raises SelectionChanged.
            grid.SelectedItem = item;
            grid.Focus();
        }

        private void grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, new SelectionEventArgs((IList)grid.SelectedItems));
        }

        private void grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete is forwarded even from a cell editor, and F2 goes to RenameKeyDown. Neither
            // handler here marks the key handled, so the grid still sees it unless a listener sets
            // Handled.
            if (e.Key == Key.Delete && DeleteKeyDown != null)
                DeleteKeyDown(this, e);
            else if (e.Key == Key.F2 && RenameKeyDown != null)
                RenameKeyDown(this, e);
        }
    }
}
