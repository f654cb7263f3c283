/*
 * Grid editor for category/gender pairs with two equally wide columns, one picking from the
 * model's category list and one from its gender list. Both columns follow the same
 * full-description setting and become read-only when the model is not editable.
 */
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryGenderView
{
    /// <summary>
    /// Grid editor for category and gender pairs.
    /// </summary>
    public class CategoryGenderView : GridEditorView
    {

        protected override void InitPM()
        {
            base.InitPM();

            // Assumes the model is a CategoryGenderViewPM, as the constructor requires.
            CategoryGenderViewPM pmTemp = pm as CategoryGenderViewPM;

            {
                // The lists are taken once at this point and are null if the model has no item.
                CategoryColumn column = new CategoryColumn(pmTemp.Categories);
                column.Header = "Category";
                column.ShowDescription = Settings.Default.ShowFullDescriptionsInCategory;
                column.IsReadOnly = !pm.IsEditable;
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                grid.Columns.Add(column);
            }

            {
                GenderColumn column = new GenderColumn(pmTemp.Genders);
                column.Header = "Gender Value";
                // The gender column reuses the category description setting.
                column.ShowDescription = Settings.Default.ShowFullDescriptionsInCategory;
                column.IsReadOnly = !pm.IsEditable;
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                grid.Columns.Add(column);
            }
        }

        /// <summary>
        /// Intialize with presentation model and view model base.
        /// </summary>
        /// <param name="pm"></param>
        public CategoryGenderView(CategoryGenderViewPM pm)
            : base(pm)
        {
        }

    }
}
