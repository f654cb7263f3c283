/*
 * Builds a grid editor for token settings with two equal-width columns. The first is a read-only
 * Token text column. The second is a "Stop if Matched" checkbox column, whose template comes from
 * the DataGridCheckBoxColumn resource and which is read-only when the model is not editable.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenConfigView
{
	public class TokenConfigView : GridEditorView
	{
		/// <summary>
		/// Default constructor of the class
		/// </summary>
		/// <param name="pm">Pm of the view</param>
		public TokenConfigView( TokenConfigViewPM pm )
			: base( pm )
		{
		}

		protected override void InitPM()
		{
			base.InitPM();

			DataGridTextColumn tokenColumn = new DataGridTextColumn
			{
				Header = "Token",
				Binding = new Binding( "Token" ),
				Width = new DataGridLength( 0.5, DataGridLengthUnitType.Star ),
				IsReadOnly = true
			};

			this.AddColumn( tokenColumn );

			DataGridTemplateColumn isCheckedColumn = new DataGridTemplateColumn
			{
				Header = "Stop if Matched",
				Width = new DataGridLength( 0.5, DataGridLengthUnitType.Star ),
				IsReadOnly = !this.pm.IsEditable,
				CellTemplate = this.FindResource( "DataGridCheckBoxColumn" ) as DataTemplate
			};

			this.AddColumn( isCheckedColumn );

			// Clearing the context first makes the bindings re-evaluate against the same model, so
			// the columns just added get bound.
			this.DataContext = null;
			this.DataContext = this.pm;
		}
	}
}
