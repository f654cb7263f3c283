/*
 * Pairs a table column with the data grid that displays it, so a grid row can report its own
 * one-based position as its text.
 */
using System.ComponentModel;
using System.Windows.Controls;
using FendeVel.Unity.Common.Objects;


namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    class ColumnInGrid : INotifyPropertyChanged
    {
        public ColumnInGrid(IColumn column, DataGrid datagrid)
        {
            this.dataGrid = datagrid;
            this.Column = column;
        }
        public DataGrid dataGrid { get; private set; }
        public IColumn Column { get; private set; }

        public override string ToString()
        {
            // Position comes from the grid's current item order, so the third row gives "3"; an
            // item not yet in the grid gets IndexOf -1, which gives "0".
            return (this.dataGrid.Items.IndexOf(this) + 1).ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
