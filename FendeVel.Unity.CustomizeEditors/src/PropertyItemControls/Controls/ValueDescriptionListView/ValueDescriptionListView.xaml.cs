/*
 * Code-behind for a grid editor of value/description rows that keeps value names unique and within
 * length limits while the user edits. Toolbar buttons add, delete and move rows through the grid
 * and the presentation model. Cell clicks, header clicks, Enter and focus loss all run the same
 * duplicate-name check in ShowWarningMessage. When a duplicate is found, a warning box is shown,
 * the offending cell is remembered in lastCell with isLastCellValid cleared, and the triggering
 * event is marked handled so the edit stays where it is. isDeleting lets a pending delete bypass
 * the focus-loss checks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors;
using FendeVel.Unity.CustomizeEditors.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;
using FendeVel.Unity.CustomizeEditors.Controls.CommonControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView;
using System.Linq;
using FendeVel.Unity.Common.Exceptions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Framework.Helpers;
using FendeVel.Framework.Views.AbstractDialog;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ValueDescriptionListView {
    /// <summary>
    /// Interaction logic for ValueDescriptionListView.xaml
    /// </summary>
    public partial class ValueDescriptionListView : PropertyItemViewBase {

        #region Fields
        // UI service, unity container
        private IUnityContainer       container = null;
        private IMessageBoxService      svcMsg = null;

        // valid
        private bool isLastCellValid;
        /// <summary>
        /// lastCell is the cell that failed the duplicate-name check; while isLastCellValid is
        /// false, a mouse-down on that same cell is not revalidated.
        /// </summary>
        private DataGridCell lastCell;
        // delete flag
        private bool isDeleting = false;
        #endregion //members

        #region Constructors
        public ValueDescriptionListView(IUnityContainer container,
                                        IMessageBoxService svcMsg,
                                        ValueDescriptionListViewPM pm)
            : base(pm)
        {
            InitializeComponent();

            this.container  = container;
            this.svcMsg = svcMsg;

            toolBar.ClickAddButton              += new RoutedEventHandler(toolBar_ClickAddButton);
            toolBar.ClickDeleteButton           += new RoutedEventHandler(toolBar_ClickDeleteButton);
            toolBar.ClickMoveDownButton         += new RoutedEventHandler(toolBar_ClickMoveDownButton);
            toolBar.ClickMoveUpButton           += new RoutedEventHandler(toolBar_ClickMoveUpButton);
            toolBar.PreviewClickDeleteButton    += new MouseButtonEventHandler(OnPreviewClickDeleteButton);
            
            // Clearing first guarantees a DataContext change, so bindings are re-evaluated even if
            // pm was already the data context.
            this.DataContext = null;
            this.DataContext = this.pm;

            // A new style based on the existing cell style keeps its setters and adds a
            // PreviewMouseDown handler to every cell, so validation runs before a click moves the
            // current cell.
            Style style = new Style();
            style.TargetType = typeof(DataGridCell);
            style.BasedOn = grid.CellStyle;
            style.Setters.Add(new EventSetter(Control.PreviewMouseDownEvent, new MouseButtonEventHandler(OnDataGridCellPreviewMouseDown)));
            grid.CellStyle = style;
            isLastCellValid = true;
        }
        #endregion //methods

        #region Event handler
        private void OnPreviewClickDeleteButton(object sender, RoutedEventArgs e)
        {
            // Set on preview, before the delete click is processed, so the focus-loss handlers
            // below neither validate nor warn while the row is being removed;
            // toolBar_ClickDeleteButton resets it.
            isDeleting = true;
        }

        /// <summary>
        /// A header click, for example to sort, is blocked while the current cell holds a duplicate
        /// name; unlike the cell handler, this checks whichever column is current.
        /// </summary>
        private void OnDataGridColumnHeaderPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (grid.CurrentCell.Column != null)
            {
                DataGridCell currentCell = grid.GetCell(grid.SelectedIndex, grid.Columns.IndexOf(grid.CurrentCell.Column));
                TextBox currentTb = currentCell.FindLogicalDescendent<TextBox>();
                if (ShowWarningMessage(currentTb))
                {
                    isLastCellValid = false;
                    lastCell = currentCell;
                    e.Handled = true;
                }
            }
        }

        private void OnDataGridCellPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Validation is skipped only when the click lands on the cell already reported as
            // invalid, so the user can keep editing it without the warning repeating.
            if (isLastCellValid || 
                lastCell == null || 
                lastCell != sender )
            {
                if (grid.CurrentCell.Column != null)
                {
                    // Only the first column is checked for duplicates.
                    if (grid.Columns.IndexOf(grid.CurrentCell.Column) == 0)
                    {  
                        DataGridCell currentCell = grid.GetCell(grid.SelectedIndex, grid.Columns.IndexOf(grid.CurrentCell.Column));
                        TextBox currentTb = currentCell.FindLogicalDescendent<TextBox>();
                        if (ShowWarningMessage(currentTb))
                        {
                            isLastCellValid = false;
                            lastCell = currentCell;
                            e.Handled = true;
                        }
                    }
                }   
            }
        }

        private void OnValuePreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // A hidden view skips validation, so focus leaving a collapsed editor raises no
            // warning.
            if (!IsVisible)
            {
                return;
            }

            // Marking the preview event handled keeps focus where it is while a delete is in
            // progress.
            if (isDeleting)
            {
                e.Handled = true;
            }
            else
            {
                DataGridCell currCell = ((TextBox)sender).FindLogicalAncestor<DataGridCell>();
                // Focus moving to the text box's own cell is not a real leave, so it is held
                // without validating.
                if (currCell == e.NewFocus)
                {
                    e.Handled = true;
                }
                else
                {
                    // On a duplicate, the focus change is cancelled and the cell is remembered; on
                    // success, the remembered invalid cell is cleared.
                    if (ShowWarningMessage(sender as TextBox))
                    {
                        isLastCellValid = false;
                        lastCell = ((TextBox)sender).FindLogicalAncestor<DataGridCell>();
                        e.Handled = true;
                    }
                    else
                    {
                        isLastCellValid = true;
                        lastCell = null;
                    }
                }
            }
        }

        private void OnValueKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter triggers the check, and handling it on a duplicate keeps the key from
            // reaching the grid.
            if (e.Key != Key.Enter)
                return;

            if (ShowWarningMessage((TextBox)sender))
            {
                isLastCellValid = false;
                lastCell = ((TextBox)sender).FindLogicalAncestor<DataGridCell>();
                e.Handled = true;
            }
        }

        private bool ShowWarningMessage(object sender)
        {
            // Returns true only after showing the warning; a null box or empty text counts as no
            // duplicate.
            if (sender == null ||
                string.IsNullOrEmpty(((TextBox)sender).Text))
                return false;

            foreach (object item in grid.Items)
            {
                // check for the current datacontext
                var currentCell = ((TextBox)sender).FindLogicalAncestor<DataGridCell>();
                // Rows are matched by trimmed Name, case-sensitively, skipping the row that owns
                // this cell: with an existing "Red ", typing " Red" warns, but "red" does not.
                // Rows with an empty Name are ignored.
                if (currentCell != null && item != currentCell.DataContext &&
                   !string.IsNullOrEmpty(((ValueDescriptionListItemPM)item).Name) &&
                   ((ValueDescriptionListItemPM)item).Name.Trim() == ((TextBox)sender).Text.Trim())
                {
                    svcMsg.Show(((ValueDescriptionListViewPM)pm).ValidationUniquenessErrorMSGForEntityValue, Properties.Resources.ValueDescriptionListViewNameWarningTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return true;
                }
            }

            return false;
        }

        private void OnValuePreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // An empty box accepts the input without a length check.
            if (string.IsNullOrEmpty(tb.Text))
                return;

            int maxLength = ((ValueDescriptionListViewPM)pm).ValueMaxLength;
            // Input is allowed when the text left after replacing the selection is below the
            // limit; with a limit of 5, "abcde" with two characters selected accepts typing (3 <
            // 5), but with no selection the character is dropped.
            if ((tb.Text.Length - tb.SelectionLength) < maxLength)
                return;
            int caretpos = tb.SelectionStart;
            // Trims any overflow back to the limit and restores the caret; handling the event
            // discards the typed character.
            tb.Text = tb.Text.Substring(0, maxLength);
            tb.SelectionStart = caretpos;
            e.Handled = true;
        }

        private void DataObjectPastingEventHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Line breaks are stripped so a multi-line paste becomes one line.
            string pastedText = e.DataObject.GetData(DataFormats.UnicodeText) as string;
            pastedText = pastedText.Replace(System.Environment.NewLine, "");

            TextBox stxt = sender as TextBox;
            int selStart = stxt.SelectionStart;
            int selLen = stxt.SelectionLength;
            int caretpos = stxt.CaretIndex;
            // Builds the result by removing the selection and inserting the pasted text at the
            // caret: "abcdef" with "bc" selected and the caret at 1 gives "a" + pasted + "def".
            string tmp = stxt.Text.Substring(0, selStart);
            tmp += stxt.Text.Substring(selStart + selLen);
            string newText = tmp.Substring(0, stxt.CaretIndex) + pastedText;
            newText += tmp.Substring(caretpos);
            stxt.Text = newText;
            stxt.CaretIndex = caretpos + pastedText.Length;

            var maxLength = ((ValueDescriptionListViewPM)pm).ValueMaxLength;
            // The combined text is cut to ValueMaxLength, so the tail of the paste is lost rather
            // than the whole paste being rejected.
            if (stxt.Text.Length > maxLength)
            {
                var sstart = stxt.SelectionStart;
                stxt.Text = stxt.Text.Substring(0, maxLength);
                stxt.SelectionStart = sstart;
            }
            // Cancelling the command stops the TextBox from pasting again over the text already
            // written here.
            e.CancelCommand();
        }

        private void OnDescriptionPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Like the value box, the description box holds focus while a delete is in progress;
            // descriptions are not checked for duplicates.
            if (isDeleting)
            {
                e.Handled = true;
            }
        }

        private void OnDescriptionPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (string.IsNullOrEmpty(tb.Text))
                return;

            // Applies the same length rule as the value box, against DescriptionMaxLength.
            int maxLength = ((ValueDescriptionListViewPM)pm).DescriptionMaxLength;
            if ((tb.Text.Length - tb.SelectionLength) < maxLength)
                return;
            int caretpos = tb.SelectionStart;
            tb.Text = tb.Text.Substring(0, maxLength);
            tb.SelectionStart = caretpos;
            e.Handled = true;
        }

        void toolBar_ClickMoveUpButton(object sender, RoutedEventArgs e)
        {
            MoveItem(grid.SelectedIndex, true);
        }

        /// <summary>
        /// Moves only when both the selected index and its neighbour lie inside the grid: moving
        /// row 0 up gives -1 and does nothing, as does moving the last row down.
        /// </summary>
        private void MoveItem(int index, bool isUp)
        {
            if (index == -1)
            {
                return;
            }
            if (index >= grid.Items.Count)
            {
                return;
            }
            int newIndex = isUp ? index - 1 : index + 1;
            if (newIndex == -1)
            {
                return;
            }
            if (newIndex >= grid.Items.Count)
            {
                return;
            }
            ((IListEditorViewPM)pm).Move(index, newIndex);
        }

        void toolBar_ClickMoveDownButton(object sender, RoutedEventArgs e)
        {
            MoveItem(grid.SelectedIndex, false);
        }

        void toolBar_ClickDeleteButton(object sender, RoutedEventArgs e)
        {
            // finally clears isDeleting even if the delete throws, so later focus changes are
            // validated again.
            try
            {
                this.grid.Delete();
            }
            finally
            {
                isDeleting = false;
            }
        }

        void toolBar_ClickAddButton(object sender, RoutedEventArgs e)
        {
            grid.AddNewRow();
        }
        #endregion Event handler

    } //class
}
