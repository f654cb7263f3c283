using System;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Controls;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.Columns;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenMappingSLNTokenCategoriesView
{
	public partial class TokenMappingSLNTokenCategoriesView : PropertyItemViewBase
	{
		/// <summary>
		/// Default constructor of the class
		/// </summary>
		/// <param name="pm">Pm of the view</param>
		public TokenMappingSLNTokenCategoriesView( TokenMappingSLNTokenCategoriesViewPM pm )
			: base( pm )
		{
			InitializeComponent();

			// Only move buttons are wired here; the mapping control handles add and delete.
			this.tokenMappings.ClickMoveUpButton += new RoutedEventHandler( tokenMappings_ClickMoveUpButton );
			this.tokenMappings.ClickMoveDownButton += new RoutedEventHandler( tokenMappings_ClickMoveDownButton );

			// Resetting to null forces the nested control's bindings to re-evaluate against this
			// PM.
			this.tokenMappings.DataContext = null;
			this.tokenMappings.DataContext = this.pm;
		}

		void tokenMappings_ClickMoveUpButton( object sender, RoutedEventArgs e )
		{
			this.MoveItem( this.tokenMappings.grid.SelectedIndex, true );
		}

		void tokenMappings_ClickMoveDownButton( object sender, RoutedEventArgs e )
		{
			this.MoveItem( this.tokenMappings.grid.SelectedIndex, false );
		}

		/// <summary>
		/// Moves the item at the specified index up or down in the collection
		/// </summary>
		/// <param name="index">Index of the item to be moved</param>
		/// <param name="isUp">True to move it up, false to move it down</param>
		private void MoveItem( int index, bool isUp )
		{
			// -1 means no selection; out-of-range indexes are ignored.
			if( index != -1 && index < this.tokenMappings.grid.Items.Count )
			{
				int newIndex = isUp ? index - 1 : index + 1;

				// The target row must also exist, so the first row cannot move up and the last
				// cannot move down.
				if( newIndex != -1 && newIndex < this.tokenMappings.grid.Items.Count )
				{
					( (TokenMappingSLNTokenCategoriesViewPM)this.pm ).Move( index, newIndex );
				}
			}
		}

		protected override void InitPM()
		{
			base.InitPM();

			// The column is built here, not in XAML, because it needs the PM's category list and
			// editability, which exist only once the PM is initialised.
			CategoryColumn categoryColumn = new CategoryColumn(
				( ( this.pm ) as TokenMappingSLNTokenCategoriesViewPM ).Categories )
			{
				// Unique means each category may be mapped only once.
				IsReadOnly = !this.pm.IsEditable,
				ShowDescription = Settings.Default.ShowFullDescriptionsInCategory,
				IsUnique = true,
				Width = new DataGridLength( 1, DataGridLengthUnitType.Star ),
			};

			tokenMappings.AddColumn( categoryColumn );
		}
	}
}
