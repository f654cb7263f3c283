/*
 * Builds the grid view for an ActionsViewPM with two equal-width columns. The first is a read-only
 * text column bound to NominalToken. The second is a combo-box column that offers the view model's
 * Tokens, and it can be edited only when the view model's IsEditable is true.
 */
using System.Windows.Controls;
using System.Windows.Data;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ActionsView
{
    public class ActionsView : GridEditorView
    {
        #region Methods

        public ActionsView(ActionsViewPM pm)
            : base(pm)
        {
            // Clearing DataContext first makes the next assignment a real change, so bindings
            // re-evaluate even if DataContext already referred to this.pm.
            DataContext = null;
            DataContext = this.pm;
        }

        #region Column Initialize

        /// <summary>
        /// Initializing table columns
        /// </summary>
        protected override void InitPM()
        {
            base.InitPM();
            // pm must be an ActionsViewPM, because its Tokens list is read below to fill the
            // replacement column.
            var propertyViewPm = this.pm as ActionsViewPM;
            // Both columns use 0.5 star widths, so they split the spare width evenly.
            var nominalTokenColumn = new DataGridTextColumn
            {
                Header = Properties.Resources.DefinitionPropertyViewControlColumnNorminalToken,
                Binding = new Binding("NominalToken"),
                Width = new DataGridLength(0.5, DataGridLengthUnitType.Star),
                IsReadOnly = true
            };
            AddColumn(nominalTokenColumn);

            var tokenColumn = new TokenColumn(propertyViewPm.Tokens)
            {
                Header = Properties.Resources.DefinitionPropertyViewControlColumnReplacement,
                IsReadOnly = !pm.IsEditable,
                Width = new DataGridLength(0.5, DataGridLengthUnitType.Star)
            };
            AddColumn(tokenColumn);
        }

        #endregion

        #endregion
    }
}
