/*
 * Grid editor with two equally wide columns: a category picker fed from the model's category list,
 * and a likelihood column. Both are read-only when the model is not editable.
 */
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoriesView
{
    /// <summary>
    /// Grid editor for categories and their likelihoods.
    /// </summary>
    public class CategoriesView : GridEditorView
    {
        public CategoriesView(CategoriesViewPM pm)
            : base(pm)
        {
        }

        protected override void InitPM()
        {
            base.InitPM();

            {
                // Categories is null while the model has no item, so the column gets whatever list
                // exists at this point.
                CategoryColumn column = new CategoryColumn((pm as CategoriesViewPM).Categories);
                column.IsReadOnly = !pm.IsEditable;
                column.ShowDescription = Settings.Default.ShowFullDescriptionsInCategory;
                column.IsUnique = true;
                // Star width 1 on both columns splits the free width evenly.
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                AddColumn(column);
            }
            {
                LikelihoodColumn column = new LikelihoodColumn();
                column.IsReadOnly = !pm.IsEditable;
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                AddColumn(column);
            }
        }
    }
}
