using System;
using System.Windows.Controls;
using System.Windows;

using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
	/// <summary>
	/// Interaction logic for LocalFederatedDSNView.xaml
	/// </summary>
	public partial class LocalFederatedDsnView : UserControl, ILocalFederatedDsnView
	{
		private IFederatedDsnPresenter model = null;

		public LocalFederatedDsnView()
		{
			InitializeComponent();

			// The TextChanged handler on the port box fires while InitializeComponent loads the
			// XAML, before Model is set; this flag stays true until then so that early call is
			// ignored.
			isInitializing = false; // set here so that all control resources have been loaded before
									// the initial text changed triggers are encountered.
		}

		#region Event Handlers

		private void test_Click(object sender, RoutedEventArgs e)
		{
			TestButtonSelected(this, EventArgs.Empty);
		}

		#endregion // Event Handlers

		/// <summary>
		/// Requeust the password should be set in this field for presentation only.  We don't put
		/// it in the connection string ourselves, since we are not storing it.
		/// </summary>
		/// <param name="pw">Desired password to use.</param>
		public void SetPassword(string pw)
		{
			// Don't show PW or CS
		}

		#region LocalFederatedDSN Members

		/// <summary>
		/// Underlying-presenter for this presenter.
		/// </summary>
		public IFederatedDsnPresenter Model
		{
			get { return model; }
			set
			{
				// DataContext and the backing field are set together so bindings and the handlers
				// that read Model see the same presenter.
				DataContext = value;
				model = value;
			}
		}

		public void ShowString(string value)
		{
		}

		public event EventHandler TestButtonSelected;

		#endregion // LocalFederatedDSN Members


		#region IFederatedDsnView Members

		public event RoutedEventHandler CredentialsLookupTypeSelected;

		public bool ExpandFedDsn { get; set; }

		#endregion


		/// <summary>
		/// Each credential radio button replaces the event source with the presenter's matching
		/// constant, so listeners read the chosen lookup type from e.Source rather than from the
		/// button.
		/// </summary>
		private void CredDomainChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			e.Source = Model.CREDENTIALSDOMAIN;
			CredentialsLookupTypeSelected(this, e);
		}

		private void CredFileChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			e.Source = Model.CREDENTIALSFILE;
			CredentialsLookupTypeSelected(this, e);
		}

		private void CredNoneChecked(object sender, System.Windows.RoutedEventArgs e)
		{

			e.Source = Model.CREDENTIALSNONE;
			CredentialsLookupTypeSelected(this, e);
		}

		private void CredMaintainChecked(object sender, System.Windows.RoutedEventArgs e)
		{
			e.Source = Model.CREDENTIALSMAINTAIN;
			CredentialsLookupTypeSelected(this, e);
		}

		public void SetDMSConnection(bool value)
		{
		}
		private bool isInitializing = true;
		private void Port_ChangedEventHandler(object sender, TextChangedEventArgs e)
		{
			if (!isInitializing)
			{
				// Convert.ToUInt16 throws on empty, non-numeric or out-of-range text, so "" or
				// "70000" store port 0, while "1433" stores 1433.
				int pv = 0;
				try
				{
					pv = Convert.ToUInt16(dPort.Text);
					(Model as FederatedDsnPresenter).DPort = pv;

				}
				catch (Exception)
				{
					(Model as FederatedDsnPresenter).DPort = 0;
				}
			}
		}

		public void SetNameReadOnly(bool isReadOnly)
		{
			// Focus goes to the first field the user can edit: the description when the name is
			// locked, otherwise the name.
			dName.IsReadOnly = isReadOnly;
			if (isReadOnly)
				dDescription.Focus();
			else
				dName.Focus();

		}
	}
}
