/*
 * Grid editor for conditions: adds token, category, likelihood and negate columns bound to the
 * ConditionsViewPM's lists, then rebinds the data context.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ConditionsView
{
    public class ConditionsView : Controls.CommonControls.GridEditorView
    {

        public ConditionsView(ConditionsViewPM pm)
            : base(pm)
        {
            
        }

        protected override void InitPM()
        {
            base.InitPM();

            var cpm = pm as ConditionsViewPM;

            DataGridColumn column = new TokenColumn(cpm.Tokens);
            // Star weights 0.3, 0.3, 0.2 and 0.2 add up to 1, giving widths of 30%, 30%, 20% and
            // 20% of the grid.
            column.Width = new DataGridLength(0.3, DataGridLengthUnitType.Star);
            AddColumn(column);

            var colCategory = new CategoryColumn(cpm.Categories);
            colCategory.Width = new DataGridLength(0.3, DataGridLengthUnitType.Star);
            colCategory.ShowDescription = Properties.Settings.Default.ShowFullDescriptionsInCategory;
            AddColumn(colCategory);

            column = new LikelihoodColumn();
            column.Width = new DataGridLength(0.2, DataGridLengthUnitType.Star);
            AddColumn(column);

            var checkBoxColumn = new DataGridTemplateColumn();
            checkBoxColumn.Header = "Negate";
            checkBoxColumn.Width = new DataGridLength(0.2, DataGridLengthUnitType.Star);
            // The checkbox template comes from a resource keyed DataGridCheckBoxColumn;
            // FindResource throws if the key is not found.
            checkBoxColumn.CellTemplate = FindResource("DataGridCheckBoxColumn") as DataTemplate;
            AddColumn(checkBoxColumn);

            // Clearing first guarantees a real DataContext change, so bindings re-evaluate even
            // when pm is already the context.
            DataContext = null;
            DataContext = pm;
        }
    }
}
