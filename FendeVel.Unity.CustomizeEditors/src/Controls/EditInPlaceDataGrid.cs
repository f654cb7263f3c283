/*
 * A DataGrid that starts editing a cell as soon as the cell gets keyboard focus. The constructor
 * sets a cell style that sends every cell's GotKeyboardFocus to OnCellGotKeyboardFocus. That
 * handler selects the row and calls BeginEdit, then either hooks combo box selection to an
 * immediate row commit or moves focus into a templated combo box. AddNewRow, EditCell and Delete
 * work through the IEditableCollectionView of the ItemsSource default view. EditCell posts its
 * focus call to the dispatcher captured at construction, so the focus, and with it the edit,
 * happens after layout.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.CustomizeEditors.Controls {
    public class EditInPlaceDataGrid : DataGrid {
        private System.Collections.IList editorCollection;
        /// <summary>
        /// This is the dispatcher of the thread that built the grid. EditCell queues its work here.
        /// </summary>
        private Dispatcher uiDispatcher;

        public EditInPlaceDataGrid() {
            // Get style from static resources dictionary
            Style dataGridStyle = (Style)TryFindResource(typeof(DataGrid));
            if (dataGridStyle != null) {
                Style = dataGridStyle;
            }

            // Create and set cell style that saves cell in which we editing
            Style cellStyle = new Style {
                TargetType = typeof(DataGridCell),
                BasedOn = (Style)TryFindResource(typeof(DataGridCell))
            };
            // Each cell uses this style, so focus reaching any cell runs OnCellGotKeyboardFocus.
            cellStyle.Setters.Add(new EventSetter(GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnCellGotKeyboardFocus)));
            CellStyle = cellStyle;
            RowHeaderWidth = 0;

            SelectionMode = DataGridSelectionMode.Single;
            SelectionUnit = DataGridSelectionUnit.FullRow;

            CanUserDeleteRows = true;
            CanUserAddRows = false;
            CanUserResizeRows = false;

            // Turn off row virtualization
            SetValue(VirtualizingStackPanel.IsVirtualizingProperty, false);
            Height = 150;

            uiDispatcher = Dispatcher.CurrentDispatcher;
        }

        private void OnCellGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            var cell = sender as DataGridCell;

            if (cell == null) {
                return;
            }

            // On focused cell, begin edit
            if (cell != null && !cell.IsEditing && !cell.IsReadOnly) {
                // With FullRow selection, selecting a single cell does not apply, so the
                // containing row is selected instead.
                if (SelectionUnit != DataGridSelectionUnit.FullRow) {
                    // Select the cell
                    if (!cell.IsSelected)
                        cell.IsSelected = true;
                }
                else {
                    var row = cell.FindVisualAncestor<DataGridRow>();

                    if (row != null && !row.IsSelected) {
                        // Select the row
                        row.IsSelected = true;
                    }
                }

                DataGridCell cellOld = null;

                if (e.OldFocus != null) {
                    // The cell that held focus before is found by walking up from the old focused
                    // element. It equals the current cell when focus only moved between elements
                    // inside that cell.
                    cellOld = (e.OldFocus as FrameworkElement).FindVisualAncestor<DataGridCell>();
                }

                // !! Cell migth receive focus focus, when focus on checkbox already. We don't want 
                //    to start another edit in this case 
                if (cellOld != cell) {
                    // A template column holding a CheckBox returns here before BeginEdit, so
                    // clicks toggle the box without putting the cell into edit mode.
                    if (cell.Column is DataGridTemplateColumn && cell.FindVisualDescendent<CheckBox>() != null) {
                        // We don't want to edit checkboxes
                        return;
                    }

                    // Start editing cell at once, after cell gets focus
                    BeginEdit();

                    if (cell.Column is DataGridComboBoxColumn) {
                        // Invoke at Background priority runs only after queued higher-priority
                        // work, so cell.Content reflects the editing element that BeginEdit
                        // created.
                        cell.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => {
                            var comboBox = cell.Content as ComboBox;
                            // The commit-on-select behaviour is used only when the grid has
                            // exactly one column.
                            if (comboBox != null && Columns.Count == 1) {
                                // Commit the row as soon as the selection changes
                                comboBox.SelectionChanged += ComboBoxSelectionChanged;
                            }
                        }));
                    }
                    else if (cell.Column is DataGridTemplateColumn) {
                        cell.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => {
                            var comboBox = cell.FindVisualDescendent<ComboBox>();
                            if (comboBox != null) {
                                comboBox.Focus();
                            }
                        }));
                    }
                }
            }
        }


        /// <summary>
        /// Focus returns to the grid, then the whole row is committed and leaves edit mode, so a
        /// combo box choice is saved at once.
        /// </summary>
        private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e) {
            Focus();
            CommitEdit(DataGridEditingUnit.Row, true);
        }

        /// <summary>
        /// This is looked up again on each access. It is null when the default view of ItemsSource
        /// does not implement IEditableCollectionView.
        /// </summary>
        protected IEditableCollectionView EditableView {
            get {
                return CollectionViewSource.GetDefaultView(ItemsSource) as IEditableCollectionView;
            }
        }

        public void AddNewRow() {
            if (EditableView != null) {
                if (EditableView.CanAddNew) {
                    EditableView.AddNew();
                    // The new item is expected at the end of Items. Column 0 is then focused,
                    // which starts its edit through the focus handler.
                    SelectedIndex = Items.Count - 1;
                    EditCell(SelectedIndex, 0);
                }
            }
        }

        public void EditCell(int rowIndex, int columnIndex) {
            // At Render priority, UpdateLayout generates the containers for a just-added row
            // before the cell is looked up and focused.
            uiDispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() => {
                UpdateLayout();
                DataGridHelper.GetCell(this, rowIndex, columnIndex).Focus();
            }));
        }

        /// <summary>
        /// Removes the selected item when the view allows it. If the view does not allow it and an
        /// add or edit is pending, that transaction is cancelled and Delete runs again. For
        /// example, after AddNewRow the selected row is CurrentAddItem: CancelNew drops it, and the
        /// second call finds no pending transaction and does nothing more.
        /// </summary>
        public void Delete() {
            if (EditableView == null) {
                return;
            }
            if (SelectedIndex != -1 && EditableView.CanRemove) {
                var index = SelectedIndex;
                EditableView.RemoveAt(index);
                Focus();
            }
            else {
                if (EditableView.IsAddingNew) {
                    // If the selected row is not the pending new item, an edit on that row is
                    // opened and cancelled instead.
                    if (Items[SelectedIndex] != EditableView.CurrentAddItem) {
                        EditableView.EditItem(Items[SelectedIndex]);
                        EditableView.CancelEdit();
                    }
                    else {
                        EditableView.CancelNew();
                    }
                    Delete();
                }
                else if (EditableView.IsEditingItem) {
                    if (Items[SelectedIndex] != EditableView.CurrentEditItem) {
                        EditableView.EditItem(Items[SelectedIndex]);
                    }
                    EditableView.CancelEdit();
                    Delete();
                }
            }
        }
    }
}
