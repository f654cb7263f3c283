using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;

namespace FendeVel.Unity.Common.Views.TableView
{
    /// <summary>
    /// A grid of rows of string cells whose columns are set by name.
    /// </summary>
    public interface ITableView
    {
        object Model { get; set; }
        bool IsEditable { get; set; }
        bool IsNullDisplayStringUsed { get; set; }
        ICollection SelectedItems { get; }
        IList<int> SelectedRows { get; }
        event SelectionEventHandler SelectionChanged;
        event EventHandler<KeyEventArgs> DeleteKeyDown;
        void RefreshColumns(IList<string> headers);
        void ScrollAndFocusCell(int row, int column);
        void EditCell();
        void PasteLines(string[] lines);
    }
}
