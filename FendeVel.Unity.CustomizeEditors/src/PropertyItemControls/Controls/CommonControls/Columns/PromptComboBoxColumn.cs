/*
 * A combo-box column that takes its display and editing styles from a shared resource dictionary.
 * When a cell enters edit mode, the editing combo gets focus and a Delete-key handler. In an
 * EditInPlaceDataGrid that allows row deletion, pressing Delete in a non-editable combo deletes
 * the row.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.CustomizeEditors.Controls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns
{
    public class PromptComboBoxColumn : DataGridComboBoxColumn
    {
        public PromptComboBoxColumn()
        {
            var res = new ResourceDictionary();
            // The dictionary is loaded for each new column, and both style keys are read from it.
            res.Source = new Uri("pack://application:,,,/Unity.CustomizeEditors;component/CustomizeEditorDictionary.xaml", UriKind.RelativeOrAbsolute);

            ElementStyle = (Style)res["PromptComboBoxTextBlock"];
            EditingElementStyle = (Style)res["PromptComboBox"];
        }


        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            ComboBox control = (ComboBox)editingElement;
            if (control != null)
            {
                control.PreviewKeyDown += control_PreviewKeyDown;
                // Focus lets key presses reach the combo straight away, including Delete.
                control.Focus();
            }

            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }

        private void control_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key other than Delete passes through to the combo.
            if (e.Key != Key.Delete)
            {
                return;
            }
            EditInPlaceDataGrid editInPlaceDataGrid = DataGridOwner as EditInPlaceDataGrid;
            if (editInPlaceDataGrid != null && DataGridOwner.CanUserDeleteRows)
            {
                ComboBox control = (ComboBox)sender;
                if (control != null)
                {
                    // An editable combo keeps Delete for its text, so only a non-editable combo
                    // deletes the row.
                    if (!control.IsEditable)
                    {
                        editInPlaceDataGrid.Delete();
                        // Marking the event handled stops the grid and the combo from processing
                        // the same Delete press.
                        e.Handled = true;
                    }
                }
            }
        }
    }
}
