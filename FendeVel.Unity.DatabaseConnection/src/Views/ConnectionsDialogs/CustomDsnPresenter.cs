/*
 * Drives the dialog for a custom connection whose connection string the user types in full. The
 * presenter makes itself the view's model, handles the view's test button and registers a copy
 * handler with the shared application Copy command. SetConnection loads an existing entry. OK
 * either uploads a DMS entry, or validates, test-connects and registers the DSN, then publishes an
 * add, update or rename event. Dispose removes the event subscription and the command
 * registration.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using FendeVel.Framework.Logging;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.DatabaseConnection;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Win32;

using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Repository;


namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs {
  public class CustomDsnPresenter : AbstractConnectionPresenter, ICustomDsnPresenter {
    #region Protected Members
    /// <summary>
    /// View associated with this presenter
    /// </summary>
    protected ICustomDsnView customView;
    /// <summary>
    /// Command handler for copying the connection string
    /// </summary>
    protected AgentCommand2 cmdCopy;

    /// <summary>
    /// Wrapper for the log manager
    /// </summary>
    protected ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
    #endregion Protected Members

    #region Private Members
    /// <summary>
    /// Reference to the application commands
    /// </summary>
    private ICommands _commands;
    /// <summary>
    /// Set in SubmitDsn from the connection string's DFXTYPE element: true for any value other than
    /// empty or TKTS.
    /// </summary>
    private bool isDfxType = false;
    // Read when the DSN is registered and never set, so custom DSNs are registered for the user.
    protected bool isMachineLevelConnection = false;
    #endregion Private Members

    #region Constructors
    /// <summary>
    /// Creates the presenter with its custom connection view
    /// </summary>
    public CustomDsnPresenter(IUnityContainer container, IConnectionView customDsnView, IEventAggregator eventAggregator, IDatabaseConnectionService svcDatabase,
      ICommands commands, IRegionManager mgrRegion) : base(container) {
      // The supplied view must implement ICustomDsnView; otherwise the cast yields null and the
      // next line throws.
      customView = customDsnView as ICustomDsnView;
      this.customView.Model = this;
      this.customView.TestButtonSelected += new EventHandler(TestButton_Selected);
      this._commands = commands;

      this.HelpBook = HelpBooks.Unimplemented;
      this.HelpFile = "dfU_ConnectCustConn.html";
      // The command runs CopyConnectionString; its registration with the shared Copy command is
      // undone in Dispose.
      cmdCopy = new AgentCommand2(this.CopyConnectionString, true);
      commands.Copy.RegisterCommand(cmdCopy);
      base.Content = customView;

      this._commands = commands;
      this.Commands = _commands;
      this.svcDatabase = svcDatabase;

      this.eventAggregator = eventAggregator;

      Title = Resources.CustomConnectionText;
      Width = 500;
      Height = 300;
    }

    /// <summary>
    /// Creates the presenter without a view
    /// </summary>
    public CustomDsnPresenter(IUnityContainer container, IEventAggregator eventAggregator, IDatabaseConnectionService svcDatabase,
      ICommands commands, IRegionManager mgrRegion) : base(container) {
      // This constructor is used by subclasses that supply their own view. It leaves customView null, so
      // SetViewEnablement and SetConnection with isFileOverride false must be overridden or they
      // fail on the null view.
      cmdCopy = new AgentCommand2(this.CopyConnectionString, true);
      commands.Copy.RegisterCommand(cmdCopy);

      this.Commands = commands;
      this.svcDatabase = svcDatabase;

      this.eventAggregator = eventAggregator;

      Title = Resources.DataHubConnectionPresenterServerConnection;
      Width = 550;
      Height = 500;
    }

    #endregion Constructors

    #region Public Members

    /// <summary>
    /// Sets the connection
    /// </summary>
    /// <param name="dsName">DSN name</param>
    /// <param name="filename">File name</param>
    /// <param name="isFileOverride">File override flag</param>
    /// <param name="description">DSN description</param>
    /// <param name="connInfo">Connection string</param>
    /// <param name="domain">Domain</param>
    public override bool SetConnection(string dsName, string filename, bool isFileOverride, string description, string connInfo, string domain) {

      if (!isFileOverride)
      {
        this.SetTestButton();
      }

      // An empty or null connection string is rejected before any field changes, so a failed load
      // leaves the earlier state in place.
      if (connInfo == null || connInfo.Length == 0)
      {
        MessageBox.Show(Resources.DSNInvalid, Resources.DSNInvalidTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
      }


      DName = dsName;
      this._dOriginalName = dsName;
      DDomain = domain;
      DDescription = description;

      // Marking the entry as loaded makes IsOK check for duplicates only when the name differs
      // from _dOriginalName. It also makes SubmitDsn clear the cache and detect a rename.
      _isNewConnection = false;

      if (connInfo != null && connInfo.Length > 0)
      {
        DConnectionString = connInfo;

        this._svcUri = new DatabaseConnectionPathURIService();
        // URI of the entry as loaded, built from its original name with type TKTS.
        this._originalURI = this._svcUri.BuildPathURI(DbObjectType.Dsn.ToString(), "", "", "", dsName, "TKTS");

      }

      return true;
    }

    public override void SetViewEnablement() {
      this.customView.SetNameReadOnly(true);
    }

    #endregion Public Members

    #region Protected Members

    /// <summary>
    /// Builds a test connection string
    /// </summary>
    protected override void BuildConnectString()
    {
    }

    /// <summary>
    /// Registers a DMS odbc connection
    /// </summary>
    /// <returns><see cref="System.Boolean"/>indication of whether the dhm connection submit was successfull</returns>
    protected override bool SubmitDmsDsn()
    {
      // Custom entries on a DMS server are uploaded rather than registered, and this path makes no
      // test connection.
      return UploadFile(DatabaseConnectionDetailTypes.Custom);
    }

    protected void CleanupLocalFile(string fullFileName) {
      System.IO.File.Delete(fullFileName);
    }

    /// <summary>
    /// Registers a connection
    /// </summary>
    protected override bool SubmitDsn()
    {
      //Rename
      this.isRenameEvent = false;

      // An edit clears the cache under the loaded name, and a changed name marks a rename. A new
      // entry takes its current name as the original, so the clear and events below use one name.
      if (!_isNewConnection)
      {
        // editing an existing dsn... clear the cached connection first
        ClearCachedConnection(this._dOriginalName);

        //New name if name has changed
        if (DName != this._dOriginalName)
        {
          this.isRenameEvent = true;
        }
      }
      else
      {
        this._dOriginalName = DName;
      }

      
      // For an edit this repeats the clear above; for a new entry it clears any cache held under
      // the new name.
      ClearCachedConnection(this._dOriginalName);
      
      string errorMessage = null;
      // The test string starts from the user's string and may gain a type suffix;
      // DConnectionString itself is registered unchanged.
      StringBuilder tkSB = new StringBuilder(this.DConnectionString);
      DataSourceTypes dataSourceType = DataSourceTypes.DFODBC;

      if (DConnectionString != null)
      {

        isDfxType = false;
        string DFXTYPE = svcDatabase.GetConnectStringElement(this.DConnectionString, "DFXTYPE");
        // An absent or TKTS DFXTYPE keeps DFODBC and appends a TKTS suffix for the test; JDBC maps
        // to DFJDBC and any other value to DFTKTS. Example: HOST=a;PORT=1 is tested as
        // HOST=a;PORT=1;DFXTYPE=TKTS.
        if (DFXTYPE.Length == 0 || DFXTYPE == "TKTS")
        {
          tkSB.Append(";DFXTYPE=TKTS");
        }
        else
        {
          isDfxType = true;
          if (DFXTYPE == "JDBC")
          {
            dataSourceType = DataSourceTypes.DFJDBC;
          } 
          else 
          {
            dataSourceType = DataSourceTypes.DFTKTS;
          }
        }
      }

      // Registration happens only after the test connection succeeds; a failed test returns false
      // without registering anything.
      if (TestConnection(true, tkSB.ToString(), out errorMessage))
      {
        bool isSuccessful = false;
        try
        {
          // Any exception from the service is shown to the user and turned into a false result.
          isSuccessful = this.svcDatabase.CreateRegisteredDSN(dataSourceType, DatabaseConnectionDetailTypes.Custom, DName.Trim(), DDescription, DConnectionString, DDomain, this.isMachineLevelConnection);
        }
        catch (Exception exception)
        {
          MessageBox.Show(exception.Message, Resources.ErrorCreatingDsn, MessageBoxButton.OK, MessageBoxImage.Error);
          return false;
        }

        DatabaseConnectionPathURIService svcUri = new DatabaseConnectionPathURIService();
        // Built from _dName with type TKTS, in the same form as _originalURI, and passed with
        // whichever event is fired.
        IDataURI checkURI = svcUri.BuildPathURI(DbObjectType.Dsn.ToString(), "", "", "", this._dName, "TKTS");

        if (isSuccessful)
        {

          this.logger.Debug("Custom Create connection");
          // One event is published: rename when an edit changed the name, otherwise add for a new
          // entry or update for an edit.
          if (this.isRenameEvent)
          {
            FireRenameEvent(_dOriginalName, this.DConnectionString, this.DName, "", false, checkURI, this.DDescription, DatabaseConnectionDetailTypes.Custom);
          }
          else
          {
            if (this._isNewConnection)
            {
              FireAddEvent(this.DName, this.DConnectionString, "", false, checkURI, this.DDescription, DatabaseConnectionDetailTypes.Custom);
            }
            else
            {
              FireUpdateEvent(this.DName, this.DConnectionString, "", false, checkURI, this.DDescription, DatabaseConnectionDetailTypes.Custom);
            }
          }

          return true;
        } else {
          return false;
        }
      }
      else
      {
        return false;
      }
    }

    public override string GetTestString()
    {
      StringBuilder tkSB = new StringBuilder(this.DConnectionString);
      // Unlike SubmitDsn, the suffix is added only when DFXTYPE is absent, and no data source type
      // is worked out.
      if (svcDatabase.GetConnectStringElement(this.DConnectionString, "DFXTYPE").Length == 0)
      {
        tkSB.Append(";DFXTYPE=TKTS");
      }
      
      return tkSB.ToString();
    }

    protected override void ExecuteOK() {
      // DMS entries need only a name and a connection string and are uploaded. Others go through
      // IsOK's duplicate check and SubmitDsn. Close receives the submit result in both cases.
      if (this._isDmsServerConnection)
      {
        if (IsDmsOk())
        {
          this.Close(this.SubmitDmsDsn());
        }
      }
      else
      {
        if (this.IsOK(false))
        {
          this.Close(this.SubmitDsn());
        }
      }

    }

    private bool IsDmsOk()
    {
      if (DName != null)
      {
        DName = DName.Trim();
      }

      if (DName != null && DName.Length > 0 && DConnectionString != null && DConnectionString.Length > 0)
      {
        return true;
      }
      else
      {
        // display the validation error message 
        MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationError, Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
      }

    }

    /// <summary>
    /// Trims DName in place, then requires both a name and a connection string. A new name fails if
    /// it already resolves to a DFODBC connect string, and so does an edited name that differs from
    /// the loaded one. isTest only chooses which incomplete-information message appears.
    /// </summary>
    protected override bool IsOK(bool isTest)
    {
      if (DName != null)
      {
        DName = DName.Trim();
      }

      if (DName != null && DName.Length > 0 && DConnectionString != null && DConnectionString.Length > 0)
      {
        if (_isNewConnection)
        {
          String ds = null;
          ds = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.DFODBC);
          
          if (ds != null && ds.Length > 0)
          {
            // display the validation error message
            MessageBox.Show(Resources.DataHubConnectionPresenterDsnAlreadyExists, Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
          }
          
        }
        else 
        {
          // editing existing Name
          if (DName != this._dOriginalName)
          {
            String ds = null;
            ds = svcDatabase.GetResolvedConnectString(DName, DataSourceTypes.DFODBC);
            if (ds != null && ds.Length > 0)
            {
              // if name has changes and the new name exists as a connect string
              // display the validation error message
              MessageBox.Show(Resources.DataHubConnectionPresenterDsnAlreadyExists, Resources.DataHubConnectionPresenterDsnAlreadyExistsTitle, MessageBoxButton.OK, MessageBoxImage.Error);
              return false;
            }
          }
        }
          
      }
      else
      {
        if (isTest)
        {
          // display the validation error message   
          MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationTestError, Resources.DataHubConnectionPresenterIncompleteInformationTestErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        else
        {
          // display the validation error message   
          MessageBox.Show(Resources.DataHubConnectionPresenterIncompleteInformationError, Resources.DataHubConnectionPresenterIncompleteInformationErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        return false;
      }

      return true;
    }

    /// <summary>
    /// Puts the save question after a blank line below the error text and returns true only when
    /// the user answers Yes.
    /// </summary>
    protected bool SaveConnectionWithoutValidConnectString(string errorMessage) {
      StringBuilder msgSB = new StringBuilder(errorMessage);
      msgSB.Append("\n\n");
      msgSB.Append(Resources.SaveConnectionWithoutValidConnectStringQuestion);

      MessageBoxResult result = MessageBox.Show(msgSB.ToString(), Resources.SaveConnectionWithoutValidConnectStringFailed, MessageBoxButton.YesNo, MessageBoxImage.Error);

      if (result.Equals(MessageBoxResult.Yes)) {
        return true;
      } else {
        return false;
      }
    }

    #endregion Protected Members

    #region Public Properties

    /// <summary>
    /// Gets commands
    /// </summary>
    public ICommands Commands { get; private set; }
    #endregion Public Properties

    #region Disposing
    /// <summary>
    /// Handler for the shared Copy command; it writes the backing field back through the
    /// DConnectionString property.
    /// </summary>
    public void CopyConnectionString() {
      this.DConnectionString = this._dConnectionString;
    }

    /// <param name="sender">Event sender</param>
    /// <param name="e">Event Arguments</param>
    protected override void TestButton_Selected(object sender, EventArgs e) {
      string errorMessage = null;
      TestConnection(false, this.GetTestString(), out errorMessage);
    }

    /// <summary>
    /// Cleanup
    /// </summary>
    public virtual void Dispose() {
      if (customView != null) {
        // A new delegate over the same method and target compares equal, so this removes the
        // handler added in the first constructor.
        this.customView.TestButtonSelected -= new EventHandler(this.TestButton_Selected);
      }

      if (this.Commands != null) {
        this.Commands.Copy.UnregisterCommand(cmdCopy);
      }

      cmdCopy = null;
      this.Commands = null;
      this.eventAggregator = null;
      _svcUri = null;
      _originalURI = null;

      customView = null;
      InfoContent = null;
    }
    #endregion Disposing
  }

  public partial class CustomDsnView : UserControl, ICustomDsnView {
    #region Member Variables

    /// <summary>
    /// Associated Presenter object
    /// </summary>
    private AbstractConnectionPresenter model;

    #endregion Member Variables

    #region Constructors
    public CustomDsnView() {
      InitializeComponent();
    }
    #endregion Constructors

    #region Event Handlers

    /// <param name="sender">Event sender</param>
    /// <param name="e">Event Arguments</param>
    private void test_Click(object sender, RoutedEventArgs e) {
      // Raises TestButtonSelected, which the presenter handles by test-connecting with its
      // GetTestString result.
      TestButtonSelected(this, EventArgs.Empty);
    }
    #endregion Event Handlers
    #region Public Properties

    #region ICustomDsnView Members
    public AbstractConnectionPresenter Model {
      get {
        return this.model;
      }
      set {
        // Setting DataContext as well makes the presenter the source for the view's bindings.
        DataContext = value;
        this.model = value;
      }
    }

    #endregion ICustomDsnView Members

    #endregion Public Properties

    #region Public Methods
    #region ICustomDsnView Members
    /// <param name="value">Value to display in string window</param>
    public void ShowString(string value)
    {
    }

    #endregion
    #endregion Public Methods

    #region Events
    public event EventHandler TestButtonSelected;
    #endregion Events


    /// <summary>
    /// Called with true by the presenter's SetViewEnablement, so focus moves to the description
    /// while the name is locked.
    /// </summary>
    public void SetNameReadOnly(bool isReadOnly) {
      this.dName.IsReadOnly = isReadOnly;
      if (isReadOnly) {
        this.dDescription.Focus();
      } else {
        this.dName.Focus();
      }
    }
  }
}
