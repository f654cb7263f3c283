/*
 * A WPF control that shows rows of string cells in a DataGrid named grid. RefreshColumns builds
 * one text column per header, bound by index to the row's indexer. Selection is reported either as
 * row/column pairs (CellInfo) or as distinct sorted row indices. The SelectionChanged event
 * re-sends the pair list each time the grid's selected cells change. PasteLines writes
 * tab-separated text straight into the row lists, starting at the current cell that
 * ScrollAndFocusCell sets and EditCell edits. Delete is reported to listeners only when it is not
 * typed inside a cell editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace FendeVel.Unity.Common.Views.TableView
{
    /// <summary>
    /// Grid of rows of string cells; each column shows the cell of its index in a row.
    /// </summary>
    public partial class TableView : UserControl, ITableView
    {
        /// <summary>
        /// Read only when RefreshColumns builds columns. Changing it has no effect on columns that
        /// already exist until the columns are rebuilt.
        /// </summary>
        private bool _isNullDisplayStringUsed;

        public TableView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        public bool IsEditable
        {
            get { return !grid.IsReadOnly; }
            set { grid.IsReadOnly = !value; }
        }

        public bool IsNullDisplayStringUsed
        {
            get { return _isNullDisplayStringUsed; }
            set { _isNullDisplayStringUsed = value; }
        }

        /// <summary>The selected cells, as CellInfo.</summary>
        public ICollection SelectedItems
        {
            get
            {
                // A cell whose item or column is no longer in the grid gets index -1 and is
                // dropped. A row with three selected cells yields three entries.
                return grid.SelectedCells
                    .Select(c => new CellInfo(grid.Items.IndexOf(c.Item), grid.Columns.IndexOf(c.Column)))
                    .Where(c => c.Row >= 0 && c.Column >= 0)
                    .ToList();
            }
        }

        public IList<int> SelectedRows
        {
            // Gives one entry per row, however many of its cells are selected. For example, cells
            // in rows 4, 1 and 4 give [1, 4].
            get { return grid.SelectedCells.Select(c => grid.Items.IndexOf(c.Item)).Where(i => i >= 0).Distinct().OrderBy(i => i).ToList(); }
        }

        public event SelectionEventHandler SelectionChanged;
        public event EventHandler<KeyEventArgs> DeleteKeyDown;

        public void RefreshColumns(IList<string> headers)
        {
            // Clearing first keeps repeated calls from stacking duplicate columns.
            grid.Columns.Clear();
            for (int i = 0; i < headers.Count; i++)
            {
                // The path "[i]" reads the row's indexer, so column 2 shows row[2]. With the flag
                // set, a null cell shows "."; otherwise TargetNullValue stays null.
                grid.Columns.Add(new DataGridTextColumn { Header = headers[i], Binding = new Binding("[" + i + "]") { TargetNullValue = _isNullDisplayStringUsed ? "." : null } });
            }
        }

        public void ScrollAndFocusCell(int row, int column)
        {
            // A row or column out of range is ignored without error.
            if (row < 0 || row >= grid.Items.Count || column < 0 || column >= grid.Columns.Count)
                return;
            object item = grid.Items[row];
            grid.ScrollIntoView(item, grid.Columns[column]);
            // Makes this the cell that EditCell's BeginEdit will open.
            grid.CurrentCell = new DataGridCellInfo(item, grid.Columns[column]);
            grid.Focus();
        }

        public void EditCell()
        {
            // Edits the grid's current cell, so call ScrollAndFocusCell first to choose which cell
            // that is.
            grid.BeginEdit();
        }

        /// <summary>Pastes tab-separated lines from the current cell on, one row a line.</summary>
        public void PasteLines(string[] lines)
        {
            // With no current cell, pasting starts at the top-left cell.
            int startRow = grid.CurrentCell.Item == null ? 0 : grid.Items.IndexOf(grid.CurrentCell.Item);
            int startColumn = grid.CurrentCell.Column == null ? 0 : grid.Columns.IndexOf(grid.CurrentCell.Column);
            // Never adds rows; lines past the last row are dropped. For example, 5 lines pasted
            // from row 8 of 10 rows fill only rows 8 and 9.
            for (int i = 0; i < lines.Length && startRow + i < grid.Items.Count; i++)
            {
                // A row that is not an IList<string> is skipped but still uses up its line.
                IList<string> row = grid.Items[startRow + i] as IList<string>;
                if (row == null)
                    continue;
                // Cells past the row's end are dropped. For example, "a\tb\tc" pasted at column 3
                // of a 4-cell row writes only "a", into cell 3.
                string[] cells = lines[i].Split('\t');
                for (int j = 0; j < cells.Length && startColumn + j < row.Count; j++)
                    row[startColumn + j] = cells[j];
            }
        }

        private void grid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // Listeners get the CellInfo list, not the grid's own cell objects.
            if (SelectionChanged != null)
                SelectionChanged(this, new SelectionEventArgs((IList)SelectedItems));
        }

        private void grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A Delete typed inside a cell's editing TextBox is left to that editor and not
            // reported.
            if (e.Key == Key.Delete && DeleteKeyDown != null && !(e.OriginalSource is TextBox))
                DeleteKeyDown(this, e);
        }
    }
}
