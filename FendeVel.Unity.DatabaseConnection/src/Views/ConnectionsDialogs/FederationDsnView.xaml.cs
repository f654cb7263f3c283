/*
 * Code-behind for a WPF control that edits a federated DSN through a presenter assigned to Model,
 * which also becomes the DataContext for the XAML bindings. Each credentials radio handler puts
 * the matching presenter constant into the event's Source and re-raises the event through
 * CredentialsLookupTypeSelected, so subscribers learn the chosen option rather than which button
 * was clicked. The test button raises TestButtonSelected. Edits to the port box are parsed into
 * the presenter's DPort, but only after construction has finished.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DatabaseConnection.Properties;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    /// <summary>
    /// Interaction logic for FederationDsnView.xaml
    /// </summary>
    public partial class FederationDsnView : UserControl, IFederatedDsnView
    {
        #region Members

        private IFederatedDsnPresenter model;
        private bool _expandFedDSN;
        /// <summary>
        /// True until InitializeComponent returns, so port text-changed events fired while the XAML
        /// loads are ignored instead of reaching a Model that is not yet assigned.
        /// </summary>
        private bool isInitializing = true;

        #endregion Members

        #region Events

        /// <summary>
        /// Starts with an empty delegate so the handlers can raise it without a null check even
        /// when nothing has subscribed.
        /// </summary>
        public event RoutedEventHandler CredentialsLookupTypeSelected = delegate
                                                                            {
                                                                            };

        #endregion Events

        #region Constructors

        /// <summary>
        /// Primary constructor
        /// </summary>
        public FederationDsnView()
        {
            InitializeComponent();
            isInitializing = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public IFederatedDsnPresenter Model
        {
            set
            {
                DataContext = value;
                model = value;
                // Moves keyboard focus to the name box each time a presenter is attached.
                dName.Focus();
            }
            get { return model; }
        }

        #endregion Properties

        #region Event handlers

        private void CredDomainChecked(object sender, RoutedEventArgs e)
        {
            // Overwrites Source before raising, so the listener reads the chosen option from it;
            // the other three handlers follow the same pattern.
            e.Source = Model.CREDENTIALSDOMAIN;
            CredentialsLookupTypeSelected(this, e);
        }

        private void CredFileChecked(object sender, RoutedEventArgs e)
        {
            e.Source = Model.CREDENTIALSFILE;
            CredentialsLookupTypeSelected(this, e);
        }

        private void CredNoneChecked(object sender, RoutedEventArgs e)
        {
            e.Source = Model.CREDENTIALSNONE;
            CredentialsLookupTypeSelected(this, e);
        }

        private void CredMaintainChecked(object sender, RoutedEventArgs e)
        {
            e.Source = Model.CREDENTIALSMAINTAIN;
            CredentialsLookupTypeSelected(this, e);
        }


        #endregion Event handlers

        #region IFederationDsnView implementation

        public void SetDMSConnection(bool value)
        {
        }

        public void ShowString(string value)
        {
        }

        public event System.EventHandler TestButtonSelected;

        /// <summary>
        /// Handles a test event on the view     
        /// </summary>
        /// <remarks>
        /// The parameters are here to facilitate swapping the views.
        /// </remarks>		
        private void test_Click(object sender, RoutedEventArgs e)
        {
            // Passes EventArgs.Empty, since the click's routed arguments are not forwarded to
            // listeners.
            TestButtonSelected(this, System.EventArgs.Empty);
        }

        private void PasswordChangedEventHandler(object sender, RoutedEventArgs e)
        {
        }

        public void SetPassword(string pw)
        {
        }

        public bool ExpandFedDsn
        {
            get { return _expandFedDSN; }
            set { _expandFedDSN = value; }
        }

        #endregion IFederationView implementation

        #region View event handlers

        /// <summary>
        /// Set the port presenter variable as a UInt16 when the port number has changed.
        /// Nothing is set while the view is initializing.
        /// </summary>
        /// <param name="sender">Object that caused the event.</param>
        /// <param name="args">Event arguments for the event that occurred.</param>
        private void PortChangedEventHandler(object sender, TextChangedEventArgs args)
        {
            if (!isInitializing)
            {
                // Any parse failure leaves the presenter's port at zero: for example "abc" throws
                // FormatException, and "70000" exceeds UInt16.MaxValue and throws
                // OverflowException, so both land in the catch.
                ushort nPortValue = 0;
                try
                {
                    nPortValue = System.Convert.ToUInt16(dPort.Text);
                    (Model as FederatedDsnPresenter).DPort = nPortValue;
                }
                catch (System.Exception)
                {
                    (Model as FederatedDsnPresenter).DPort = 0;
                }
            }
        }

        public void SetNameReadOnly(bool isReadOnly)
        {
        }

        #endregion View event handlers
    }
}
