using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TextView
{
	public partial class TextView : PropertyItemViewBase
	{
		/// <summary>
		/// Default constructor of the class
		/// </summary>
		/// <param name="pm">Pm of the view</param>
		public TextView( TextViewPM pm )
			: base( pm )
		{
			InitializeComponent();

			this.box.IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler( box_IsEnabledChanged );
			this.box.GotFocus += new System.Windows.RoutedEventHandler( box_GotFocus );
		}

		void box_GotFocus( object sender, System.Windows.RoutedEventArgs e )
		{
			//so you can press edit or just tab in, then hit ctrl+c without moving your hand
			if( this.box.Text != null && this.box.Text.Length > 0 )
			{
				// Selecting all text on focus lets the user copy the value at once.
				this.box.Select( 0, this.box.Text.Length );
			}
		}

		void box_IsEnabledChanged( object sender, System.Windows.DependencyPropertyChangedEventArgs e )
		{
			// The box becomes enabled when editing starts, so focus moves in and the text is
			// selected.
			if( this.box.IsEnabled == true )
			{
				this.box.Focus();
			}
		}

		void box_KeyDown( object sender, KeyEventArgs e )
		{
			TextBox textBox = e.OriginalSource as TextBox;

			//if Enter is pressed and accepts return is false
			//we need to move focus to next or writeback the value
			//because return key means done in this case
			if( e.Key == Key.Return || e.Key == Key.Return )
			{
				if( textBox != null && ( textBox.AcceptsReturn == false ) )
				{
					BindingExpression expression = BindingOperations.GetBindingExpression( textBox, TextBox.TextProperty );

					if( expression != null )
						expression.UpdateSource();

					textBox.MoveFocus( new TraversalRequest( FocusNavigationDirection.Next ) );
				}
			}
		}
	}
}
