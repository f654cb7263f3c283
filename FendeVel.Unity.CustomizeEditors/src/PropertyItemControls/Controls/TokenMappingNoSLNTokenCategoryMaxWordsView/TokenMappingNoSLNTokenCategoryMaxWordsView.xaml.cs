/*
 * View for a list of category-to-maximum-words mappings. It hands its presentation model to the
 * list control and turns the control's move up and move down clicks into Move calls on that model.
 * InitPM adds a unique category column and an editable combo box column for the word limit. Text
 * typed into that combo box is cut down to the first match of the model's MaxWordRestrict pattern.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Text.RegularExpressions;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ChildViews;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.PropertyItemPresentationModels;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenMappingNoSLNTokenCategoryMaxWordsView
{
    public partial class TokenMappingNoSLNTokenCategoryMaxWordsView: PropertyItemViewBase
    {
        public TokenMappingNoSLNTokenCategoryMaxWordsView(TokenMappingNoSLNTokenCategoryMaxWordsViewPM pm): base(pm)
        {
            InitializeComponent();
            tokenMappings.ClickMoveUpButton += tokenMappings_ClickMoveUpButton;
            tokenMappings.ClickMoveDownButton += tokenMappings_ClickMoveDownButton;
            // DataContext is cleared before it is set, so the control sees a change from null to
            // the model.
            tokenMappings.DataContext = null;
            tokenMappings.DataContext = this.pm as TokenMappingNoSLNTokenCategoryMaxWordsViewPM;
        }

        void tokenMappings_ClickMoveUpButton(object sender, RoutedEventArgs e)
        {
            this.MoveItem(this.tokenMappings.grid.SelectedIndex, true);
        }

        void tokenMappings_ClickMoveDownButton(object sender, RoutedEventArgs e)
        {
            this.MoveItem(this.tokenMappings.grid.SelectedIndex, false);
        }

        private void MoveItem(int index, bool isUp)
        {
            // A selection of -1 means no row is selected, so nothing moves.
            if ((index != -1) && index < tokenMappings.grid.Items.Count)
            {
                int newIndex = isUp ? index - 1 : index + 1;
                // Moving the first row up gives -1 and moving the last row down gives Count; both
                // are rejected, so only moves inside the grid reach the model.
                if (newIndex != -1 && newIndex < tokenMappings.grid.Items.Count)
                {
                    (this.pm as TokenMappingNoSLNTokenCategoryMaxWordsViewPM).Move(index, newIndex);
                }
            }
        }

        protected override void InitPM()
        {
            base.InitPM();
            CategoryColumn column = new CategoryColumn((this.pm as TokenMappingNoSLNTokenCategoryMaxWordsViewPM).Categories);
            // Both columns are read-only whenever the model is not editable.
            column.IsReadOnly = !this.pm.IsEditable;
            column.IsUnique = true;
            column.ShowDescription = Settings.Default.ShowFullDescriptionsInCategory;
            // Both columns use a star width of 1, so they split the spare width equally.
            column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            tokenMappings.AddColumn(column);

            DataGridTemplateColumn maxWordColumn = new DataGridTemplateColumn();
            maxWordColumn.Header = "Maximum Words";
            maxWordColumn.IsReadOnly = !this.pm.IsEditable;
            // FindResource throws if a key is missing; the as cast yields null only for a resource
            // that is not a DataTemplate.
            maxWordColumn.CellTemplate = FindResource("DataGridEditableComboBoxColumn") as DataTemplate;
            maxWordColumn.CellEditingTemplate = FindResource("DataGridEditableComboBoxEditingColumn") as DataTemplate;
            maxWordColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);

            tokenMappings.AddColumn(maxWordColumn);
        }

        private void OnMaxWordTextChanged(object sender, TextChangedEventArgs args)
        {
            ComboBox comboBox = sender as ComboBox;
            // The editable text box is found by its template part name; empty text is left as it
            // is.
            TextBox textBox = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
            if (string.IsNullOrEmpty(textBox.Text))
            {
                return;
            }

            int preCaret = textBox.SelectionStart;
            // Only the first match of MaxWordRestrict is kept, so text with no match becomes
            // empty; the caret is then put back at its earlier offset.
            textBox.Text = Regex.Match(textBox.Text, (this.pm as TokenMappingNoSLNTokenCategoryMaxWordsViewPM).MaxWordRestrict).ToString();
            textBox.SelectionStart = preCaret;
        }
    }
}
