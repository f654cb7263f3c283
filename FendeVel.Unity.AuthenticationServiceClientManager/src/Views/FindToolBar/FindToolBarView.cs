using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.FindToolBar
{
	/// <summary>
	/// Interaction logic for FindToolBarView.xaml
	/// </summary>
	public partial class FindToolBarView : ToolBar, IFindToolBarView
	{
		public FindToolBarView()
		{
			InitializeComponent();
		}

		#region IFindToolBarView Members

		/// <summary>
		/// Gets or sets the view's data context.
		/// </summary>
		public object Model
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

		/// <summary>
		/// Occurs when the default action event should occur.
		/// </summary>
		public event EventHandler DefaultAction;


		/// <summary>
		/// Marking Enter handled stops it reaching the dialog's default button; when nobody listens
		/// to DefaultAction, Enter passes through unchanged.
		/// </summary>
		private void _findCombo_KeyDown(object sender, KeyEventArgs e)
		{
			// We must handle the Enter key so that the default button can't be fired.
			// If the default button is fired, the assumption is that the find string can be invalid.

			if (e.Key == Key.Return && DefaultAction != null)
			{
				DefaultAction(this, EventArgs.Empty);
				e.Handled = true;
			}
		}

		#endregion
	}
}
