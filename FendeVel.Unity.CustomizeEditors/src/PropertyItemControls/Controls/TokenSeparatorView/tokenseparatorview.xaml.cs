using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenSeparatorView
{
	public partial class TokenSeparatorView : PropertyItemViewBase
	{
		/// <summary>
		/// Default constructor of the class.
		/// </summary>
		/// <param name="pm">Pm of the view.</param>
		public TokenSeparatorView( TokenSeparatorViewPM pm )
			: base( pm )
		{
			// The toolbar and grid fields exist only after the XAML has loaded, so the handlers
			// below must be wired after this call.
			InitializeComponent();

			this.toolBar.ClickAddButton += new RoutedEventHandler( this.toolBar_ClickAddButton );
			this.toolBar.ClickDeleteButton += new RoutedEventHandler( this.toolBar_ClickDeleteButton );
			this.toolBar.ClickMoveDownButton += new RoutedEventHandler( this.toolBar_ClickMoveDownButton );
			this.toolBar.ClickMoveUpButton += new RoutedEventHandler( this.toolBar_ClickMoveUpButton );

			// Clearing first forces every binding to re-evaluate even when the base constructor
			// already set the same context.
			this.DataContext = null;
			this.DataContext = this.pm;
			this.grid.HeadersVisibility = DataGridHeadersVisibility.Column;
		}

		void toolBar_ClickMoveUpButton( object sender, RoutedEventArgs e )
		{
			this.MoveItem( this.grid.SelectedIndex, true );
		}

		/// <summary>
		/// Moves the item at the specified index up or down in the collection
		/// </summary>
		/// <param name="index">Index of the item to be moved</param>
		/// <param name="isUp">True to move it up, false to move it down</param>
		private void MoveItem( int index, bool isUp )
		{
			// SelectedIndex is -1 when no row is selected; nothing moves then.
			if( index != -1 && index < this.grid.Items.Count )
			{
				// Example: with three rows, moving index 2 down gives 3, which the next check
				// rejects, so the last row stays put.
				int newIndex = isUp ? index - 1 : index + 1;

				if( newIndex != -1 && newIndex < this.grid.Items.Count )
				{
					( (IListEditorViewPM)this.pm ).Move( index, newIndex );
				}
			}
		}

		void toolBar_ClickMoveDownButton( object sender, RoutedEventArgs e )
		{
			this.MoveItem( this.grid.SelectedIndex, false );
		}

		void toolBar_ClickDeleteButton( System.Object sender, System.Windows.RoutedEventArgs e )
		{
			this.grid.Delete();
		}

		void toolBar_ClickAddButton( object sender, RoutedEventArgs e )
		{
			this.grid.AddNewRow();
		}

		#region Code Behind
		/// <summary>
		/// Pushes a user click into the row item inside a BeginEdit/EndEdit pair, so the change
		/// goes through the row's edit cycle.
		/// </summary>
		void CheckBox_CheckedOrUnchecked( object sender, RoutedEventArgs e )
		{
			object o = ( (CheckBox)sender ).DataContext;
			if( o is AbstractEditRowItemPM && o is ICheckableItem )
			{
				AbstractEditRowItemPM editRowItem = o as AbstractEditRowItemPM;

				// The binding is OneWay, so a Checked event raised by a source refresh already
				// matches the item and must not start a new edit.
				if( ( (ICheckableItem)editRowItem ).IsChecked == ( (CheckBox)sender ).IsChecked )
					return;

				try
				{
					// Suppresses OnTargetUpdated while the item changes, so the binding refresh
					// cannot reset the box mid-edit.
					this.ignorePMChanged = true;
					editRowItem.BeginEdit();
					( (ICheckableItem)editRowItem ).IsChecked = ( (CheckBox)sender ).IsChecked ?? false;
				}
				finally
				{
					// Runs even if the setter throws, so the flag is never left set and the edit
					// is always closed.
					this.ignorePMChanged = false;
					editRowItem.EndEdit();
				}
			}
		}

		bool ignorePMChanged = false;

		/*TargetUpdated Event Handler: CheckBox sync with EditInPlaceGrid*/
		void OnTargetUpdated( object sender, DataTransferEventArgs args )
		{
			// Refreshes raised by this view's own write are skipped.
			if( this.ignorePMChanged )
			{
				return;
			}

			object o = ( (CheckBox)sender ).DataContext;
			if( o is AbstractEditRowItemPM && o is ICheckableItem )
			{
				AbstractEditRowItemPM editRowItem = o as AbstractEditRowItemPM;

				bool? checkedState = ( (CheckBox)sender ).IsChecked;
				bool editRowItemState = ( (ICheckableItem)editRowItem ).IsChecked;

				if( checkedState == editRowItemState )
					return;

				( (CheckBox)sender ).IsChecked = ( (ICheckableItem)editRowItem ).IsChecked;
			}
		}

		/// <summary>
		/// Text is trimmed to SeparatorMaxLength and the keystroke swallowed once the box is full;
		/// a longer pasted value is cut back on the next key.
		/// </summary>
		void OnSeparatorPreviewTextInput( object sender, TextCompositionEventArgs e )
		{
			TextBox tb = (TextBox)sender;

			//if there's nothing in the box at all, just exit
			if( string.IsNullOrEmpty( tb.Text ) || tb.Text.Length == 0 )
				return;

			int maxLength = ( (TokenSeparatorViewPM)this.pm ).SeparatorMaxLength;

			//if the total text length is equal or greater than the max, don't let them put it in
			if( tb.Text.Length >= maxLength )
			{
				//remember the cursor position
				int cursorPos = tb.SelectionStart;

				//restrict the text of the box
				tb.Text = tb.Text.Substring( 0, maxLength );

				//reset the cursor position
				tb.SelectionStart = cursorPos;

				//mark the event as handled
				e.Handled = true;
			}
		}
		#endregion
	}
}
