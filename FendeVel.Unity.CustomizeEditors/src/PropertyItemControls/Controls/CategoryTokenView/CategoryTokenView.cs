/*
 * Grid editor that shows category/token pairs in two equal-width columns built from the view PM's
 * category and token lists. It listens to the PM so that a replaced Categories list is pushed into
 * the category column, and it removes that listener on Dispose.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryTokenView
{
    public class CategoryTokenView : Controls.CommonControls.GridEditorView
    {
        private CategoryColumn categoryColumn;

        public CategoryTokenView(CategoryTokenViewPM pm)
            : base(pm)
        {
            
        }

        protected override void InitPM()
        {
            base.InitPM();

            pm.PropertyChanged += OnCategoryChanged;

            // Cast back to CategoryTokenViewPM, the type the constructor requires, to reach
            // Categories and Tokens.
            var cpm = pm as CategoryTokenViewPM;

            //
            // Init categories column
            //
            categoryColumn = new CategoryColumn(cpm.Categories);
            categoryColumn.IsReadOnly = !pm.IsEditable;
            categoryColumn.ShowDescription = Properties.Settings.Default.ShowFullDescriptionsInCategory;
            // Both columns use 0.5 star, so they split the grid width equally; IsReadOnly follows
            // IsEditable as read at initialisation.
            categoryColumn.Width = new DataGridLength(0.5, DataGridLengthUnitType.Star);
            AddColumn(categoryColumn);

            //
            // Init tokens column
            //
            var colToken = new TokenColumn(cpm.Tokens);
            colToken.IsReadOnly = !pm.IsEditable;
            colToken.Width = new DataGridLength(0.5, DataGridLengthUnitType.Star);
            AddColumn(colToken);
        }

        private void OnCategoryChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the category column is refreshed; the token column keeps the list it was built
            // with.
            if (e.PropertyName == "Categories")
            {
                categoryColumn.UpdateItems((pm as CategoryTokenViewPM).Categories);
            }
        }

        public override void Dispose()
        {
            if (pm != null)
            {
                // Detaching the handler drops the PM's reference to this view through its event.
                pm.PropertyChanged -= OnCategoryChanged;
            }

            base.Dispose();
        }
    }
}
