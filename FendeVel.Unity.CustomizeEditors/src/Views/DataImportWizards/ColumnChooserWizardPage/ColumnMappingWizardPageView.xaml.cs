/*
 * Code-behind for the column mapping grid that lets one click on an editable cell enter edit mode.
 * The handler focuses the cell, selects the cell or its row depending on the grid's SelectionUnit,
 * then calls BeginEdit on the grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
    /// <summary>
    /// Interaction logic for ColumnMappingWizardPageView.xaml
    /// </summary>
    public partial class ColumnMappingWizardPageView : UserControl
    {
        public ColumnMappingWizardPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Model is simply the DataContext, which the mapping presenter sets to itself.
        /// </summary>
        public object Model
        {
          get
          {
            return DataContext;
          }
          set
          {
            DataContext = value;
          }
        }

        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            // Cells that are already editing or are read-only are left to the grid's normal click
            // handling.
            if (cell != null && !cell.IsEditing && !cell.IsReadOnly)
            {
                if (!cell.IsFocused)
                {
                    cell.Focus();
                }
                DataGrid dataGrid = cell.FindVisualAncestor<DataGrid>();
                if (dataGrid != null)
                {
                    // With FullRow selection the row is selected; with cell-based selection units
                    // the cell itself is.
                    if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                    {
                        if (!cell.IsSelected)
                        {
                            cell.IsSelected = true;
                        }
                    }
                    else
                    {
                        DataGridRow row = cell.FindVisualAncestor<DataGridRow>();
                        if (row != null && !row.IsSelected)
                        {
                            row.IsSelected = true;
                        }
                    }
                    dataGrid.BeginEdit();
                }
            }
        }
    }
}
