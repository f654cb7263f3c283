namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
	using System;

	using System.Windows.Controls;

	/// <summary>
	/// This component deals with collecting credentials when using a number of
	/// device types. 
	/// </summary>
	public partial class DomainOdbcDsnView : UserControl, IDomainOdbcDsnView, IConnectionView
	{
		private AbstractConnectionPresenter model;

		/// <summary>
		/// Raised when the test button is selected.
		/// </summary>
		public event EventHandler TestButtonSelected;

		/// <summary>
		/// Initialize a new instance.
		/// </summary>
		public DomainOdbcDsnView()
		{
			this.InitializeComponent();
		}


		private void test_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// If no handler is subscribed, TestButtonSelected is null and this throws a
			// NullReferenceException.
			this.TestButtonSelected(this, EventArgs.Empty);
		}

		#region IDomainOdbcDsnView Members

		///<summary>
		/// getter setter for the model
		///</summary>
		public AbstractConnectionPresenter Model
		{
			get { return this.model; }
			set
			{
				// Setting the DataContext makes the presenter the binding source for the XAML
				// fields, so assigning null clears every binding.
				this.DataContext = value;
				this.model = value;
			}
		}

		/// <summary>
		/// Change visibility of the DBNAME TextBox if prompting for file
		/// </summary>
		public void SetVisibility(bool isFileOverride)
		{
			if(isFileOverride)
			{
				this.dbNameText.Visibility = System.Windows.Visibility.Visible;
				this.dbNameTextLabel.Visibility = System.Windows.Visibility.Visible;
				// The combo box and the text box share grid row 2, column 1, so exactly one pair
				// must be visible at a time. Hidden still keeps its layout space.
				this.dbNameCombo.Visibility = System.Windows.Visibility.Hidden;
				this.dbNameComboLabel.Visibility = System.Windows.Visibility.Hidden;
			}
			else
			{
				// Resets the file text box to the default border thickness of a new Border, which
				// is zero, so the hidden box draws no border when it shows again.
				this.dbNameText.BorderThickness = new System.Windows.Controls.Border().BorderThickness;
				this.dbNameText.Visibility = System.Windows.Visibility.Hidden;
				this.dbNameTextLabel.Visibility = System.Windows.Visibility.Hidden;
				this.dbNameCombo.Visibility = System.Windows.Visibility.Visible;
				this.dbNameComboLabel.Visibility = System.Windows.Visibility.Visible;
			}
		}

		/// <summary>
		/// This view has no connection string field, so nothing is shown.
		/// </summary>
		/// <param name="value">The connection string to show.</param>
		public void ShowString(string value)
		{
		}

		/// <summary>
		/// Sets the state of the model name as readonly or not readonly.
		/// </summary>
		/// <param name="isReadOnly">True to set the name readonly, False otherwise.</param>
		public void SetNameReadOnly(bool isReadOnly)
		{
			// Logic change to focus on Description when Loading a connection, Name when adding.

			dName.IsReadOnly = isReadOnly;
			// A read-only name means an existing connection is being loaded, so focus goes to the
			// description.
			if (isReadOnly)
			{
				dDescription.Focus();
			}
			else
			{
				dName.Focus();
			}
		}

		#endregion

	}
}
